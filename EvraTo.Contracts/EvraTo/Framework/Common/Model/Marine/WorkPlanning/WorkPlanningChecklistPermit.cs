/*
 * An e-permit listed under a checklist question, with its authorities as a list that is null
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningChecklistPermit
    {
        [DataMember]
        public string EPermitId { get; set; }
        [DataMember]
        public string EPermitName { get; set; }
        [DataMember]
        public List<WorkPlanningChecklistAttribute> Authorities { get; set; }
    }
}
