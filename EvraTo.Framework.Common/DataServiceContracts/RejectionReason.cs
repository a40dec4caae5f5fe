/*
 * Data contract holding only the id of a rejection reason.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts
{
    [DataContract]
    public class RejectionReason
    {
        [DataMember]
        public string Id { get; set; }
    }
}
