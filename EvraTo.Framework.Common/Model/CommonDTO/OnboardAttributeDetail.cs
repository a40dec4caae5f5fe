/*
 * A plain id and name pair, OblId with OblName, as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CommonDTO
{
    [DataContract]
    public class OnboardAttributeDetail
    {
        [DataMember]
        public string OblId { get; set; }
        [DataMember]
        public string OblName { get; set; }
    }
}
