// Stand-in for DevExpress.Utils' DefaultBoolean: a three-state flag.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
