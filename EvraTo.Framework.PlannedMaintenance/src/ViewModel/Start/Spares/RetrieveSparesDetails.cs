/*
 * Lists the spares deleted from a vessel and lets the user reopen one in the add or edit spares
 * screen. RefreshAsync reads the vessel from a dictionary parameter and loads the deleted spares
 * through the vessel core API. Each record is wrapped in a RetrieveSpareDetailViewModel, and the
 * first one is selected. Changing SelectedItem re-evaluates the retrieve command, which can run
 * only while an item is selected. Running it navigates with that item's VivId and ComponentId,
 * then closes this view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class RetrieveSparesDetails : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<RetrieveSpareDetailViewModel> _spareDetailsList;
        private RetrieveSpareDetailViewModel _seletedItem;
        private RelayCommand _retrieveSpareCommand;

        public SpecialisedObservableCollection<RetrieveSpareDetailViewModel> SpareDetailsList
        {
            get=> _spareDetailsList;
            set=> Set(() => SpareDetailsList, ref _spareDetailsList, value);
        }

        public RetrieveSpareDetailViewModel SelectedItem
        {
            get => _seletedItem;
            set
            {
                // Set returns true only when the value actually changes, so the command's enabled
                // state is recalculated only then.
                if (Set(() => SelectedItem, ref _seletedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The command is created on first access and cached. Cleanup nulls the field, so a later
        /// access would build a new one.
        /// </summary>
        public RelayCommand RetrieveSpareCommand => _retrieveSpareCommand ?? (_retrieveSpareCommand =
                                                       new RelayCommand(RetrieveDeletedSpare,
                                                                        CanRetrieveDeletedSpare));

        public RetrieveSparesDetails()
            : base("Deleted Spares", "Deleted Spares", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // Sample data for the designer only; at runtime the list stays null until RefreshAsync
            // runs.
            if (IsInDesignMode)
            {
                SpareDetailsList = new SpecialisedObservableCollection<RetrieveSpareDetailViewModel>(NavigationContext.DesignContext())
                {
                    new RetrieveSpareDetailViewModel(new RetrieveSpareDetail()
                    {
                        VesselInventoryName="O ring",
                        MakerReferenceNumber="036963",
                        DrawingPosition="E43123",
                        VivId = "CPSS00002119",
                        DeletedOn = DateTime.Now,
                        DeletedBy = "Chief Engineer"
                    }, NavigationContext.DesignContext())
                };
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The dictionary indexer throws if either key is missing. A parameter that is not a
            // dictionary leaves the previous vessel and parent id in place, so the refresh reloads
            // the same vessel.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _parentId = param["ParentId"] as string;
            }
            // A null vessel keeps the earlier _vesselId, which may still be null. In that case the
            // load below is skipped.
            if (_selectedVessel != null)
            {
                _vesselId = _selectedVessel.Identifier;
            }

            await GetDeletedSparesList();

        }
        public override void RaiseCommandChanges()
        {
            // The null check is needed because the command does not exist until
            // RetrieveSpareCommand is first read.
            _retrieveSpareCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private async Task GetDeletedSparesList()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so this load runs on its
            // own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<RetrieveSpareDetail> deletedSpares = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    deletedSpares = await VMService.DataService.VesselServiceCoreAPI.GetDeletedSpares(_vesselId, cancelToken).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is balanced even when the call throws. A swallowed cancellation
                // leaves deletedSpares null.
                RemoveIsBusy();
            }
            // A missing vessel id, a cancelled call or an empty result all end here with an empty
            // collection and no selection, which disables the retrieve command.
            if (deletedSpares != null && deletedSpares.Any())
            {
                SpareDetailsList = new SpecialisedObservableCollection<RetrieveSpareDetailViewModel>(NavigationContext, deletedSpares.Select(x =>
                 new RetrieveSpareDetailViewModel(x, NavigationContext)));
                // Selecting the first item goes through the SelectedItem setter, so the retrieve
                // command becomes enabled.
                SelectedItem = SpareDetailsList.FirstOrDefault();
            }
            else
            {
                SpareDetailsList = new SpecialisedObservableCollection<RetrieveSpareDetailViewModel>(NavigationContext);
                SelectedItem = null;
            }
        }

        private bool CanRetrieveDeletedSpare()
        {
            return SelectedItem != null;
        }
        private void RetrieveDeletedSpare()
        {
            // SelectedItem is non-null here because CanRetrieveDeletedSpare gates the command. The
            // view closes only after navigation has been requested.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _selectedVessel, SelectedItem.VivId, SelectedItem.ComponentId, null, false);
            Close();
        }
        public override void Cleanup()
        {
            // The list and the selection are cleaned before the command is dropped. Clearing
            // SelectedItem still raises command changes while the command exists.
            if (SpareDetailsList != null)
            {
                SpareDetailsList.Cleanup();
                SpareDetailsList = null;
            }
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
            _retrieveSpareCommand = null;
            base.Cleanup();
        }

    }
}
