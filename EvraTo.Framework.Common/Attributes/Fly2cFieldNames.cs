namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Names of entity properties, for <see cref="EntityPropertyNameAttribute"/>.
    /// </summary>
    public static class Fly2cFieldNames
    {
        /// <summary>
        /// Property names of the Fly2cHeaderDetail entity.
        /// </summary>
        public static class Fly2cHeaderDetailFieldNames
        {
            /// <summary>
            /// The AirportId property.
            /// </summary>
            public const string AirportId = "AirportId";

            /// <summary>
            /// The AirportName property.
            /// </summary>
            public const string AirportName = "AirportName";

            /// <summary>
            /// The ArrivalDate property.
            /// </summary>
            public const string ArrivalDate = "ArrivalDate";

            /// <summary>
            /// The ChangeAirport property.
            /// </summary>
            public const string ChangeAirport = "ChangeAirport";

            /// <summary>
            /// The DepartureDate property.
            /// </summary>
            public const string DepartureDate = "DepartureDate";

            /// <summary>
            /// The ErrorMessage property.
            /// </summary>
            public const string ErrorMessage = "ErrorMessage";

            /// <summary>
            /// The Fly2cVesselName property.
            /// </summary>
            public const string Fly2cVesselName = "Fly2cVesselName";

            /// <summary>
            /// The LineupId property.
            /// </summary>
            public const string LineupId = "LineupId";

            /// <summary>
            /// The PortCountryDesc property.
            /// </summary>
            public const string PortCountryDesc = "PortCountryDesc";

            /// <summary>
            /// The PortCountryId property.
            /// </summary>
            public const string PortCountryId = "PortCountryId";

            /// <summary>
            /// The PortCountryIso2 property.
            /// </summary>
            public const string PortCountryIso2 = "PortCountryIso2";

            /// <summary>
            /// The PortDesc property.
            /// </summary>
            public const string PortDesc = "PortDesc";

            /// <summary>
            /// The PortId property.
            /// </summary>
            public const string PortId = "PortId";

            /// <summary>
            /// The VesselFlag property.
            /// </summary>
            public const string VesselFlag = "VesselFlag";

            /// <summary>
            /// The VesselFlagDesc property.
            /// </summary>
            public const string VesselFlagDesc = "VesselFlagDesc";

            /// <summary>
            /// The VesselFlagIso2 property.
            /// </summary>
            public const string VesselFlagIso2 = "VesselFlagIso2";

            /// <summary>
            /// The VesselId property.
            /// </summary>
            public const string VesselId = "VesselId";
        }
    }
}
