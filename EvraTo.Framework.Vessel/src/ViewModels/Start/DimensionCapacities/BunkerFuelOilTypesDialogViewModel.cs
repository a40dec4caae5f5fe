/*
 * Drives a dialog in which the user picks the bunker fuel types that apply to a vessel.
 * RefreshAsync reads the vessel id and the already-applied fuel codes from its parameter, then
 * loads the vessel header and the fuel-type lookup side by side. Each lookup row calls back into
 * OnFuelTypeSelected, which marks changed rows dirty and re-evaluates the add command. AddFuelType
 * turns selected dirty rows into attribute records for SaveAsync. On success, SaveAsync shows an
 * alert, broadcasts the change, clears dirty state and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities
{
    public class BunkerFuelOilTypesDialogViewModel: BaseNavigationViewModel
    {
        #region Private Members

        private string _vesselId;
        /// <summary>
        /// Identifiers already applied to the vessel; matching rows are shown checked and locked
        /// when the lookup loads.
        /// </summary>
        private List<string> _selectedFuelTypes;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<LookupViewModel> _bunkerFuelTypesList;

        #endregion

        #region Public Property

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public List<LookupViewModel> BunkerFuelTypesList
        {
            get => _bunkerFuelTypesList;
            set => Set(() => BunkerFuelTypesList, ref _bunkerFuelTypesList, value);
        }

        #endregion

        #region Commands

        private RelayCommand _addFuelTypeCommand;
        /// <summary>
        /// Created on first access; its enabled state comes from CanAddFuelType and is refreshed
        /// through RaiseCommandChanges.
        /// </summary>
        public RelayCommand AddFuelTypeCommand => _addFuelTypeCommand ?? (_addFuelTypeCommand = new RelayCommand(AddFuelType, CanAddFuelType));

        #endregion

        #region Constructor

        public BunkerFuelOilTypesDialogViewModel() : base("Fuel Setup", "Fuel Setup", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Refresh Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loads, because both read _vesselId and _selectedFuelTypes set
            // here.
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // Only the fuel lookup receives the token; the header load runs without it.
            await Task.WhenAll(new Task[]
            {
                GetVesselHeaderDetails(),
                GetBunkerFuelTypesAsync(token),
            });
        }

        #endregion

        #region Refresh Methods
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> dictionaryParameter)
            {
                // A missing key or a value of another type yields null; if the parameter is not a
                // dictionary, the values from a previous refresh are kept.
                _vesselId = dictionaryParameter.ContainsKey("VesselId") ? dictionaryParameter["VesselId"] as string : null;
                _selectedFuelTypes = dictionaryParameter.ContainsKey("SelectedList") ? dictionaryParameter["SelectedList"] as List<string> : null;
            }
        }

        private async Task GetBunkerFuelTypesAsync(CancellationToken token)
        {
            AddIsBusy();
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> response = null;
            try
            {
                // A cancelled request is swallowed and leaves response null, so the list keeps its
                // previous contents; other exceptions propagate once the busy count is released.
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.BunkerFuelType, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // The ShipsStorage type is never offered, and every row is wired to
                // OnFuelTypeSelected.
                BunkerFuelTypesList = response.Where(x => x.Identifier != EnumsHelper.GetKeyValue(BunkerFuelType.ShipsStorage))
                    .Select(x => new LookupViewModel(x, NavigationContext, OnFuelTypeSelected)).ToList();
                BunkerFuelTypesList = BunkerFuelTypesList.OrderBy(x => x.SortOrder).ToList();

                if (_selectedFuelTypes != null && _selectedFuelTypes.Any() && BunkerFuelTypesList != null && BunkerFuelTypesList.Any())
                {
                    foreach (var fuel in _selectedFuelTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(fuel) && BunkerFuelTypesList.Any(x => x.Identifier == fuel))
                        {
                            // The Select lambda sets flags, and ToList forces it to run. For
                            // example, if the selected list is A and B and the lookup holds A and
                            // C, row A becomes checked and disabled, and B is ignored. Disabled
                            // rows are never marked dirty, so already-applied types are not sent
                            // again.
                            BunkerFuelTypesList
                                .Where(x => x.Identifier == fuel)
                                .Select(x =>
                                {
                                    x.IsLookupEnabled = false;
                                    x.IsSelected = true;
                                    return x;
                                })
                                .ToList();
                        }
                    }
                }
            }
            // Runs even when nothing was loaded, so the add command reflects the current list.
            RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetails()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes; only its vessel id changes.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Command Methods

        public override void RaiseCommandChanges()
        {
            if (_addFuelTypeCommand != null)
            {
                AddFuelTypeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void OnFuelTypeSelected(LookupViewModel item)
        {
            if (item != null)
            {
                // Disabled rows are the pre-applied ones, so only user-editable rows become dirty.
                if (item.IsLookupEnabled)
                {
                    item.AddIsDirty();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// True once any row has been touched, whether it is now checked or unchecked.
        /// </summary>
        private bool CanAddFuelType() =>
            BunkerFuelTypesList != null && BunkerFuelTypesList.Any() && BunkerFuelTypesList.Any(x => x.IsDirty);

        private void AddFuelType()
        {
            List<VesselSpecificAttribute> attributeList = new List<VesselSpecificAttribute>();
            // Only rows that are both checked and dirty are sent. A row that was checked and then
            // unchecked stays dirty but is left out.
            if (BunkerFuelTypesList != null && BunkerFuelTypesList.Any(x => x.IsSelected && x.IsDirty))
            {
                foreach (var fueltype in BunkerFuelTypesList)
                {
                    if (fueltype != null && fueltype.IsSelected && fueltype.IsDirty)
                    {
                        var tCode = new VesselSpecificAttribute
                        {
                            VlkIdLookupCode = fueltype.Identifier,
                            VesId = _vesselId,
                            IsDeleted = false,
                            AttributeDescription = fueltype.Description
                        };
                        attributeList.Add(tCode);
                    }
                }
            }
            // The save is started without awaiting, so the command returns before the request
            // completes.
            var x = SaveAsync(attributeList);
        }

        private async Task SaveAsync(List<VesselSpecificAttribute> attributeList)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token for the save replaces the one created by the last refresh.
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                // Without a vessel id no request is made, and response stays null, so the dialog
                // stays open.
                if (!string.IsNullOrWhiteSpace(_vesselId) && attributeList != null)
                    response = await VMService.DataService.SSMarineAPI.SaveApplicableBunkerFuelTypes(attributeList, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a successful result closes the dialog; failure or cancellation keeps the
            // selections and dirty state for another attempt.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Bunkering Fuels Added Successfully.");
                // Broadcast with a bool payload under this token so listeners can reload the
                // vessel's fuel types.
                Messenger.Default.Send(true, "BunkerFuelTypesAdded");
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        #endregion
        #region Clean Up

        public override void Cleanup()
        {
            if (BunkerFuelTypesList != null)
            {
                // Rows are cleared of dirty state before the list is dropped, so they no longer
                // report unsaved changes.
                BunkerFuelTypesList.ForEach(x => x.ClearIsDirty());
                BunkerFuelTypesList = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            _addFuelTypeCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
