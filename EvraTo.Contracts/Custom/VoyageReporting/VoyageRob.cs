/*
 * Five nullable decimal members, Fo through Lng. A null keeps a missing value distinct from a
 * reported zero when serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageRob
    {
        [DataMember]
        public decimal? Fo { get; set; }
        [DataMember]
        public decimal? Lsfo { get; set; }
        [DataMember]
        public decimal? Do { get; set; }
        [DataMember]
        public decimal? Go { get; set; }
        [DataMember]
        public decimal? Lng { get; set; }
    }
}
