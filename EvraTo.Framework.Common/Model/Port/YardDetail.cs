/*
 * One yard with the names of its company, port and country, and a position split into YrdLat and
 * YrdLong parts (Deg, Min, Dir) rather than held as one number. It also holds the yard's berths as
 * YardBerthDetail rows, which carry a YrdId key of the same name. The position parts are
 * independent fields, so nothing here combines or checks them together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class YardDetail
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string YrdId { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public decimal? YrdLatDeg { get; set; }
        [DataMember]
        public decimal? YrdLatMin { get; set; }
        [DataMember]
        public string YrdLatDir { get; set; }
        [DataMember]
        public decimal? YrdLongDeg { get; set; }
        [DataMember]
        public decimal? YrdLongMin { get; set; }
        [DataMember]
        public string YrdLongDir { get; set; }
        [DataMember]
        public string YrdCraneCapacity { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public bool YrdDeleted { get; set; }
        /// <summary>
        /// Stays null until set, and deserialization does not create an empty list, so code that
        /// iterates it must check for null first.
        /// </summary>
        [DataMember]
        public List<YardBerthDetail> YardBerthDetails { get; set; }
    }
}
