using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes
{
    [DataContract]
    public class GridViewRowEditEndedEventArgs
    {
        [DataMember]
        public string NewData { get; set; }
        [DataMember]
        public string EditOperationType { get; set; }
    }
}
