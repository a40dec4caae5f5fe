/*
 * Data contract stating which auxiliary dimensions apply to one AccountCode. It also carries the
 * account's chart currency type, a bank-account flag and descriptive vessel, group and crew
 * service type values. The applicability flags are bool?, so each has three states: true, false,
 * or null when not supplied. A reader must decide for itself how to treat null. IsBankAccount is a
 * plain bool and reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ApplicableAccountAuxiliaries
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public bool? AuxClaims { get; set; }
        [DataMember]
        public bool? AuxGeneral1 { get; set; }
        [DataMember]
        public bool? AuxGeneral3 { get; set; }
        [DataMember]
        public bool? AuxNationality { get; set; }
        [DataMember]
        public bool? AuxRank { get; set; }
        [DataMember]
        public bool? AuxSeasonal { get; set; }
        [DataMember]
        public bool? AuxVessel { get; set; }
        [DataMember]
        public bool? Hfmc1 { get; set; }
        [DataMember]
        public bool? Hfmc3 { get; set; }
        [DataMember]
        public bool? Vessel { get; set; }
        [DataMember]
        public bool? Aux8 { get; set; }
        [DataMember]
        public bool? Aux7 { get; set; }
        [DataMember]
        public bool? Aux9 { get; set; }
        [DataMember]
        public bool? Department { get; set; }
        [DataMember]
        public bool? Employee { get; set; }
        [DataMember]
        public bool? Expense { get; set; }
        [DataMember]
        public bool? Group { get; set; }
        [DataMember]
        public bool? Project { get; set; }
        [DataMember]
        public string ChartCurrencyType { get; set; }
        [DataMember]
        public bool IsBankAccount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewServiceTypeDesc { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string AuxGroupDescription { get; set; }
        /// <summary>
        /// AuxGroupId pairs with AuxGroupDescription, just as CrewServiceTypeId pairs with
        /// CrewServiceTypeDesc and VesselId with VesselDescription. Each member is set on its own,
        /// and nothing here keeps a pair in step.
        /// </summary>
        [DataMember]
        public string AuxGroupId { get; set; }
        [DataMember]
        public string CrewServiceTypeId { get; set; }
    }
}
