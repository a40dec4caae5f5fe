/*
 * Side-panel detail view model that, on refresh, wraps the given hazard's entity in its own new
 * hazard detail view model and exposes it through the bindable SelectedHazard property. Reset
 * clears that selection, and Cleanup releases it before the base cleanup runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Shared;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public class MaintainerHazardSideDetailViewModel : BaseDetailsViewModel<MaintainerHazardDetailViewModel>
    {
        private MaintainerHazardDetailViewModel _selectedHazard;
        public MaintainerHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                // MvvmLight's Set raises property-changed only when the value actually differs.
                Set(() => SelectedHazard, ref _selectedHazard, value);
            }
        }
        public MaintainerHazardSideDetailViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Parameterless constructor for the designer, backed by a design-time navigation context.
        /// </summary>
        public MaintainerHazardSideDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        protected override void Reset()
        {
            if (SelectedHazard != null) SelectedHazard = null;
        }

        protected override Task Refresh(MaintainerHazardDetailViewModel hazards, CancellationToken token)
        {
            // A fresh instance is built from hazards.Entity rather than reusing the argument, so
            // this panel owns the one it later cleans up; a null argument throws here.
            SelectedHazard = new MaintainerHazardDetailViewModel(hazards.Entity, NavigationContext);

            return Task.FromResult(SelectedHazard);
        }
        public override void Cleanup()
        {
            if (_selectedHazard != null)
            {
                // Release the owned hazard before dropping the reference, since nothing else
                // cleans it up.
                _selectedHazard.Cleanup();
                _selectedHazard = null;
            }

            base.Cleanup();
        }
    }
}
