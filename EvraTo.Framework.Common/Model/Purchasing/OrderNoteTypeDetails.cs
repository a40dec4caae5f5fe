/*
 * Data contract for one order note type's id and name, with a reply setting.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderNoteTypeDetails
    {
        [DataMember]
        public string OntId { get; set; }
        [DataMember]
        public string OntName { get; set; }
        /// <summary>
        /// A nullable int rather than a bool, so values other than 0 and 1 can pass through.
        /// </summary>
        [DataMember]
        public int? OntReplyRequested { get; set; }
    }
}
