/*
 * Request contract that names a provider and an optional date range for an export.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ProcessIHMExtractExcelExportRequest
    {
        [DataMember]
        public string Provider { get; set; }
        /// <summary>
        /// Both bounds are nullable, and nothing here checks that FromDate is on or before ToDate.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
