/*
 * Pairs an error message with a PriorityErr value, both strings, for one DisbInvListDetails entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DisbInvListDetails
    {
        [DataMember]
        public string ErrorMsg { get; set; }
        [DataMember]
        public string PriorityErr { get; set; }
    }
}
