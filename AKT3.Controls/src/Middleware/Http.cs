namespace AKT3.Controls.Middleware.Http
{
    /// <summary>CC2LinksForm.cs importuje tę przestrzeń nazw; nic z niej nie jest jeszcze używane.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
