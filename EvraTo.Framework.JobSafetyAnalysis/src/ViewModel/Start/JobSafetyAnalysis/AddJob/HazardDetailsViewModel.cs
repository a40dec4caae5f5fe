/*
 * Shows the details of a single hazard. When the base class refreshes with a hazard, Refresh wraps
 * that hazard's Entity in a new JSAHazardDetailViewModel and exposes it as SelectedHazard. Reset
 * clears SelectedHazard, and Cleanup cleans it up before dropping it. Either constructor can fill
 * SelectedHazard with sample data in design mode. The operational and safety-card counts are
 * notifying properties that this class never sets.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// JobSafetyAnalysis.AddJob.HazardDetailsViewModel
    /// </summary>
    public class HazardDetailsViewModel : BaseDetailsViewModel<JSAHazardDetailViewModel>
    {
        #region Constructor
        /// <summary>
        /// Replaced by a new instance on every Refresh, and set to null by Reset and Cleanup.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.JSAHazardDetailViewModel _selectedHazard;
        /// <summary>
        /// JobSafetyAnalysis.AddJob.HazardDetailsViewModel.SelectedHazard
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.JSAHazardDetailViewModel SelectedHazard
        {
            get => _selectedHazard;
            // MvvmLight's Set raises the change only when the new value differs from the stored
            // one.
            set => Set(() => SelectedHazard, ref _selectedHazard, value);
        }

        private int _operationalCount;
        /// <summary>
        /// JobSafetyAnalysis.AddJob.HazardDetailsViewModel.OperationalCount
        /// </summary>
        public int OperationalCount
        {
            get => _operationalCount;
            set => Set(() => OperationalCount, ref _operationalCount, value);
        }

        private int _safetyCardsCount;
        /// <summary>
        /// JobSafetyAnalysis.AddJob.HazardDetailsViewModel.SafetyCardsCount
        /// </summary>
        public int SafetyCardsCount
        {
            get => _safetyCardsCount;
            set => Set(() => SafetyCardsCount, ref _safetyCardsCount, value);
        }
        /// <summary>
        /// Whether the details are shown for a hazard of a mapped risk assessment.
        /// </summary>
        public bool IsFromRiskAssessment { get; }

        /// <summary>
        /// HazardDetailsViewModel(INavigationContext context, bool isVisible, bool isFromRiskAssessment, bool isDesignMode);
        /// in design mode the sample hazard is shown.
        /// </summary>
        public HazardDetailsViewModel(INavigationContext context, bool isVisible = true, bool isFromRiskAssessment = true, bool isDesignMode = false) : base(context)
        {
            // IsVisible comes from the base class and defaults to shown.
            IsVisible = isVisible;
            IsFromRiskAssessment = isFromRiskAssessment;
            if (isDesignMode)
            {
                // The isDesignMode flag lets a caller force sample data, whatever the designer
                // state is.
                GetDummyData();
            }
        }

        /// <summary>
        /// HazardDetailsViewModel()
        /// </summary>
        public HazardDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The parameterless constructor uses the design context and fills sample data only
            // when IsInDesignMode reports a designer.
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// Overwrites any current hazard with fixed sample text dated with the current time.
        /// </summary>
        public void GetDummyData()
        {
            SelectedHazard = new JSAHazardDetailViewModel
            {
                Description = "Crew unfamiliar with company procedures",
                RiskFactorDescription = "5. Significant Risk",
                ReportedDate = DateTime.Now,
                Consequences = "Life threatening injuries from single exposure.",
                ControlMeasures = "a) Maintenance procedures - SSTRB / SEP 9 / Makers manual / MSC Circ 1206 Rev1 \n b) Use of Fall Preventer devices - SEP 9 If no FPDs in use, boat to be lowered / raised without personnel. \n c) Inspection by Competent person - SEP 9 & Flag requirements"
            };
        }

        protected override void Reset()
        {
            // The null check skips a redundant assignment when nothing is shown.
            if (SelectedHazard != null)
            {
                SelectedHazard = null;
            }
        }

        protected override Task Refresh(JSAHazardDetailViewModel entity, CancellationToken token)
        {
            // A new view model is built from entity.Entity instead of reusing the passed one, so
            // the shown hazard is a separate instance; the token is not checked.
            SelectedHazard = new JSAHazardDetailViewModel(entity.Entity, base.NavigationContext);
            // Completes at once, because the work is synchronous.
            return Task.FromResult(SelectedHazard);
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (SelectedHazard != null)
            {
                // The hazard is cleaned up before the reference is dropped, so its own cleanup
                // still runs.
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
