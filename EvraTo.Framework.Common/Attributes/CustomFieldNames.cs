namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Names of entity properties, for <see cref="EntityPropertyNameAttribute"/>.
    /// </summary>
    public static class CustomFieldNames
    {
        /// <summary>
        /// Property names of the CrewInfoCustom entity.
        /// </summary>
        public static class CrewInfoCustomFieldNames
        {
            /// <summary>
            /// The Description property.
            /// </summary>
            public const string Description = "Description";

            /// <summary>
            /// The FormalWarningId property.
            /// </summary>
            public const string FormalWarningId = "FormalWarningId";

            /// <summary>
            /// The FormalWarningIssuedDate property.
            /// </summary>
            public const string FormalWarningIssuedDate = "FormalWarningIssuedDate";

            /// <summary>
            /// The NumberOfAttachments property.
            /// </summary>
            public const string NumberOfAttachments = "NumberOfAttachments";

            /// <summary>
            /// The VesselId property.
            /// </summary>
            public const string VesselId = "VesselId";

            /// <summary>
            /// The VesselName property.
            /// </summary>
            public const string VesselName = "VesselName";
        }
    }
}
