namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// The keys of the page parameters a screen is reopened with (its URL); the start view reads
        /// the same keys back.
        /// </summary>
        public static class ParamResources
        {
            public const string ClaimIdParam = "ClaimId";

            public const string VesselIdParam = "VesselId";

            public const string VesselNameParam = "VesselName";

            public const string FromDateParam = "FromDate";
        }
    }
}
