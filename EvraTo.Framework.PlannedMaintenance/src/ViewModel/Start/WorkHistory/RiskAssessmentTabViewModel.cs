/*
 * Shows a read-only risk assessment for one work order history record as a tab, and builds it only
 * when needed. The constructor only stores the vessel id and history id. The first time the tab is
 * selected, it creates a risk assessment view model for the work-order-history source, switches it
 * to view mode and refreshes it. Later selections reuse that instance. Cleanup releases the
 * instance and clears the field.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RiskAssessmentTabViewModel : TabItemViewModel
    {
        #region variables

        private string _workOrderHistoryId;

        private string _vesselId;

        private RiskAssessmentViewModel _riskAssessment;
        #endregion

        #region properties

        public RiskAssessmentViewModel RiskAssessment
        {
            get => _riskAssessment;
            set => Set(() => RiskAssessment, ref _riskAssessment, value);
        }

        #endregion
        /// <summary>
        /// The tab title is fixed, and changeTabOnDirty is passed to the base tab. The ids are only
        /// stored here, so nothing loads until the tab is selected.
        /// </summary>
        public RiskAssessmentTabViewModel(INavigationContext context, bool changeTabOnDirty, string vesselId, string workOrderHistoryId) 
            : base(context, "HSE ASSESSMENT", changeTabOnDirty, false)
        {
            this._vesselId = vesselId;
            this._workOrderHistoryId = workOrderHistoryId;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses the design navigation context and
        /// leaves both ids and RiskAssessment unset.
        /// </summary>
        public RiskAssessmentTabViewModel()
            : base(NavigationContext.DesignContext(), "HSE ASSESSMENT", false)
        {
            if (IsInDesignMode)
            { 
                var navigationContext = NavigationContext.DesignContext();
            }
        }

        /// <summary>
        /// The null check makes creation lazy and one-time. A tab that is never opened never
        /// requests its assessment.
        /// </summary>
        protected override void OnSelected()
        {
            if (RiskAssessment == null)
            {
                RiskAssessment = new RiskAssessmentViewModel(
                    NavigationContext,
                    _vesselId, 
                    _workOrderHistoryId,
                    EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderHistory),
                    false);
                // View mode is set before Refresh, so the first load already runs in read-only
                // mode.
                RiskAssessment.IsViewMode = true;
                RiskAssessment.Refresh();
            }

            base.OnSelected();
        }
        #region cleanup
        public override void Cleanup()
        {
            // Uses the backing field and then nulls it, so Cleanup can run more than once. A later
            // selection would also build a new assessment.
            if (_riskAssessment != null)
            {
                _riskAssessment.Cleanup();
                _riskAssessment = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
