using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Model.Widget
{
    [DataContract]
    public class HazOccDashboardDetail
    {
        [DataMember]
        public List<object> HazOccDashboardList { get; set; }
        [DataMember]
        public string HeaderDetail { get; set; }
        [DataMember]
        public List<MarineLookup> AccidentClassifications { get; set; }
    }
}
