/*
 * Describes a certificate master, which VescertificateDetails references through its Vescertmaster
 * and CrtId members. It holds the master's name, code, type, group, reference and SIRE section,
 * its validity, sections and expiry windows, and flags for duplicates, parent, required ship
 * visit, SIRE, appended name and deleted. It also lists its associations, child certificates,
 * vessel restrictions and master type relations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VescertmasterDetails
    {
        /// <summary>
        /// Every flag here is a nullable bool, so null is a third state beside true and false, and
        /// the int settings below are nullable in the same way.
        /// </summary>
        [DataMember]
        public bool? CrtAppendCertName { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public string CrtimpId { get; set; }
        [DataMember]
        public bool? CrtAllowDuplicate { get; set; }
        [DataMember]
        public bool? CrtchildIsMandatory { get; set; }
        [DataMember]
        public bool? CrtDeleted { get; set; }
        [DataMember]
        public string CrtCode { get; set; }
        [DataMember]
        public string CrtGroup { get; set; }
        [DataMember]
        public bool? CrtIsSire { get; set; }
        [DataMember]
        public bool? CrtParent { get; set; }
        [DataMember]
        public bool? CrtRequireShipVisit { get; set; }
        [DataMember]
        public string CrtName { get; set; }
        [DataMember]
        public string CrtReference { get; set; }
        [DataMember]
        public string CrtSectionSire { get; set; }
        [DataMember]
        public string CrtType { get; set; }
        [DataMember]
        public int? CrtSection1 { get; set; }
        [DataMember]
        public int? CrtSection2 { get; set; }
        [DataMember]
        public int? CrtSection3 { get; set; }
        [DataMember]
        public int? CrtValidity { get; set; }
        [DataMember]
        public int? CrtWindowBeforeExpiry { get; set; }
        [DataMember]
        public int? CrtWindowAfterExpiry { get; set; }
        /// <summary>
        /// The four lists are serialized with the master and are null unless the sender fills them.
        /// Each CertificateAssociationDetails row also carries a CrtId.
        /// </summary>
        [DataMember]
        public List<CertificateAssociationDetails> CertificateAssociations { get; set; }
        [DataMember]
        public List<VescertrelationDetails> ChildCertificates { get; set; }
        [DataMember]
        public List<VesselCertificateRestrictionDetails> VesselCertificateRestriction { get; set; }
        [DataMember]
        public List<VesselCertificateMasterTypeRelationDetails> VesselCertificateMasterTypeRelations { get; set; }
    }
}
