/*
 * Describes one column header with a group name, identifier, display name and a visibility flag
 * that reads false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollColumnHeader
    {
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string HeaderName { get; set; }
        [DataMember]
        public bool IsColumnVisible { get; set; }
    }
}
