namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Texts shared by many views, read through x:Static.
    /// </summary>
    public static class CommonUIStrings
    {
        public static string TEXT_EMAIL_TEXT => "Email";
    }
}
