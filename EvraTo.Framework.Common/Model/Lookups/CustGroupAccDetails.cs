/*
 * Holds one account row of a customer group mapping as a data contract. Each row has the AccId and
 * GcdId keys, a line currency, and short codes for vessel, nationality, rank and seasonal, plus
 * the Auo, AuxGen1 to AuxGen3, AuxVessel, HFMC1 and HFMC3 entries. CustGroupAccMappingRequest
 * carries a list of these rows.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Lookups
{
    [DataContract]
    public class CustGroupAccDetails
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string AuxGen1ShortCode { get; set; }
        [DataMember]
        public string AuxGen2ShortCode { get; set; }
        [DataMember]
        public string AuxGen3ShortCode { get; set; }
        [DataMember]
        public string AuxVesselShortCode { get; set; }
        [DataMember]
        public string GcdId { get; set; }
        [DataMember]
        public string HFMC1ShortCode { get; set; }
        [DataMember]
        public string HFMC3ShortCode { get; set; }
        /// <summary>
        /// Carried on each row, so a deleted row can travel in the same list as live ones. It is
        /// false unless set.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string LineCurr { get; set; }
        [DataMember]
        public string NationalityShortCode { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string SeasonalShortCode { get; set; }
        [DataMember]
        public string VesselShortCode { get; set; }
    }
}
