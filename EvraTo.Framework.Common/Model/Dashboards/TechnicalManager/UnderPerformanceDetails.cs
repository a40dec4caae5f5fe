/*
 * Names one underperforming vessel by id and name, as a data contract on BaseViewModel.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class UnderPerformanceDetails : BaseViewModel
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
