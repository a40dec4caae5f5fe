/*
 * Plain property holders for sample ship information, monitoring methods, emission factors,
 * emission sources and change-over figures. None has logic beyond auto-properties, except the ship
 * information class, whose constructor fills every property with fixed sample text.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class DummyShipInformationViewModel
    {
        public string ShipName { get; set; }
        public string ImoNo { get; set; }
        public string PortOfRegistry { get; set; }
        public string Category { get; set; }
        public string IceClass { get; set; }
        public string TechEfficiency { get; set; }
        public string OwnerInfo { get; set; }
        public string CompanyName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string ContactPersonName { get; set; }
        public string JobTitle { get; set; }
        public string TelephoneNo { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Each property gets a hard-coded string, so a new instance is never blank. Every value is
        /// text, including numeric-looking ones such as the telephone number and zip code.
        /// </summary>
        public DummyShipInformationViewModel()
        {
            ShipName = "Artania";
            ImoNo = "332093";
            PortOfRegistry = "Boston";
            Category = "Chemical Tanker";
            IceClass = "A";
            TechEfficiency = "Yes";
            OwnerInfo = "Acme Inc.";

            CompanyName = "Sample Shipping Lines";
            AddressLine1 = "100, Sample Street, Third Floor";
            AddressLine2 = "New York";
            City = "Brooklyn";
            ZipCode = "302-293";
            State = "NY";
            Country = "USA";

            ContactPersonName = "Jane Sample";
            JobTitle = "Techincal Co-ordinator";
            TelephoneNo = "(555)010-000";
            Email = "jane.sample@mail.example";
        }
    }

    /// <summary>
    /// Method to measure Fuel Consumption.
    /// </summary>
    public class DummyMonitoringMethod
    {
        /// <summary>
        /// Monitoring Method Name.
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// Monitoring Method Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Default Levels of Uncertainty when fuel has been measured on board.
        /// </summary>
        public float? LevelOfUncertainty { get; set; }
    }

    /// <summary>
    /// Pairs a fuel grade name with a factor. Factor is nullable, so a grade can exist with no
    /// factor assigned.
    /// </summary>
    public class DummyEmissionFactor
    {
        public string Grade { get; set; }
        public float? Factor { get; set; }
    }

    /// <summary>
    /// Emission Source
    /// </summary>
    public class DummyEmissionSource
    {
        /// <summary>
        /// Method names the approach. The boolean flags below record which kinds of emission source
        /// are present, and each defaults to false.
        /// </summary>
        public string Method { get; set; }
        public bool HasMainEngine { get; set; }
        public bool HasAuxEngine { get; set; }
        public bool HasGasTurbine { get; set; }
        public bool HasBoiler { get; set; }
        public bool HasInertGasGenerator { get; set; }
    }
    /// <summary>
    /// Holds a Time value alongside six other decimal figures. Every member is a non-nullable
    /// decimal, so an unset value reads as zero rather than as missing.
    /// </summary>
    public class RENTEVIAChangeOverHours
    {
        public decimal Time { get; set; }
        public decimal Total_LS_From_Switch_Over {get; set;}
        public decimal FO_Service_To_Mix_Tank {get;set;}
        public decimal FO_Out_Of_Mixing_Tank { get; set; }
        public decimal DS_Mixing_Tank { get; set; }
        public decimal FO_Service_Tank { get; set; }
        public decimal FO_Mixing_Tank { get; set; }
    }

}
