namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Holder of shared static values, imported with "using static".
    /// </summary>
    public static class Statics
    {
    }
}
