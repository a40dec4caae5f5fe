/*
 * Describes a linked alert: a title, a priority, a status id, optional start and end dates, and
 * int counts of mapped ports and countries that read as 0 when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class DocManLinkedAlertDetailReponse
    {
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public int MappedPorts { get; set; }
        [DataMember]
        public int MappedCountries { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
