/*
 * Date-range request shaped the same as RetrieveSireInspectionAndFindingsImportLogsRequest, with
 * two required-by-type DateTime bounds.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class RetrieveSireInspectionImportLogsRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
