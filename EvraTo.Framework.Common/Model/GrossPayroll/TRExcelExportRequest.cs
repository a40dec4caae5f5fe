/*
 * Data contract entry for an Excel export: one PayId with its PpcIds, batched through
 * PayrollExcelRequest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class TRExcelExportRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> PpcIds { get; set; }
    }
}
