/*
 * Holds the details panel for one risk assessment: whether it is visible, the assessment shown,
 * and a numbered copy of that assessment's hazards. Refresh applies the entity, rebuilds the
 * hazard rows numbered from 1 and completes at once, while Reset and Cleanup release the held
 * assessment.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public partial class RiskAssessmentDetailsViewModel : BaseDetailsViewModel<RiskAssessmentFilterResponseViewModel>
    {
        /// <summary>
        /// The details panel of the selected risk assessment, shown or hidden from the start.
        /// </summary>
        public RiskAssessmentDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isVisible)
            : base(context)
        {
            // The dialog creates this view hidden at start and visible when an item is selected.
            IsVisible = isVisible;
        }

        #region [private variables]
        private RiskAssessmentFilterResponseViewModel _selectedRiskAssessment;
        private SpecialisedObservableCollection<GenericHazardsDetailViewModel> _hazardList;
        #endregion

        #region [public properties]
        public RiskAssessmentFilterResponseViewModel SelectedRiskAssessment
        {
            get => _selectedRiskAssessment;
            set
            {
                Set(() => SelectedRiskAssessment, ref _selectedRiskAssessment, value);
            }
        }
        public SpecialisedObservableCollection<GenericHazardsDetailViewModel> HazardList
        {
            get => _hazardList;
            set
            {
                Set(() => HazardList, ref _hazardList, value);
            }
        }

        #endregion

        #region [methods]
    
        /// <summary>
        /// Reset
        /// </summary>
        protected override void Reset()
        {
            // Cleans up the assessment but keeps the reference, unlike Cleanup, which also clears
            // it.
            if (SelectedRiskAssessment !=null)
            {
                SelectedRiskAssessment.Cleanup();
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <returns></returns>
        protected override Task Refresh(RiskAssessmentFilterResponseViewModel entity, System.Threading.CancellationToken token)
        {
            // A null entity keeps the previous assessment, whose hazards are then rebuilt.
            if(entity != null)
            {
                SelectedRiskAssessment = entity;
            }

            // A fresh collection each time, so rows from an earlier assessment never remain.
            HazardList = new SpecialisedObservableCollection<GenericHazardsDetailViewModel>();

            var hazardCount = 0;
            // Reads SelectedRiskAssessment.HazardList, so both must be set by this point. Each row
            // wraps the same entity with a running number: three hazards get 1, 2 and 3.
            foreach (GenericHazardsDetailViewModel hazard in SelectedRiskAssessment.HazardList)
            {
                hazardCount++;
                HazardList.Add(new GenericHazardsDetailViewModel(hazard.Entity, NavigationContext, false) { SerialNumber = hazardCount });
            }

            // All the work is synchronous, so an already completed task is returned.
            return Task.FromResult(entity);
        }
        #endregion
        #region [Cleanup]
        public override void Cleanup()
        {
            // Fields are cleared directly, so no property change notifications are raised.
            if (this._selectedRiskAssessment != null)
            {
                this._selectedRiskAssessment.Cleanup();
                this._selectedRiskAssessment = null;
            }
            if (this._hazardList != null)
            {
                this._hazardList.Cleanup();
                this._hazardList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
