/*
 * Describes a chart header as a data contract. AccountingCompanyType is a string here, unlike the
 * AccountingCompanyType enum used by EnumLLBLConstantsHelper, and CmhId is shared with
 * ChartMasterDetailMain.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.UserIdentity
{
    [DataContract]
    public class ChartMasterHeaderMain
    {
        [DataMember]
        public string AccountingCompanyType { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string ChartType { get; set; }
        [DataMember]
        public string CmhId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
