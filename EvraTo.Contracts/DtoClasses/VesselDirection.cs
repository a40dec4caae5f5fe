/*
 * Describes one direction record with an Id, a Description and optional wave and wind figures.
 * Every flag and numeric member is nullable, so any that was never set is sent as null rather than
 * as false or zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselDirection
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public bool? PdrIsDiagonalWave { get; set; }
        [DataMember]
        public bool? PdrIsEastWestWave { get; set; }
        [DataMember]
        public int? PdrScale { get; set; }
        [DataMember]
        public decimal? PdrWaveAngle { get; set; }
        [DataMember]
        public decimal? PdrWindAngle { get; set; }
        [DataMember]
        public decimal? PdrWindDirDeg { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
