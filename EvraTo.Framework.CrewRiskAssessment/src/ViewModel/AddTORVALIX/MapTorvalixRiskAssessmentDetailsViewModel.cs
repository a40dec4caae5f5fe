/*
 * Shows the hazards of one risk assessment as numbered detail view models. Refresh takes the
 * assessment, wraps each hazard entity in list order with numbers from 1, and publishes a freshly
 * built HazardList. Reset cleans up the selected assessment but keeps the reference. Cleanup
 * cleans up and releases both the assessment and the hazard list.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    public class MapTorvalixRiskAssessmentDetailsViewModel : BaseDetailsViewModel<TorvalixRiskAssessmentDetailViewModel>
    {
        private TorvalixRiskAssessmentDetailViewModel _selectedRiskAssessment;
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _hazardList;

        public TorvalixRiskAssessmentDetailViewModel SelectedRiskAssessment
        {
            get { return _selectedRiskAssessment; }
            set { Set(() => SelectedRiskAssessment, ref _selectedRiskAssessment, value); }
        }

        public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        public MapTorvalixRiskAssessmentDetailsViewModel(INavigationContext context) : base(context)
        { }

        /// <summary>
        /// Parameterless constructor using the design navigation context; only in design mode does
        /// it create a sample assessment with an empty hazard list.
        /// </summary>
        public MapTorvalixRiskAssessmentDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.SelectedRiskAssessment = new TorvalixRiskAssessmentDetailViewModel();
                this.SelectedRiskAssessment.Entity.HazardList = new System.Collections.Generic.List<EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixHazardDetail>();
            }
        }

        /// <summary>
        /// Cleans up the selected assessment without clearing the property, so it is still
        /// referenced afterwards.
        /// </summary>
        protected override void Reset()
        {
            if (SelectedRiskAssessment != null)
            {
                SelectedRiskAssessment.Cleanup();
            }
        }

        /// <summary>
        /// A null entity keeps the previous selection, yet HazardList is still rebuilt from it.
        /// With three hazards the items get HazardNumber 1, 2 and 3. The returned task carries the
        /// entity passed in, even when it is null.
        /// </summary>
        protected override Task Refresh(TorvalixRiskAssessmentDetailViewModel entity, CancellationToken token)
        {
            if (entity != null)
            {
                this.SelectedRiskAssessment = entity;
            }

            HazardList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();

            var cnt = 0;
            if (this.SelectedRiskAssessment != null
                && this.SelectedRiskAssessment.Entity != null
                && this.SelectedRiskAssessment.Entity.HazardList != null)
            {
                foreach (var item in this.SelectedRiskAssessment.Entity.HazardList)
                {
                    cnt++;
                    HazardList.Add(new TorvalixHazardDetailViewModel(item, NavigationContext)
                    {
                        HazardNumber = cnt
                    });
                }
            }

            return Task.FromResult(entity);
        }

        /// <summary>
        /// Both the selection and the list are cleaned up and set to null before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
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
    }
}
