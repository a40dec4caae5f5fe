using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Flat set of strings describing a vessel's management, its business establishment and its
    /// owners. Any member may arrive null. Id and name pairs, such as OwnerClientId and
    /// OwnerClientName, travel separately and are never checked against each other here. Members
    /// without an explicit Order are serialised alphabetically, so reordering the declarations is
    /// harmless, but renaming one changes its wire name and breaks peers still using the old name.
    /// </summary>
    [DataContract]
    public class VesselManagementBasicInfoDetail
    {
        /// <summary>
        /// Gets and Sets Business Establishment Name
        /// </summary>
        [DataMember] public string BusinessEstablishmentName { get; set; }
        /// <summary>
        /// Gets and Sets Business Establishment VAT Number
        /// </summary>
        [DataMember] public string BusinessEstablishmentVATNumber { get; set; }
        /// <summary>
        /// Gets and Sets Address1 Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentAddress1 { get; set; }
        /// <summary>
        /// Gets and Sets Town Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentTown { get; set; }
        /// <summary>
        /// Gets and Sets Telephone Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentTelephone { get; set; }
        /// <summary>
        /// Gets and Sets Fax  Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentFax { get; set; }
        /// <summary>
        /// Gets and Sets Email  Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentEMail { get; set; }
        /// <summary>
        /// Gets and Sets Country of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentCountryName { get; set; }
        /// <summary>
        /// Gets and Sets PostCode Of Business Establishment
        /// </summary>
        [DataMember] public string BusinessEstablishmentPostCode { get; set; }
        /// <summary>
        /// Gets and Sets Client Name Of Owner
        /// </summary>
        [DataMember] public string OwnerClientName { get; set; }
        /// <summary>
        /// Gets and Sets ClientId Of Owner
        /// </summary>
        [DataMember] public string OwnerClientId { get; set; }
        /// <summary>
        /// Gets and Sets Registered Owner Name
        /// </summary>
        [DataMember] public string RegisteredOwnerName { get; set; }
        /// <summary>
        /// Gets and Sets Registered Owner Id
        /// </summary>
        [DataMember] public string RegisteredOwnerId { get; set; }
        /// <summary>
        /// Gets and Sets Beneficial Owner Name
        /// </summary>
        [DataMember] public string BeneficialOwnerName { get; set; }
        /// <summary>
        /// Gets and Sets Beneficial Owner Id
        /// </summary>
        [DataMember] public string BeneficialOwnerId { get; set; }
        /// <summary>
        /// Gets and Sets ManagementType
        /// </summary>
        [DataMember] public string ManagementType { get; set; }
        /// <summary>
        /// Gets and Sets Accounting Office
        /// </summary>
        [DataMember] public string AccountingOffice { get; set; }
        /// <summary>
        /// Gets and Sets Accounting Office Id
        /// </summary>
        [DataMember] public string AccountingOfficeId { get; set; }
    }
}
