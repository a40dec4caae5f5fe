/*
 * Shows one hazard in a side panel. On each refresh, a new HazardDetailViewModel is built from the
 * given hazard's underlying entity and stored in SelectedHazard. Reset clears that selection, and
 * Cleanup releases it before the base class. The parameterless constructor uses a design-time
 * navigation context and fills in sample data only in design mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA
{
    public class HazardSideDetailViewModel : BaseDetailsViewModel<HazardDetailViewModel>
    {
        private HazardDetailViewModel _selectedHazard;

        public HazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                Set(() => SelectedHazard, ref _selectedHazard, value);
            }
        }

        /// <summary>
        /// The caller decides whether the panel starts visible; the base class gets only the
        /// navigation context.
        /// </summary>
        public HazardSideDetailViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        public HazardSideDetailViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        /// <summary>
        /// Only drops the reference; unlike Cleanup below, the old hazard's own Cleanup is not
        /// called here.
        /// </summary>
        protected override void Reset()
        {
            if (SelectedHazard != null)
            {
                SelectedHazard = null;
            }
        }

        /// <summary>
        /// A fresh view model is built from the given hazard's entity on every refresh.
        /// </summary>
        protected override Task Refresh(HazardDetailViewModel entity, CancellationToken token)
        {
            // The passed view model is not kept; only its Entity is wrapped again under this view
            // model's context. A null entity throws here.
            SelectedHazard = new HazardDetailViewModel(entity.Entity, NavigationContext);

            // All work is synchronous, so an already completed task is returned.
            return Task.FromResult<HazardDetailViewModel>(SelectedHazard);
        }

        /// <summary>
        /// Sample values so the designer has something to draw; called only from the design-time
        /// constructor.
        /// </summary>
        public void GetDummyData()
        {
            SelectedHazard = new HazardDetailViewModel
            {
                Description = "Crew unfamiliar with company procedures",
                RiskFactorDescription = "5. Significant Risk",
                ReportedDate = DateTime.Now,
                Consequences = "Life threatening injuries from single exposure.",
                Controls = "a) Maintenance procedures - SSTRB / SEP 9 / Makers manual / MSC Circ 1206 Rev1 \n b) Use of Fall Preventer devices - SEP 9 If no FPDs in use, boat to be lowered / raised without personnel. \n c) Inspection by Competent person - SEP 9 & Flag requirements"
            };
        }

        /// <summary>
        /// The child hazard is cleaned up and released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedHazard != null)
            {
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }

            base.Cleanup();
        }
    }
}
