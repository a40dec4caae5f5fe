/*
 * Hosts a read-only risk assessment for a mapped record. RefreshAsync reads the vessel, source
 * type and source ids from a dictionary parameter. It builds a fresh RiskAssessmentViewModel in
 * view mode and awaits its own Refresh. Cleanup releases that child before the base cleanup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using RiskAssessment = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA
{
    public class MappedRiskAssessmentViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _source;
        private string _sourceId;

        private RiskAssessmentViewModel _riskAssessment;

        public RiskAssessmentViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set
            {
                Set(() => RiskAssessment, ref _riskAssessment, value);
            }
        }

        public MappedRiskAssessmentViewModel() : base("Mapped RA", "Mapped RA")
        {
            if (IsInDesignMode)
            {
                RiskAssessment = new RiskAssessmentViewModel();
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> param)
            {
                // The indexer throws KeyNotFoundException if a key is absent, and "as string"
                // gives null for a non-string value. If the parameter is not a dictionary, the ids
                // from the previous call are reused, or null on the first call.
                _vesselId = param["VesselId"] as string;
                _source = param["MlaIdSource"] as string;
                _sourceId = param["SourceId"] as string;
            }

            // Argument order is vessel id, source id, then source type. The closing false is
            // passed unchanged to the child.
            RiskAssessment = new RiskAssessmentViewModel(NavigationContext, _vesselId, _sourceId, _source, false)
            {
                IsViewMode = true
            };

            await RiskAssessment.Refresh();
        }

        /// <summary>
        /// The child is cleaned up and its reference cleared before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RiskAssessment != null)
            {
                RiskAssessment.Cleanup();
                RiskAssessment = null;
            }

            base.Cleanup();
        }
    }
}
