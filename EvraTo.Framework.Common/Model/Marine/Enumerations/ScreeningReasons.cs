/*
 * Enumeration with a single member, Other, whose underlying value is zero.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum ScreeningReasons
    {
        Other,
    }
}
