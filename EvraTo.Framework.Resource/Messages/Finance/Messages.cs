namespace EvraTo.Framework.Resource.Messages.Finance
{
    /// <summary>
    /// Holder of the finance views' messages, imported with "using static".
    /// </summary>
    public static class Messages
    {
    }
}
