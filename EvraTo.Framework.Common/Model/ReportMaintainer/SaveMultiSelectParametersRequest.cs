/*
 * Request data contract carrying a list of ParameterIds together with an RptId. The list stays
 * null if it is omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class SaveMultiSelectParametersRequest
    {
        [DataMember]
        public List<string> ParameterIds { get; set; }
        [DataMember]
        public string RptId { get; set; }
    }
}
