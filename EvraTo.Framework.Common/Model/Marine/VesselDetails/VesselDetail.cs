/*
 * Holds the full record for a single vessel as a data contract: identity and registration strings,
 * hull dimensions, tonnages, draft, deadweight and displacement figures, dates, and nested objects
 * for management periods, characteristics, extra information, port, country, related companies,
 * accommodation and communications. The type refers to VesselManagementDetail and
 * VesselExtraInfoDetails, and both of them refer back to it through a Vessel member, so whoever
 * fills the graph decides which direction to populate. Every numeric and date member is nullable,
 * which lets a partial record travel without zero values standing in for missing ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselDetail
    {
        /// <summary>
        /// Each VesselManagementDetail here has a Vessel member of this type; the contract does not
        /// set IsReference, so keep one side null before sending, because the default
        /// DataContractSerializer treats an object reached again as a cycle and throws.
        /// </summary>
        [DataMember]
        public List<VesselManagementDetail> VesselManagementDetail { get; set; }
        [DataMember]
        public string MetId { get; set; }
        /// <summary>
        /// Size measures use three numeric types across this class: float for breadth, depth,
        /// length and tonnage, double for drafts, and int for displacement and deadweight; moving a
        /// value between them needs an explicit conversion, and a float to int cast truncates.
        /// </summary>
        [DataMember]
        public float? VesBreadthExtreme { get; set; }
        [DataMember]
        public float? VesBreadthMoulded { get; set; }
        [DataMember]
        public string VesCallSign { get; set; }
        [DataMember]
        public string VesClass { get; set; }
        [DataMember]
        public string VesClassId { get; set; }
        [DataMember]
        public byte? VesConversion { get; set; }
        [DataMember]
        public DateTime? VesConversionDate { get; set; }
        [DataMember]
        public DateTime? VesDateBuilt { get; set; }
        [DataMember]
        public float? VesDepthExtreme { get; set; }
        [DataMember]
        public bool? VesDualClass { get; set; }
        [DataMember]
        public string VesFlag { get; set; }
        [DataMember]
        public string VesImonumber { get; set; }
        [DataMember]
        public float? VesIntGrossTon { get; set; }
        [DataMember]
        public float? VesIntNetTon { get; set; }
        [DataMember]
        public DateTime? VesKeelLaid { get; set; }
        [DataMember]
        public float? VesLbp { get; set; }
        [DataMember]
        public int? VesLightDisplacement { get; set; }
        [DataMember]
        public int? VesLightweight { get; set; }
        [DataMember]
        public float? VesLoa { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string VesNewHull { get; set; }
        [DataMember]
        public int? VesNormalDisplacement { get; set; }
        /// <summary>
        /// Each of the Normal, Sum, Trop and Wint groups has its own draft, deadweight and
        /// displacement members; they are separate properties with no computed link between them.
        /// </summary>
        [DataMember]
        public double? VesNormalDraft { get; set; }
        [DataMember]
        public int? VesNormalDwt { get; set; }
        [DataMember]
        public string VesOfficialNo { get; set; }
        [DataMember]
        public float? VesPanamaGrossTon { get; set; }
        [DataMember]
        public float? VesPanamaNetTon { get; set; }
        [DataMember]
        public string VesSecondClassId { get; set; }
        [DataMember]
        public float? VesSuezGrossTon { get; set; }
        [DataMember]
        public float? VesSuezNetTon { get; set; }
        [DataMember]
        public int? VesSumDisplacement { get; set; }
        [DataMember]
        public double? VesSumDraft { get; set; }
        [DataMember]
        public int? VesSumDwt { get; set; }
        [DataMember]
        public int? VesTropDisplacement { get; set; }
        [DataMember]
        public double? VesTropDraft { get; set; }
        [DataMember]
        public int? VesTropDwt { get; set; }
        [DataMember]
        public int? VesWintDisplacement { get; set; }
        [DataMember]
        public double? VesWintDraft { get; set; }
        [DataMember]
        public int? VesWintDwt { get; set; }
        /// <summary>
        /// Nested objects have no initializer, so each is null unless the producer fills it;
        /// VesselExtraInfoDetails holds a Vessel member pointing back here, the same two-way shape
        /// as the management list.
        /// </summary>
        [DataMember]
        public VesselCharacteristicDetails VesselCharacteristic { get; set; }
        [DataMember]
        public VesselExtraInfoDetails VesselExtraInfo { get; set; }
        [DataMember]
        public string VhtId { get; set; }
        [DataMember]
        public bool? VlkBitValue { get; set; }
        [DataMember]
        public string VssId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateCode { get; set; }
        [DataMember]
        public string VlkIdDescription { get; set; }
        [DataMember]
        public string VseId { get; set; }
        /// <summary>
        /// These decimal members repeat the int deadweight, displacement and lightweight members
        /// above under a New prefix; nothing in this class copies or reconciles values between the
        /// two sets.
        /// </summary>
        [DataMember]
        public decimal? VesNewWintDwt { get; set; }
        [DataMember]
        public decimal? VesNewWintDisplacement { get; set; }
        [DataMember]
        public decimal? VesNewSumDwt { get; set; }
        [DataMember]
        public decimal? VesNewSumDisplacement { get; set; }
        [DataMember]
        public decimal? VesNewTropDwt { get; set; }
        [DataMember]
        public decimal? VesNewTropDisplacement { get; set; }
        [DataMember]
        public decimal? VesNewLightweight { get; set; }
        [DataMember]
        public decimal? VesNewLightDisplacement { get; set; }
        [DataMember]
        public decimal? VesNewNormalDwt { get; set; }
        [DataMember]
        public decimal? VesNewNormalDisplacement { get; set; }
        [DataMember]
        public string VesSecondClassSociety { get; set; }
        [DataMember]
        public string VesPiclub { get; set; }
        [DataMember]
        public string VesPortRegId { get; set; }
        [DataMember]
        public string VesClassSociety { get; set; }
        [DataMember]
        public string VesYardBuiltId { get; set; }
        [DataMember]
        public DateTime? VesManEstdateStart { get; set; }
        [DataMember]
        public PortDetails Port { get; set; }
        /// <summary>
        /// Four members share the CompanyDetails type from the purchasing contracts, written with
        /// its full namespace; string members such as VesClassSociety and VesYardBuiltId are
        /// separate and not tied to these objects by any code here.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanySecondClassSociety { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails InsuranceCompany { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails ClassSocietyCompany { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails YardBuiltCompany { get; set; }
        [DataMember]
        public VesCountryDetails Country { get; set; }
        [DataMember]
        public EvraTo.Contracts.Response.Marine.VesselManagement.VesselTypeDimensionGroupDetails VesselTypeDimensionGroup { get; set; }
        [DataMember]
        public System.Collections.Generic.List<VessaccompDetails> Vessaccomps { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        /// <summary>
        /// Communication entries use a type from the Accounts model namespace; the list is null
        /// when not supplied.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Accounts.VesselCommunicationDetails> VesselCommunications { get; set; }
    }
}
