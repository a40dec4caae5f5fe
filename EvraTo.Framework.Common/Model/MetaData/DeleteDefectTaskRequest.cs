/*
 * Asks for a task to be deleted by id, with a flag that says whether to refetch after saving.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MetaData
{
    [DataContract]
    public class DeleteDefectTaskRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string TaskId { get; set; }
    }
}
