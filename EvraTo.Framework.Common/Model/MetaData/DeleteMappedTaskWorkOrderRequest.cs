/*
 * Identifies a mapped task work order by DwmId for deletion, with the same refetch flag that
 * DeleteDefectTaskRequest carries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MetaData
{
    [DataContract]
    public class DeleteMappedTaskWorkOrderRequest
    {
        [DataMember]
        public string DwmId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
