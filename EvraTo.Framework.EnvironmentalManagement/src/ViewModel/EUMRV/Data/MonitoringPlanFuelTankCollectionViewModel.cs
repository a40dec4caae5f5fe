/*
 * Lists the monitoring-plan fuel tanks of the vessel in VesselId, loaded through
 * VesselEUMRVService, and selects the first row after each non-empty load. Add and Edit open one
 * tank add/edit view; Add also passes the TankId of every listed row as SharedObj, and Edit passes
 * the selected entity. Deleting asks for confirmation, flags the entity IsDeleted and saves it as
 * a one-element list together with the vessel id. When the save succeeds, a message is shown and
 * the list is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class MonitoringPlanFuelTankCollectionViewModel : BaseEntityCollection<MonitoringPlanFuelTankViewModel>
    {
        private string _vesselId = null;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            { 
                 Set(() => VesselId, ref _vesselId, value); 
            }
        }

        public MonitoringPlanFuelTankCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// The field _vesselId is read directly, which gives the same value as VesselId.
        /// Cancellation leaves result null and adds nothing.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<MonitoringPlanFuelTank> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetMonitoringPlanFuelTank(_vesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // ToList builds every view model first, and then AddRange appends them in one
                // call.
                AddRange(result.Select(x => new MonitoringPlanFuelTankViewModel(x, NavigationContext)).ToList());
                // The first row of Items is selected, and that may be a row that was there before
                // this load. Example: Items [X] plus loaded [A, B] selects X.
                SelectedItem = Items.FirstOrDefault();
            }
        }

        protected override void ExecuteAdd()
        {
            // The id list is built when Add runs, so it matches the rows at that moment. Example:
            // listed tanks T1 and T2 give SharedObj [T1, T2].
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAddEditFuelTankView(NavigationContext, new EumrvNavParameter()
            {
                VesselId = VesselId,
                SharedObj = Items.Select(x => x.TankId).ToList()
            });
        }

        protected override bool CanEdit()
        {
            return base.CanEdit();
        }

        /// <summary>
        /// The item argument is ignored; SelectedItem's entity object itself is passed, not a copy.
        /// </summary>
        protected override void ExecuteEdit(MonitoringPlanFuelTankViewModel item)
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAddEditFuelTankView(NavigationContext, new EumrvNavParameter()
            {
                Entity = SelectedItem.Entity,
                VesselId = VesselId
            });
        }

        protected override Task ExecuteDelete(MonitoringPlanFuelTankViewModel selectedItem)
        {
            // Confirm takes a callback; DeleteTank is started there without being awaited, and
            // this method returns a completed task at once.
            VMService.DialogService.Confirm("Are you sure you want to delete selected fuel tank details ?", (confirmed) =>
            {
                if ((confirmed.HasValue) &&
                        (confirmed.Value == true))
                {
                    DeleteTank(selectedItem);
                }
            });
            return Task.FromResult<object>(null);
        }

        private async Task DeleteTank(MonitoringPlanFuelTankViewModel selectedItem)
        {
            // The flag is set on the argument's entity, while the list sent to the service holds
            // SelectedItem's entity; these match when the delete started from the current
            // selection.
            selectedItem.Entity.IsDeleted = true;
            // A new current token replaces the previous one and is used for this save.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.SaveMonitoringPlanFuelTank(_vesselId, new List<MonitoringPlanFuelTank>() { this.SelectedItem.Entity }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation or OperationSuccess false, no message is shown, no reload runs, and
            // the entity keeps IsDeleted set locally.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Fuel tank(s) deleted successfully.");
                Refresh();
            }
        }

        protected override bool CanDelete()
        {
            return (SelectedItem != null && SelectedItem.Entity != null);
        }

        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            return base.InitialiseContextMenu();
        }
    }
}
