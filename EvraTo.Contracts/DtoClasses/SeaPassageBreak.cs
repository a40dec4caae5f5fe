using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SeaPassageBreak
    {
        [DataMember]
        public TimeSpan? BreakTime { get; set; }
        [DataMember]
        public Guid BreakGuid { get; set; }
        [DataMember]
        public float? Do { get; set; }
        [DataMember]
        public float? Fo { get; set; }
        [DataMember]
        public DateTime? From { get; set; }
        [DataMember]
        public float? Go { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public byte? IsOutOfService { get; set; }
        [DataMember]
        public decimal? Lng { get; set; }
        [DataMember]
        public float? Lsfo { get; set; }
        [DataMember]
        public float? OutDistance { get; set; }
        [DataMember]
        public decimal? SpbLngcargo { get; set; }
        [DataMember]
        public DateTime? To { get; set; }
        [DataMember]
        public decimal? ApprovedHrs { get; set; }
        [DataMember]
        public string FuelConsumptionsAttribute { get; set; }
    }
}
