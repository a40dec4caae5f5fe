/*
 * Task breakdown row view model that also stores a vessel id and whose cleanup releases its crew
 * lookup.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class TaskBreakdownEntityWrapper : HotelDefectWorkOrderTaskBreakdownViewModel
    {
        #region Fields

        private string _vesselId;

        #endregion

        #region Constructor

        public TaskBreakdownEntityWrapper()
        {
        }

        /// <summary>
        /// Uses the base class's parameterless constructor; the navigation context passed in is not
        /// forwarded.
        /// </summary>
        public TaskBreakdownEntityWrapper(INavigationContext NavigationContext)
        {
            RaiseCommandChanges();
        }

        public TaskBreakdownEntityWrapper(INavigationContext navigationContext,string vesselId)
            : base(navigationContext,false)
        {
            _vesselId = vesselId;
            OnInitialised();
        }

        public TaskBreakdownEntityWrapper(HotelDefectWorkOrderTaskBreakdown entity,
            INavigationContext navigationContext,string vesselId)
            : base(entity, navigationContext)
        {
            _vesselId = vesselId;
            OnInitialised();
        }

        private void OnInitialised()
        {
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up CrewLookup and sets it null, so a second call finds nothing to release.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
        }
        #endregion
    }
}
