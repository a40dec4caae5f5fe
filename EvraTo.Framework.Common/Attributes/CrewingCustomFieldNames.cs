namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Names of entity properties, for <see cref="EntityPropertyNameAttribute"/>.
    /// </summary>
    public static class CrewingCustomFieldNames
    {
        /// <summary>
        /// Property names of the CrewCustom entity.
        /// </summary>
        public static class CrewCustomFieldNames
        {
            /// <summary>
            /// The CompanyId property.
            /// </summary>
            public const string CompanyId = "CompanyId";

            /// <summary>
            /// The CompanyName property.
            /// </summary>
            public const string CompanyName = "CompanyName";

            /// <summary>
            /// The VesselFlag property.
            /// </summary>
            public const string VesselFlag = "VesselFlag";

            /// <summary>
            /// The VesselId property.
            /// </summary>
            public const string VesselId = "VesselId";
        }
    }
}
