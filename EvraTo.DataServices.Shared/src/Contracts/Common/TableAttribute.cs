/*
 * Serializable attribute definition: name, description, display name, owning table name and a
 * BitValue held as a 64-bit long.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class TableAttribute
    {
        [DataMember]
        public string AttributeName { get; set; }

        [DataMember]
        public string AttributeDescription { get; set; }

        [DataMember]
        public long BitValue { get; set; }
               
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
    }
}
