/*
 * Filters by an optional active flag, where null is distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Filters
{
    [DataContract]
    public class AppraisalAnswerListLibraryRequest
    {
        [DataMember]
        public bool? IsActive { get; set; }
    }
}
