using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// A render request to the report server: the report (its short id), how it is rendered, the
    /// render options and the data the report is filled with.
    /// </summary>
    [DataContract]
    public class JsReportRequest
    {
        public JsReportRequest(string shortId, JsReportEnums.Recipe recipe, object options, object data)
        {
            ShortId = shortId;
            Recipe = recipe.ToString();
            Options = options;
            Data = data;
        }

        public JsReportRequest(JsReportEnums.ReportShortId reportShortId, JsReportEnums.Recipe recipe, object options, object data)
            : this(reportShortId.ToString(), recipe, options, data)
        {
        }

        [DataMember]
        public string ShortId { get; set; }

        [DataMember]
        public string Recipe { get; set; }

        [DataMember]
        public object Options { get; set; }

        [DataMember]
        public object Data { get; set; }
    }
}
