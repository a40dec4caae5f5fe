/*
 * Serializable add-or-edit request that carries a company id, a DhmId and the DhmHfmC1 and
 * DhmHfmC3 values, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddEditDefaultHfmRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DhmHfmC1 { get; set; }
        [DataMember]
        public string DhmHfmC3 { get; set; }
        [DataMember]
        public string DhmId { get; set; }
    }
}
