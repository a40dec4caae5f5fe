/*
 * Wraps an e-permit maintainer summary row and offers a command that opens the edit e-permit
 * dialog for it, showing only the map-vessel part in view mode.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class EPermitMaintainerResponseViewModel : BaseEntityWrapper<EPermitMaintainerResponse>
    {
        public Action IsSelectedChanged;
        private bool _isSelected;
        private bool _isEnable;
        private RelayCommand _navigateToMappedVesselCommand;

        public RelayCommand NavigateToMappedVesselCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _navigateToMappedVesselCommand ?? (_navigateToMappedVesselCommand = new RelayCommand(NavigateToMapVesselTab));
            }
        }

        private void NavigateToMapVesselTab()
        {
            // The row's EpmId identifies the permit and the wrapper's ID is passed as the parent.
            var parameter = new MarineMaintenanceParameter
            {
                EPermitId = EpmId,
                ParentId = base.ID,
                IsMapVesselOnly = true,
                IsInViewMode = true
            };

            VMService.ModuleNavigationService.MarineMaintenance.NavigateToEditEPermitDialog(NavigationContext, parameter);
        }
    }
}
