namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Validation and confirmation messages shared by the views.
    /// </summary>
    public static class Messages
    {
        public static string DateBlankMessage => "Date cannot be blank.";
    }
}
