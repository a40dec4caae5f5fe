using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// Asks the report server for one report: which report, how it is rendered, with which options
    /// and for which data.
    /// </summary>
    [DataContract]
    public class JsReportRequest
    {
        /// <summary>
        /// Creates the request of the report with the short id.
        /// </summary>
        public JsReportRequest(string shortId, JsReportEnums.Recipe recipe, object options, object data)
        {
            ShortId = shortId;
            Recipe = recipe;
            Options = options;
            Data = data;
        }

        /// <summary>
        /// Creates the request of one of the program's reports.
        /// </summary>
        public JsReportRequest(JsReportEnums.ReportShortId reportShortId, JsReportEnums.Recipe recipe, object options, object data)
            : this(reportShortId.ToString(), recipe, options, data)
        {
        }

        [DataMember]
        public string ShortId { get; set; }
        [DataMember]
        public JsReportEnums.Recipe Recipe { get; set; }
        [DataMember]
        public object Options { get; set; }
        [DataMember]
        public object Data { get; set; }
    }
}
