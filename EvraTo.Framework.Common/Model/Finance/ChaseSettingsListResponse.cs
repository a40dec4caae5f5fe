/*
 * Nine nullable integer settings returned together; a null means that setting carries no value,
 * which is not the same as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChaseSettingsListResponse
    {
        [DataMember]
        public int? ChsEnquiryDays { get; set; }
        [DataMember]
        public int? ChsFreightDays { get; set; }
        [DataMember]
        public int? ChsOrderDays { get; set; }
        [DataMember]
        public int? ChsInvoiceDays { get; set; }
        [DataMember]
        public int? ChsOrderFrom { get; set; }
        [DataMember]
        public int? ChsInvoiceFrom { get; set; }
        [DataMember]
        public int? ChsFreightFrom { get; set; }
        [DataMember]
        public int? ChsEnquiryFrom { get; set; }
        /// <summary>
        /// Only the enquiry settings include a To member; the freight, order and invoice settings
        /// stop at Days and From.
        /// </summary>
        [DataMember]
        public int? ChsEnquiryTo { get; set; }
    }
}
