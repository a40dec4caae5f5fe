/*
 * Provides a "GENERAL" tab that holds a HazardsDetailViewModel handed in by its creator and
 * exposes it as SharedObject. The runtime constructor enables save and edit/reset, while the
 * designer constructor uses a design context with save disabled. Cleanup cleans up the held object
 * and clears the reference before the base cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Risklibrary
{
    class FurtherControlMeasureGeneralTabViewModel : TabItemViewModel
    {
        #region Properties

        HazardsDetailViewModel _sharedObject;
        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion Properties
        #region Constructor
        public FurtherControlMeasureGeneralTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject) 
            : base(context, "GENERAL", canEnableSave: true, canEnableEditReset: true)
        {
            SharedObject = sharedObject;
        }

        public FurtherControlMeasureGeneralTabViewModel()
            : base(NavigationContext.DesignContext(), "GENERAL", canEnableSave: false)
        {
        }
        #endregion Constructor
        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                // This is the same instance the creator passed in, so after this tab's cleanup
                // that object is cleaned up for every holder.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            base.Cleanup();
        }
    }
}
