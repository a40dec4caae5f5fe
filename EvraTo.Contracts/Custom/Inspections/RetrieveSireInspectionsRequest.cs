/*
 * Date-range request plus an office id; the bounds are plain DateTime values, so an unset bound is
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class RetrieveSireInspectionsRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
