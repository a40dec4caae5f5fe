/*
 * Data contract for copying a parent component under a new name and alternate number. Four flags
 * choose whether child components, details, maintenance and spares are copied with it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Core
{
    [DataContract]
    public class CopyParentComponentRequest
    {
        [DataMember]
        public string NewComponentName { get; set; }
        [DataMember]
        public string AlternateNumber { get; set; }
        [DataMember]
        public bool CopyChildComponents { get; set; }
        [DataMember]
        public bool CopyDetails { get; set; }
        [DataMember]
        public bool CopyMaintenance { get; set; }
        [DataMember]
        public bool CopySpares { get; set; }
        /// <summary>
        /// This date is nullable, so leaving it unset sends null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ReferenceParentPtrId { get; set; }
    }
}
