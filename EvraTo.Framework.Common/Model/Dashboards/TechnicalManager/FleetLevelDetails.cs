using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    /// <summary>
    /// One fleet cell row under an office of the technical manager office matrix.
    /// </summary>
    [DataContract]
    public class FleetLevelDetails : BaseViewModel
    {
        [DataMember]
        public string FleetCellId { get; set; }

        /// <summary>
        /// Whether the fleet cell row is expanded to show its vessels.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        private bool _isExpanded;
    }
}
