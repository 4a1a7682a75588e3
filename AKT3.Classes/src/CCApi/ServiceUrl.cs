namespace AKT3.Classes.CCApi
{
    /// <summary>Instancja usługi CC2; None: według ustawienia InstanceURL.</summary>
    public enum ServiceUrl
    {
        None,
        Test,
        Production
    }

    /// <summary>Rodzaj błędu w CC2ApiException (kod nigdzie go jeszcze nie ustawia).</summary>
    public enum CC2ApiError
    {
        None
    }
}
