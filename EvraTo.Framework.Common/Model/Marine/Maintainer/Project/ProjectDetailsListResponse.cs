/*
 * Data contract for one project row in a listing. It holds code, name, long description, status
 * and category keys, a date range, mapped vessel count, active flag, role identifier and user id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.Project
{
    [DataContract]
    public class ProjectDetailsListResponse
    {
        /// <summary>
        /// The camelCase property names double as wire names. isActive and mappedVesselCount are
        /// nullable, so null is distinct from false or 0.
        /// </summary>
        [DataMember]
        public bool? isActive { get; set; }
        [DataMember]
        public string mlaIdStatus { get; set; }
        [DataMember]
        public DateTime? endDate { get; set; }
        [DataMember]
        public int? mappedVesselCount { get; set; }
        [DataMember]
        public string mlaIdCategory { get; set; }
        [DataMember]
        public string projectCode { get; set; }
        [DataMember]
        public string projectId { get; set; }
        [DataMember]
        public string projectLongDescription { get; set; }
        [DataMember]
        public string projectName { get; set; }
        [DataMember]
        public DateTime? startDate { get; set; }
        [DataMember]
        public string roleIdentifier { get; set; }
        [DataMember]
        public string userId { get; set; }
    }
}
