/*
 * Shows a selected risk assessment and its hazards as a numbered list of hazard view models.
 * Refresh stores the given assessment when it is not null and rebuilds HazardList from the hazards
 * of the selected assessment's entity. Reset and Cleanup both clean the assessment, and Cleanup
 * also clears it and releases the hazard list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class MapRiskAssessmentDetailViewModel : BaseDetailsViewModel<RiskAssessmentDetailViewModel>
    {
        #region Private Variables
        private RiskAssessmentDetailViewModel _selectedRiskAssessment;
        private SpecialisedObservableCollection<HazardDetailViewModel> _hazardList;

        #endregion
        #region Public Navigation Mapping Variables

        public RiskAssessmentDetailViewModel SelectedRiskAssessment 
        {
            get { return _selectedRiskAssessment; } 
            set { Set(() => SelectedRiskAssessment, ref _selectedRiskAssessment, value); } 
        }

        public SpecialisedObservableCollection<HazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        #endregion

        #region Constructor
        public MapRiskAssessmentDetailViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        public MapRiskAssessmentDetailViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                SelectedRiskAssessment = new RiskAssessmentDetailViewModel(Services.Default.NavigationContext.DesignContext());
                SelectedRiskAssessment.Entity.HazardList = new List<HazardDetail>();
            }
        }
        #endregion

        #region Methods

        protected override void Reset()
        {
            // Reset cleans the assessment but keeps the reference, unlike Cleanup, which also sets
            // it to null.
            if (SelectedRiskAssessment != null)
            {
                SelectedRiskAssessment.Cleanup();
            }
        }

        protected override Task Refresh(RiskAssessmentDetailViewModel entity, System.Threading.CancellationToken token)
        {
            // A null entity keeps the previously selected assessment, and the hazard list is
            // rebuilt from that one.
            if (entity != null)
            {
                SelectedRiskAssessment = entity;
            }
           
            // A new collection replaces HazardList on every refresh, and hazards are numbered from
            // 1 in list order, e.g. three hazards get HazardNumber 1, 2 and 3.
            HazardList = new SpecialisedObservableCollection<HazardDetailViewModel>();
            int i = 0;
            foreach (HazardDetail item in SelectedRiskAssessment.Entity.HazardList)
            {
                i++;
                HazardList.Add(new HazardDetailViewModel(item, NavigationContext, false){ HazardNumber = i });
            }

            // Completes synchronously; the returned task carries the entity that was passed in,
            // which may be null.
            return Task.FromResult(entity);
        }
        #endregion


        #region Cleanup

        public override void Cleanup()
        {
            // Each member is cleaned before its reference is cleared, and the base cleanup runs
            // last.
            if (SelectedRiskAssessment != null)
            {
                SelectedRiskAssessment.Cleanup();
                SelectedRiskAssessment = null;
            }

            if (HazardList != null)
            {
                HazardList.Cleanup();
                HazardList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
