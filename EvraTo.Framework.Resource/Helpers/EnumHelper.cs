namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Holder of enumeration helpers that views import with "using static"; the enumeration
    /// helpers themselves are EvraTo.DataServices.Shared's EnumsHelper.
    /// </summary>
    public static class EnumHelper
    {
    }
}
