/*
 * Returns two id strings, IndId and IeoId, as a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class InvExclNOSaveResponse
    {
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string IeoId { get; set; }
    }
}
