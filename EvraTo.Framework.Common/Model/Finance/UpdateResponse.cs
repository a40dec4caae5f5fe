/*
 * Returns a success flag and error text, with lower camel names that go on the wire exactly as
 * written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UpdateResponse
    {
        [DataMember]
        public bool isSuccess { get; set; }
        [DataMember]
        public string error { get; set; }
    }
}
