/*
 * Request data contract batching several TRExcelExportRequest entries, each a PayId with its
 * PpcIds. MarkInitialBalancesImported applies to the whole request, not to each entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PayrollExcelRequest
    {
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
        [DataMember]
        public List<TRExcelExportRequest> TRExcelExportList { get; set; }
    }
}
