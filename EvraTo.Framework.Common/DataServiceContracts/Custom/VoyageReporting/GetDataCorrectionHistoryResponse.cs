/*
 * Returns one data-correction history entry: the attribute changed with its old and new values as
 * strings, the action name, a description, who made the change and their role, and the UpdatedOn
 * and UpdatedOnUTC times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class GetDataCorrectionHistoryResponse
    {
        /// <summary>
        /// Both timestamps are non-nullable, so a missing value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public DateTime UpdatedOnUTC { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}
