/*
 * One parameter of a rounds job as a data contract: name, value, sequence number, data type,
 * read-only and deleted flags, and the identifiers of the records it belongs to.
 * ScheduleTask.RoundJobParameters and RoundScheduleTaskHistoryResponse.Parameters both hold lists
 * of it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundsJobParameter
    {
        [DataMember]
        public string MlaIdDataType { get; set; }
        [DataMember]
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// SequenceNumber is a plain int, so an unset number arrives as 0.
        /// </summary>
        [DataMember]
        public int SequenceNumber { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        /// <summary>
        /// ParameterValue is always a string. DataType and MlaIdDataType travel beside it, and any
        /// conversion to another type is left to the code that reads them.
        /// </summary>
        [DataMember]
        public string ParameterValue { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string RjpId { get; set; }
        [DataMember]
        public string RwhId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string RstId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public string PwhId { get; set; }
    }
}
