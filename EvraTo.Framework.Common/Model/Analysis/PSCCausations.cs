/*
 * Carries one iadDevision string, serialized under that exact name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class PSCCausations
    {
        [DataMember]
        public string iadDevision { get; set; }
    }
}
