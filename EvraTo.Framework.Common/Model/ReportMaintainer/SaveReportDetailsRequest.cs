/*
 * Request data contract bundling a report's header details with a list of parameter details. Both
 * types come from the Reporting contracts namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Reporting;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class SaveReportDetailsRequest
    {
        [DataMember]
        public ReportDetails ReportHeaderDetails { get; set; }
        [DataMember]
        public List<ReportParameterDetails> ParameterDetails { get; set; }
    }
}
