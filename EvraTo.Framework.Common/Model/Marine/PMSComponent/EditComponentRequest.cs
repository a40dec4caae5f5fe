/*
 * Describes an edit to a component by carrying old and new values side by side for its name,
 * critical flag and active flag. Each of the three changes also has its own string status.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class EditComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string OldComponentName { get; set; }
        [DataMember]
        public string NewComponentName { get; set; }
        /// <summary>
        /// The three ChangedStatus fields are strings, not bools, and nothing in this class derives
        /// them from the old and new values.
        /// </summary>
        [DataMember]
        public string ComponentNameChangedStatus { get; set; }
        [DataMember]
        public string IsCriticalChangedStatus { get; set; }
        [DataMember]
        public string IsActiveChangedStatus { get; set; }
        [DataMember]
        public bool OldIsCritical { get; set; }
        [DataMember]
        public bool NewIsCritical { get; set; }
        [DataMember]
        public bool OldIsActive { get; set; }
        [DataMember]
        public bool NewIsActive { get; set; }
    }
}
