/*
 * Request contract with an optional active flag and a name string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetTOMTypeListRequest
    {
        /// <summary>
        /// Three-state flag: null, true or false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
