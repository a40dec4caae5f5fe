namespace EvraTo.Framework.Common.Presentation.Resources.Geometry
{
    /// <summary>
    /// Keys of the geometry icons of the theme, by the names the menus give them.
    /// </summary>
    public static class Icons
    {
        public const string AuthorisedGeometry = "AuthorisedGeometry";

        public const string CrewEarningDeductionGeometry = "CrewEarningDeductionGeometry";

        public const string EditGeometry = "EditGeometry";

        public const string EngineLogBook = "EngineLogBook";

        public const string ManageSiteDetailsGeometry = "ManageSiteDetailsGeometry";

        public const string PlusGeometry = "PlusGeometry";

        public const string RequestRevisionGeometry = "RequestRevisionGeometry";

        public const string SyncGeometry = "SyncGeometry";

        public const string ViewGeometry = "ViewGeometry";
    }
}
