namespace EvraTo.Framework.Resource.Lang
{
    /// <summary>
    /// Texts of the language engine, grouped by area.
    /// </summary>
    public static class LangEngineRes
    {
        /// <summary>
        /// Texts of the reporting views.
        /// </summary>
        public static class REPORTING
        {
            public static string REPORT => "Report";
        }
    }
}
