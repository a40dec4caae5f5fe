/*
 * Pairs a vessel id with a CoyId for the dry dock view, as a data contract on BaseViewModel.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class PMSTechnicalDryDockDetails : BaseViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
