/*
 * Holds only a nullable opening balance, so a header without one serializes null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBAccountHeader
    {
        [DataMember]
        public decimal? OpeningBalance { get; set; }
    }
}
