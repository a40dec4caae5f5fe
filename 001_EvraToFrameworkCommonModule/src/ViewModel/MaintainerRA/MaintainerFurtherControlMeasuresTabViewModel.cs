using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    /// <summary>
    /// The FURTHER CONTROL MEASURES tab of the further control measure dialog; it lists the control
    /// measures of the hazard shared with the sibling GENERAL tab.
    /// </summary>
    public class MaintainerFurtherControlMeasuresTabViewModel : TabItemViewModel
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
        public MaintainerFurtherControlMeasuresTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject)
       : base(context, "FURTHER CONTROL MEASURES", cacheContent: true, allowClose: true)
        {
            SharedObject = sharedObject;
        }
        #endregion

        /// <summary>
        /// Cleans up the hazard instance shared with the sibling tab and the dialog, and sets the
        /// property to null so it is not cleaned up a second time.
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
