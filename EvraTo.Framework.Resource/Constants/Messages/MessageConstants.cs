namespace EvraTo.Framework.Resource.Constants.Messages
{
    /// <summary>
    /// Holder of the message constants, imported with "using static".
    /// </summary>
    public static class MessageConstants
    {
    }
}
