/*
 * Data contract returning who submitted a toolbox talk, their role and when, with the date
 * nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWJobToolboxTalkDetailRes
    {
        [DataMember]
        public string SubmittedByUserName { get; set; }
        [DataMember]
        public string SubmittedByUserRole { get; set; }
        [DataMember]
        public DateTime? SubmittedOnDate { get; set; }
    }
}
