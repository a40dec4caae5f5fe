/*
 * One company's CmpId, name, address, email, fax and telephone, with CntName as text; all seven
 * are strings, so absent values come back as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DefaultFreightCarrierResponse
    {
        [DataMember]
        public string CmpAddress { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpFax { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CntName { get; set; }
    }
}
