/*
 * Data contract whose only serialized member is the stage id EosId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntityPurchaseOrderStageDetail
    {
        [DataMember]
        public string EosId { get; set; }
    }
}
