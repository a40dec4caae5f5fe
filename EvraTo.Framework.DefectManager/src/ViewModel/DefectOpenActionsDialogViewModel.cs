using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    /// <summary>
    /// Dialog listing the defects with open actions of the vessel or fleet it was opened for.
    /// </summary>
    public class DefectOpenActionsDialogViewModel : BaseNavigationViewModel
    {
        private DefectWithOpenActionsScrollCollectionViewModel _defectList;
        private string _vesselName;

        public DefectOpenActionsDialogViewModel() : base("Defects With Open Actions", "Defects With Open Actions", null)
        {
        }

        /// <summary>
        /// The defects with open actions.
        /// </summary>
        public DefectWithOpenActionsScrollCollectionViewModel DefectList
        {
            get { return _defectList; }
            set { Set(() => DefectList, ref _defectList, value); }
        }

        /// <summary>
        /// The vessel or fleet the list is for.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Loads the list for the vessel, or for the fleet when no vessel is given.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var startParameter = parameter as DefectManagerStartParameter;
            if (startParameter == null)
            {
                return;
            }

            VesselName = startParameter.VesselName;
            if (DefectList == null)
            {
                DefectList = new DefectWithOpenActionsScrollCollectionViewModel(NavigationContext);
            }

            DefectList.RefreshCollection(new DefectOpenActionsRequest
            {
                VesselId = startParameter.VesselId,
                Identifier = startParameter.FleetId,
                IsFetchDueInThirtyDays = startParameter.ShowDue,
                IsFetchOverdue = startParameter.ShowOverdue
            });
        }

        public override void Cleanup()
        {
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }

            base.Cleanup();
        }
    }
}
