using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enumeration for Vessel Type of Run Optimizer 
    /// </summary>
    public enum RunOptimiserDefaultValueVesType
    {
        /// <summary>
        /// Represents Cargo
        /// </summary>
        [EnumValueData(Name = "Cargo", KeyValue = "C")]
        Cargo = 0,

        /// <summary>
        /// Represents Passenger
        /// </summary>
        [EnumValueData(Name = "Passenger", KeyValue = "P")]
        Passenger = 1,

        /// <summary>
        /// Represents Offshore
        /// </summary>
        [EnumValueData(Name = "Offshore", KeyValue = "O")]
        Offshore = 2,

        /// <summary>
        /// Represents Next Reliever
        /// </summary>
        [EnumValueData(Name = "Next Reliever", KeyValue = "NR")]
        NextReliever = 3,

        /// <summary>
        /// Represents Forward Planning
        /// </summary>
        [EnumValueData(Name = "Forward Planning", KeyValue = "FP")]
        ForwardPlanning = 4,
        Crew = 5,
        General = 6,
        Officer = 7,
        Operational = 8,
    }
}
