using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes
{
    [DataContract]
    public class PURCHInsurancePiclub
    {
        /// <summary>
        /// CmpIdFdclub and CmpIdPilead hold only ids; the Company blocks below hold the contact
        /// strings, and nothing keeps them in step.
        /// </summary>
        [DataMember]
        public string CmpIdFdclub { get; set; }
        [DataMember]
        public string CmpIdPilead { get; set; }
        /// <summary>
        /// FDClub block: ten strings, from CmpAddr to CntId; any of them may be null.
        /// </summary>
        [DataMember]
        public string CompanyFDClubCmpAddr { get; set; }
        [DataMember]
        public string CompanyFDClubCmpEmail { get; set; }
        [DataMember]
        public string CompanyFDClubCmpMobile { get; set; }
        [DataMember]
        public string CompanyFDClubCmpName { get; set; }
        [DataMember]
        public string CompanyFDClubCmpPostCode { get; set; }
        [DataMember]
        public string CompanyFDClubCmpState { get; set; }
        [DataMember]
        public string CompanyFDClubCmpTelephone { get; set; }
        [DataMember]
        public string CompanyFDClubCmpTown { get; set; }
        [DataMember]
        public string CompanyFDClubCmpWww { get; set; }
        [DataMember]
        public string CompanyFDClubCntId { get; set; }
        /// <summary>
        /// PILead block: the same ten fields, for the company in CmpIdPilead.
        /// </summary>
        [DataMember]
        public string CompanyPILeadCmpAddr { get; set; }
        [DataMember]
        public string CompanyPILeadCmpEmail { get; set; }
        [DataMember]
        public string CompanyPILeadCmpMobile { get; set; }
        [DataMember]
        public string CompanyPILeadCmpName { get; set; }
        [DataMember]
        public string CompanyPILeadCmpPostCode { get; set; }
        [DataMember]
        public string CompanyPILeadCmpState { get; set; }
        [DataMember]
        public string CompanyPILeadCmpTelephone { get; set; }
        [DataMember]
        public string CompanyPILeadCmpTown { get; set; }
        [DataMember]
        public string CompanyPILeadCmpWww { get; set; }
        [DataMember]
        public string CompanyPILeadCntId { get; set; }
        /// <summary>
        /// One CurId serves the whole record; no amount carries its own currency.
        /// </summary>
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal? PaiAllOthers { get; set; }
        [DataMember]
        public decimal? PaiCargo { get; set; }
        [DataMember]
        public decimal? PaiCrew { get; set; }
        [DataMember]
        public DateTime? PaiEndDate { get; set; }
        [DataMember]
        public decimal? PaiFdd { get; set; }
        [DataMember]
        public decimal? PaiFddpremium { get; set; }
        [DataMember]
        public decimal? PaiFfo { get; set; }
        [DataMember]
        public decimal? PaiGa { get; set; }
        [DataMember]
        public string PaiId { get; set; }
        /// <summary>
        /// PaiIsDeleted is non-nullable, so it reads as false when absent.
        /// </summary>
        [DataMember]
        public bool PaiIsDeleted { get; set; }
        [DataMember]
        public decimal? PaiPassengers { get; set; }
        [DataMember]
        public decimal? PaiPipremium { get; set; }
        [DataMember]
        public string PaiPiriskNo { get; set; }
        [DataMember]
        public decimal? PaiPollution { get; set; }
        [DataMember]
        public string PaiPrimaryContact { get; set; }
        [DataMember]
        public decimal? PaiProperty { get; set; }
        [DataMember]
        public decimal? PaiRdc { get; set; }
        /// <summary>
        /// PaiStartDate and PaiEndDate are independent nullable dates; nothing here checks their
        /// order.
        /// </summary>
        [DataMember]
        public DateTime? PaiStartDate { get; set; }
        [DataMember]
        public decimal? PaiStowawaysDiversion { get; set; }
        [DataMember]
        public decimal? PaiStsoperations { get; set; }
        [DataMember]
        public decimal? PaiUslj { get; set; }
        /// <summary>
        /// PviId and CompanyId are plain string ids, separate from the role ids above.
        /// </summary>
        [DataMember]
        public string PviId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}
