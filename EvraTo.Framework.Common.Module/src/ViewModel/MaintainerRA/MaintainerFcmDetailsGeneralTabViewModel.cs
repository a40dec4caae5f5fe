/*
 * Provides the non-closable-by-default "GENERAL" tab that exposes a shared HazardsDetailViewModel
 * for binding. The parameterless constructor fills it with sample text only in design mode. The
 * runtime constructor takes the context and an existing shared object and makes the tab cached and
 * closable. Cleanup releases that shared object before the base cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public class MaintainerFcmDetailsGeneralTabViewModel : TabItemViewModel
    {

        #region Properties
        private HazardsDetailViewModel _sharedObject;
        public HazardsDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Outside design mode this constructor leaves SharedObject null.
        /// </summary>
        public MaintainerFcmDetailsGeneralTabViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), "GENERAL", allowClose: false)
        {
            if (IsInDesignMode)
            {
                SharedObject = new HazardsDetailViewModel(new Contracts.Custom.Risk_Assessment.HazardsDetail()
                {
                    HazardDescription = "Test description.",
                    HazardConsequences = "Test consequences.",
                    HazardControls = "Test controls."
                }, Services.Default.NavigationContext.DesignContext());
            }
        }

        public MaintainerFcmDetailsGeneralTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject)
       : base(context, "GENERAL", cacheContent: true, allowClose: true)
        {

            SharedObject = sharedObject;
        }
        #endregion

        /// <summary>
        /// Calls Cleanup on the shared object it was given, so cleaning up the tab also cleans up
        /// an object that other code may still hold.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            base.Cleanup();
        }        
    }
}
