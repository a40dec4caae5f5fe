/*
 * Request data contract with one bool, FetchSeniorityItems, which is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPayscaleItemNamesRequestV2
    {
        [DataMember]
        public bool FetchSeniorityItems { get; set; }
    }
}
