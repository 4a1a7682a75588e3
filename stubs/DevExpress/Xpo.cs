// Stand-in for DevExpress XPO (not served by any registry): only what AKT3's own classes call.
namespace DevExpress.Xpo
{
    public class Session
    {
    }
}
