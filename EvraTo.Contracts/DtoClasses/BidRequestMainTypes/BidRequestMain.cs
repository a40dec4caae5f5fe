using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.BidRequestMainTypes
{
    [DataContract]
    public class BidRequestMain
    {
        [DataMember]
        public string AuxiliaryEngineMaker { get; set; }
        [DataMember]
        public Nullable<double> AuxiliaryEngineMcr { get; set; }
        [DataMember]
        public string AuxiliaryEngineModel { get; set; }
        [DataMember]
        public Nullable<bool> BidCba { get; set; }
        [DataMember]
        public Nullable<DateTime> BidDueDate { get; set; }
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public string BidSfownerName { get; set; }
        [DataMember]
        public string BrtId { get; set; }
        [DataMember]
        public string BtaId { get; set; }
        [DataMember]
        public Nullable<DateTime> BudgetFrom { get; set; }
        [DataMember]
        public Nullable<decimal> BudgetMonth { get; set; }
        [DataMember]
        public Nullable<DateTime> BudgetTo { get; set; }
        [DataMember]
        public Nullable<int> BudgetYear { get; set; }
        [DataMember]
        public Nullable<int> BuiltYear { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public Nullable<int> CrewComplement { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public Nullable<double> DeadWeight { get; set; }
        [DataMember]
        public Nullable<double> HullValue { get; set; }
        [DataMember]
        public string Imonumber { get; set; }
        [DataMember]
        public Nullable<bool> IsDirectEmployment { get; set; }
        [DataMember]
        public string MainEngineMaker { get; set; }
        [DataMember]
        public Nullable<double> MainEngineMcr { get; set; }
        [DataMember]
        public string MainEngineModel { get; set; }
        [DataMember]
        public Nullable<decimal> ManagementFees { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        [DataMember]
        public string MarineOperationsTechnicalOffice { get; set; }
        [DataMember]
        public Nullable<int> NoOfVessels { get; set; }
        [DataMember]
        public string VesselGroupTypeId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string WatDescription { get; set; }
        [DataMember]
        public string WatId { get; set; }
        [DataMember]
        public string BidRequestsCrewOptions { get; set; }
    }
}
