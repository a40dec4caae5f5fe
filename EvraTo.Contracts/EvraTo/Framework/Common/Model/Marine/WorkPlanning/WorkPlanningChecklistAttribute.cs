/*
 * An attribute id and its name; WorkPlanningChecklistPermit and WorkPlanningChecklistResponse hold
 * lists of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningChecklistAttribute
    {
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
    }
}
