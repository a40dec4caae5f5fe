/*
 * Two-valued enum with implicit values Launch = 0 and Return = 1.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum DaughterLaunchReturnType
    {
        Launch,
        Return,
    }
}
