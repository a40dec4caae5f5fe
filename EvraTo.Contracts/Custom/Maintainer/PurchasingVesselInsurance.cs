/*
 * Bundles one vessel's insurance record as a data contract: lists of PURCHInsuranceHullMachinery
 * and PURCHInsurancePiclub entries, plus flat broker and client company fields. The broker fields
 * share the CompanyBroker prefix and the client fields the CompanyClient prefix. The client group
 * mirrors the broker group but its field names drop the Cmp segment, so a field added to one group
 * has to be named to match that group's own pattern. IsCopy and CopiedFromVesselId sit beside
 * VesId for records copied from another vessel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PurchasingVesselInsurance
    {
        /// <summary>
        /// Either list may be null when unset, and DataContractSerializer writes a null list as a
        /// nil element rather than as an empty one.
        /// </summary>
        [DataMember]
        public List<PURCHInsuranceHullMachinery> PURCHInsuranceHullMachineries { get; set; }
        [DataMember]
        public List<PURCHInsurancePiclub> PURCHInsurancePiclubs { get; set; }
        [DataMember]
        public string PviId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// CopiedFromVesselId sits next to the IsCopy flag, and this class does not require one to
        /// be set when the other is.
        /// </summary>
        [DataMember]
        public string CopiedFromVesselId { get; set; }
        [DataMember]
        public bool IsCopy { get; set; }
        /// <summary>
        /// CmpIdBroker holds the broker's id, and the CompanyBroker fields that follow give that
        /// broker's address and contact details as separate strings.
        /// </summary>
        [DataMember]
        public string CmpIdBroker { get; set; }
        [DataMember]
        public string CompanyBrokerCmpAddr { get; set; }
        [DataMember]
        public string CompanyBrokerCmpEmail { get; set; }
        [DataMember]
        public string CompanyBrokerCmpMobile { get; set; }
        [DataMember]
        public string CompanyBrokerCmpName { get; set; }
        [DataMember]
        public string CompanyBrokerCmpPostCode { get; set; }
        [DataMember]
        public string CompanyBrokerCmpState { get; set; }
        [DataMember]
        public string CompanyBrokerCmpTelephone { get; set; }
        [DataMember]
        public string CompanyBrokerCmpTown { get; set; }
        [DataMember]
        public string CompanyBrokerCmpWww { get; set; }
        [DataMember]
        public string CompanyBrokerCntId { get; set; }
        [DataMember]
        public string CompanyClientAddr { get; set; }
        [DataMember]
        public string CompanyClientCntId { get; set; }
        [DataMember]
        public string CompanyClientEmail { get; set; }
        [DataMember]
        public string CompanyClientMobile { get; set; }
        [DataMember]
        public string CompanyClientName { get; set; }
        [DataMember]
        public string CompanyClientPostCode { get; set; }
        [DataMember]
        public string CompanyClientState { get; set; }
        [DataMember]
        public string CompanyClientTelephone { get; set; }
        [DataMember]
        public string CompanyClientTown { get; set; }
        [DataMember]
        public string CompanyClientWww { get; set; }
        /// <summary>
        /// PviClientCmpId is a separate string from the CompanyClient fields; this class does not
        /// check that they describe the same company.
        /// </summary>
        [DataMember]
        public string PviClientCmpId { get; set; }
        [DataMember]
        public string PviInsBy { get; set; }
        /// <summary>
        /// PviIsDeleted is a plain bool, so a record sent without it deserializes as not deleted.
        /// </summary>
        [DataMember]
        public bool PviIsDeleted { get; set; }
        [DataMember]
        public string PviManager { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// CompanyId is a separate field from PviClientCmpId and CmpIdBroker, and nothing in the
        /// class links the three.
        /// </summary>
        [DataMember]
        public string CompanyId { get; set; }
    }
}
