using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PreviousSeaPassageDetails
    {
        [DataMember]
        public string DistanceTravelled { get; set; }
        [DataMember]
        public string CharterSpeed { get; set; }
        [DataMember]
        public string TotalDistance { get; set; }
        [DataMember]
        public string DistanceToGo { get; set; }
        [DataMember]
        public string ClyLubeOilRob { get; set; }
        [DataMember]
        public string CrankCaseRob { get; set; }
        [DataMember]
        public string AuxLubOilRob { get; set; }
        [DataMember]
        public string GeneralLubOilRob { get; set; }
        [DataMember]
        public string SludgeRob { get; set; }
        [DataMember]
        public string SlopRob { get; set; }
        [DataMember]
        public string BilgeRob { get; set; }
        [DataMember]
        public string SewageRob { get; set; }
        [DataMember]
        public string FwRob { get; set; }
        [DataMember]
        public string FwTech { get; set; }
        [DataMember]
        public string TotalRev { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public string VesPropellerPitch { get; set; }
        [DataMember]
        public string AtmosphericPressure { get; set; }
        [DataMember]
        public string Fo { get; set; }
        [DataMember]
        public string Lsfo { get; set; }
        [DataMember]
        public string Go { get; set; }
        [DataMember]
        public string Do { get; set; }
        [DataMember]
        public string Lng { get; set; }
        [DataMember]
        public string LngCargo { get; set; }
        [DataMember]
        public string FoCapacity { get; set; }
        [DataMember]
        public string LsfoCapacity { get; set; }
        [DataMember]
        public string GoCapacity { get; set; }
        [DataMember]
        public string DoCapacity { get; set; }
        [DataMember]
        public string LngCapacity { get; set; }
        [DataMember]
        public string LpgPropaneCapacity { get; set; }
        [DataMember]
        public string LpgButaneCapacity { get; set; }
        [DataMember]
        public string LngCargoCapacity { get; set; }
        [DataMember]
        public string BilgeCapacity { get; set; }
        [DataMember]
        public string SludgeCapacity { get; set; }
        [DataMember]
        public string SlopCapacity { get; set; }
        [DataMember]
        public string SewageCapacity { get; set; }
        [DataMember]
        public string FWDomesticCapacity { get; set; }
        [DataMember]
        public string FWTechnicalCapacity { get; set; }
        [DataMember]
        public string AuxLuboilCapacity { get; set; }
        [DataMember]
        public string CLOLuboilCapacity { get; set; }
        [DataMember]
        public string CrankLuboilCapacity { get; set; }
        [DataMember]
        public string GeneralLuboilCapacity { get; set; }
        [DataMember]
        public string DistByEngine { get; set; }
        [DataMember]
        public string VesMinDrft { get; set; }
        [DataMember]
        public string MCR { get; set; }
        [DataMember]
        public string MCRRevolution { get; set; }
        [DataMember]
        public string NCR { get; set; }
        [DataMember]
        public string NCRRevolution { get; set; }
        [DataMember]
        public string ElectricalLoad { get; set; }
        [DataMember]
        public string TotalTimeSailedD { get; set; }
        [DataMember]
        public string FoSulphur { get; set; }
        [DataMember]
        public string GoSulphur { get; set; }
        [DataMember]
        public string DoSulphur { get; set; }
        [DataMember]
        public string LsfoSulphur { get; set; }
        [DataMember]
        public string FwdDraft { get; set; }
        [DataMember]
        public string AftDraft { get; set; }
        [DataMember]
        public string MidDraft { get; set; }
        [DataMember]
        public DateTime? EtaDate { get; set; }
        [DataMember]
        public string RobSewageGreyWater { get; set; }
        [DataMember]
        public string SewageCapacityGreyWater { get; set; }
    }
}
