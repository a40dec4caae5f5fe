/*
 * Data contract for one row of a paged MOC library listing. It holds summary strings, task and
 * mapped office/vessel counts, a nullable creation date, and active and deleted flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.MOCLibrary
{
    [DataContract]
    public class MOCLibraryPagedResponse
    {
        [DataMember]
        public string ModId { get; set; }
        /// <summary>
        /// SrNo is a string, so sorting on it compares text, which orders "10" before "2".
        /// </summary>
        [DataMember]
        public string SrNo { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string ApplicableForId { get; set; }
        [DataMember]
        public string ApplicableFor { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public int NoOfTask { get; set; }
        [DataMember]
        public int MappedOfficeVesselCount { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
