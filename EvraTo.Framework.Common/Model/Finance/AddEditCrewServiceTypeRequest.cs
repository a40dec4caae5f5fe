/*
 * Serializable add-or-edit request for a crew service type: id, description and the IsActive and
 * IsHOB flags, both false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddEditCrewServiceTypeRequest
    {
        [DataMember]
        public string FcsDescription { get; set; }
        [DataMember]
        public string FcsId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsHOB { get; set; }
    }
}
