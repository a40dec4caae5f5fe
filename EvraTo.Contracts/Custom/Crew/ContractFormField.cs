/*
 * Serializable mapping of one form field to a database field name, a display name and a contract
 * field name, with the field's current value as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class ContractFormField
    {
        /// <summary>
        /// Nullable, null when the sender gives no id.
        /// </summary>
        [DataMember]
        public int? FormFieldId { get; set; }
        [DataMember]
        public string FormFieldName { get; set; }
        [DataMember]
        public string DataBaseFieldName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string ContractFieldName { get; set; }
        [DataMember]
        public string FormFieldValue { get; set; }
    }
}
