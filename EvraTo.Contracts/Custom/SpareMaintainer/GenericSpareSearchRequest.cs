/*
 * Carries the filters for a generic spare search: name, maker reference, drawing position and
 * plate sheet text, and the PtrId, TopSystemAreaId, PgrId and PartTypeId ids. It also carries
 * int-coded criticality, certificate, dangerous goods, spare type and source filters, plus a
 * full-text switch.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareMaintainer
{
    [DataContract]
    public class GenericSpareSearchRequest
    {
        /// <summary>
        /// Critical, IsCertificateRequired, IsDangerousGoods, OperationalCritical and
        /// TechnicalCritical are ints, not bools, so they can carry more than two states; each is 0
        /// when unset.
        /// </summary>
        [DataMember]
        public int Critical { get; set; }
        [DataMember]
        public int IsCertificateRequired { get; set; }
        [DataMember]
        public int IsDangerousGoods { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public int OperationalCritical { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int TechnicalCritical { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public int SpareType { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string PartTypeValue { get; set; }
        [DataMember]
        public int SpareSource { get; set; }
    }
}
