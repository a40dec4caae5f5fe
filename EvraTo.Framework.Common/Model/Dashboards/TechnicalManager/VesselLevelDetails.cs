using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    /// <summary>
    /// One vessel row under a fleet cell of the technical manager office matrix.
    /// </summary>
    [DataContract]
    public class VesselLevelDetails : BaseViewModel
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Vessel { get; set; }
    }
}
