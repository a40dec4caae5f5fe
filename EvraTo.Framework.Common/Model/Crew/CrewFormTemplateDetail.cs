/*
 * Data contract for a form template with its identifiers, description, file name and two flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplateDetail
    {
        [DataMember]
        public string CftId { get; set; }
        [DataMember]
        public string EmtId { get; set; }
        [DataMember]
        public string FttId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// ModifyOnlyIsActive is a separate bool beside IsActive; both default to false.
        /// </summary>
        [DataMember]
        public bool ModifyOnlyIsActive { get; set; }
    }
}
