/*
 * Describes one column of a bulk adjustment layout: its name, data type, its position as Sequence,
 * and whether it is validated.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentConfig
    {
        [DataMember]
        public bool Validate { get; set; }
        [DataMember]
        public string ColumnName { get; set; }
            [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public int Sequence { get; set; }
}
}
