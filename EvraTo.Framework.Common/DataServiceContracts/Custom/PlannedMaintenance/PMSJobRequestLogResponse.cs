/*
 * Response contract for one log entry: a status as both identifier and description, comments, and
 * the acting user and role names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSJobRequestLogResponse
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        /// <summary>
        /// Nullable, so an entry with no recorded time arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
    }
}
