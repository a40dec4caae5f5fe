using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data
{
    /// <summary>
    /// The value of a report parameter handed to the parameters that depend on it.
    /// </summary>
    public class DependentParameterValue
    {
        public string ParameterName { get; set; }

        public string RrpId { get; set; }

        public List<object> Value { get; set; }

        public Dictionary<string, object> Values { get; set; }
    }
}
