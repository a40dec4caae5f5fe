using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Risk_Assessment;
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
        /// Copies the control measures listed in the tab back onto the hazard entity, replacing
        /// the ones it had. Does nothing while the list is missing.
        /// </summary>
        public void SetSaveData()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.FurtherControlMeasuresList != null)
            {
                if (SharedObject.Entity.AdditionalControlMeasureDetails == null)
                {
                    SharedObject.Entity.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                }
                else
                {
                    SharedObject.Entity.AdditionalControlMeasureDetails.Clear();
                }
                SharedObject.Entity.AdditionalControlMeasureDetails.AddRange(SharedObject.FurtherControlMeasuresList.Select(x => x.Entity).ToList());
            }
        }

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
