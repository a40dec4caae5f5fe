/*
 * Describes one defect linked to a project: its vessel, dwoId, name, number, status, dates,
 * category, system area, sub system area, site type, priority and accId. Status is sent three
 * ways: statusId, status text and statusShortCode.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectLinkedDefectDetails
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string dwoId { get; set; }
        [DataMember]
        public string defectName { get; set; }
        [DataMember]
        public string defectNumber { get; set; }
        [DataMember]
        public string statusId { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public string statusShortCode { get; set; }
        /// <summary>
        /// Both dates are nullable, so a defect with no reported or estimated completion date
        /// carries null, not DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? reportedDate { get; set; }
        [DataMember]
        public DateTime? estimatedCompleteDate { get; set; }
        [DataMember]
        public string category { get; set; }
        [DataMember]
        public string systemArea { get; set; }
        [DataMember]
        public string subSystemArea { get; set; }
        [DataMember]
        public string siteTypeDescription { get; set; }
        [DataMember]
        public string priority { get; set; }
        [DataMember]
        public string accId { get; set; }
    }
}
