/*
 * Shows the HSE risk assessments of a work order as a tab. The working constructor wraps each
 * ScheduleTaskHSERisk in a ScheduleTaskHSERiskViewModel and holds them in a
 * SpecialisedObservableCollection built with the same navigation context. The parameterless
 * constructor fills a single sample risk when running in the designer. Cleanup tears the
 * collection down in a fixed order and then hands over to the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    internal class HSEAssessmentTabViewModel : TabItemViewModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets HSE assesstment detail
        /// </summary>
        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;
        /// <summary>
        /// Stays null when no risks are supplied, so views binding to it and Cleanup must cope with
        /// null rather than an empty collection.
        /// </summary>
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get { return _hseAssessmentList; }
            set
            {
                Set(() => HseAssessmentList, ref _hseAssessmentList, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HSEAssessmentTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        /// <param name="hseRisks">The HSE risks.</param>
        public HSEAssessmentTabViewModel(INavigationContext context, bool changeTabOnDirty, List<ScheduleTaskHSERisk> hseRisks)
            : base(context, "HSE ASSESSMENT", changeTabOnDirty)
        {
            // A null list and an empty list are treated alike: no collection is created and
            // HseAssessmentList remains null.
            if(hseRisks!=null && hseRisks.Any())
            {
                // Each risk record becomes its own row view model, and every row shares this tab's
                // navigation context.
                this.HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(context,
                      hseRisks.Select(x => new ScheduleTaskHSERiskViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HSEAssessmentTabViewModel"/> class.
        /// </summary>
        public HSEAssessmentTabViewModel()
            : base(NavigationContext.DesignContext(), "HSE ASSESSMENT", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();
                // Design-time sample row only, with one hazard, its impact and likelihood, the
                // required controls and a rank, so the grid layout can be previewed.
                this.HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(context, new List<ScheduleTaskHSERiskViewModel>
                {
                    new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk
                    {
                         RiskDate=System.DateTime.Now,
                         VesselTaskRiskHazard ="Accidental start of main engine.",
                         ImpactId="HSETYPE00001",
                         Impact="Low",
                         LikelehoodId ="HSETYPE00001",
                         Likelihood = "Low",
                         VesselTaskRiskControlsRequired ="Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                         RnkId="",
                         Rank="2ND ENG"
                    }, context)
                });
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            // The items are cleaned up first, then the collection is emptied and cleaned up, and
            // the property is then set to null. Going through the setter also raises the change
            // notification for the null value.
            if (this.HseAssessmentList != null)
            {
                this.HseAssessmentList.CleanupItems();
                this.HseAssessmentList.Clear();
                this.HseAssessmentList.Cleanup();
                this.HseAssessmentList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
