/*
 * Lists fuel types with their emission factors for the vessel held in VesselId, loaded through
 * VesselEUMRVService. Add and Edit open the same add/edit view with an EumrvNavParameter that
 * carries the vessel id; Edit also carries the entity. Deleting asks for confirmation, then sets
 * IsDeleted on the entity and sends it through the same save call used for ordinary saves. When
 * the save succeeds, a message is shown and the list is reloaded.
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
    public class FuelTypeEmissionFactorCollectionViewModel : BaseEntityCollection<FuelTypeEmissionFactorViewModel>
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
                 // Set stores the value and raises a change notification; the field itself is what
                 // ExecuteAdd and ExecuteEdit read.
                 Set(() => VesselId, ref _vesselId, value); 
            }
        }

        public FuelTypeEmissionFactorCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// A delete is a save with IsDeleted set. The flag is set on the argument's entity, and the
        /// entity sent to the service is SelectedItem's; these are the same object when the delete
        /// started from the current selection.
        /// </summary>
        private async Task DeleteTankFuelType(FuelTypeEmissionFactorViewModel selectedItem)
        {
            selectedItem.Entity.IsDeleted = true;
            // The previous current token is released and a new one is created for this save,
            // instead of using a caller's token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<FuelTypeEmissionFactor> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.SaveFuelTypeAndEmissionFactor(this.SelectedItem.Entity, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // A null result (cancelled) or OperationSuccess false means no message and no reload,
            // and the entity keeps its IsDeleted flag locally.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Fuel type and emission factor details deleted successfully.");
                Refresh();
            }
        }

        /// <summary>
        /// Here the caller's token is passed to the service. A null or empty result adds nothing,
        /// and results are appended to whatever Items already holds.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<FuelTypeEmissionFactor> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselEUMRVService.GetFuelTypeAndEmissionFactor(VesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new FuelTypeEmissionFactorViewModel(x, NavigationContext)));
            }
        }

        protected override void ExecuteEdit(FuelTypeEmissionFactorViewModel item)
        {
            // The listed entity object itself is passed, not a copy, so changes made in the edit
            // view apply to it directly.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAddEditFuelTypeEmissionFactorNavigationView(NavigationContext, new EumrvNavParameter()
            {
                Entity = item.Entity,
                VesselId = _vesselId,
            });
        }

        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAddEditFuelTypeEmissionFactorNavigationView(NavigationContext, new EumrvNavParameter()
            {
                VesselId = _vesselId,
            });
        }

        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            return base.InitialiseContextMenu();
        }

        protected override Task ExecuteDelete(FuelTypeEmissionFactorViewModel selectedItem)
        {
            // The confirmation callback starts DeleteTankFuelType without awaiting it, so the
            // completed task returned here does not reflect the save's outcome.
            VMService.DialogService.Confirm("Are you sure you want to delete selected fuel type and emission factor ?", (confirmed) =>
            {
                if ((confirmed.HasValue) &&
                        (confirmed.Value == true))
                {
                    DeleteTankFuelType(selectedItem);
                }
            });
            return Task.FromResult<object>(null);
        }

        protected override bool CanDelete()
        {
            return (SelectedItem != null && SelectedItem.Entity != null);
        }
    }
}
