/*
 * Request contract copying spares from SourcePtrId to TargetPtrId on vessel VesId. It copies
 * either all spares or the ids listed in SparesToCopy.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CopySpareFromAnotherComponentRequest
    {
        [DataMember]
        public string TargetPtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool CopyAllSpares { get; set; }
        /// <summary>
        /// Nothing here enforces that this list is set, or left empty, when CopyAllSpares is true.
        /// </summary>
        [DataMember]
        public List<string> SparesToCopy { get; set; }
        [DataMember]
        public string SourcePtrId { get; set; }
    }
}
