using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Data.Enumerations;

namespace EvraTo.DataServices.Shared
{
    /// <summary>
    /// One condition of a direct query: the field, how it is compared and the value it is compared with.
    /// </summary>
    [DataContract]
    public class DirectQueryPredicate
    {
        [DataMember]
        public string Field { get; set; }

        [DataMember]
        public Operator Operator { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
