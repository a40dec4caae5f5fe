/*
 * Runs the dialog that maps airports to a port: it keeps a list of available airports and a list
 * of selected (mapped) airports, and saves the selected list for the chosen port. Refresh reads
 * its dictionary parameter, puts any given port into the port lookup and loads that port's
 * airports through GetAirportDetailsAsync. Picking another port in the lookup calls
 * SelectedPortChanged, which asks before dropping unsaved edits, restores the old choice if the
 * user declines, and otherwise reloads the airport lists. Changes to the selected list mark the
 * navigation context dirty, and the Save command is enabled only while that context is dirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortAirportMaintainer
{
    public class AddEditPortAirportMappedDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private Action<bool> _onSaveExecuted;

        /// <summary>
        /// False while Refresh is loading and true once it finishes; while it is false,
        /// SelectedPortChanged neither fetches airports nor clears the port.
        /// </summary>
        bool _isInitialLoad;

        /// <summary>
        /// Port whose airports are loaded and saved; it comes from the "PortId" parameter or from
        /// the port picked in the lookup.
        /// </summary>
        String _portId;

        /// <summary>
        /// Port selection that is put back into the lookup when the user declines to leave unsaved
        /// changes.
        /// </summary>
        PortLookupWrapper _previouslySelectedPort;
        #endregion

        #region Properties
        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        private PortLookupControlViewModel _portLookup;
        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set { Set(() => PortLookup, ref _portLookup, value); }
        }

        private PortAirportMappedCollectionViewModel _airportList;
        public PortAirportMappedCollectionViewModel AirportList
        {
            get { return _airportList; }
            set { Set(() => AirportList, ref _airportList, value); }
        }

        private PortAirportMappedCollectionViewModel _selectedAirportList;
        public PortAirportMappedCollectionViewModel SelectedAirportList
        {
            get { return _selectedAirportList; }
            set { Set(() => SelectedAirportList, ref _selectedAirportList, value); }
        }

        /// <summary>
        /// Holds the picked port's identifier only so the rule in CreateValidationRules can check
        /// that a port is chosen; saving uses _portId.
        /// </summary>
        private string _portIdForValidation;
        public string PortIdForValidation
        {
            get { return _portIdForValidation; }
            set { Set(() => PortIdForValidation, ref _portIdForValidation, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveAirportsCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SaveAirportsCommand
        {
            // Built on first access, so RaiseCommandChanges only has a command to notify after the
            // view has read this property.
            get { return _saveAirportsCommand ?? (_saveAirportsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveAirports, CanSaveAirports)); }
        }

        /// <summary>
        /// Set while SelectedPortChanged writes the old port back into the lookup, so the write
        /// does not run the handler again.
        /// </summary>
        private bool _skipSelectedPortChanged = false;

        #endregion

        #region Constructor
        public AddEditPortAirportMappedDialogViewModel()
            : base("Map Airport", "Map Airport", null)
        {
        }
        #endregion

        #region Methods

        protected override void Initialise()
        {
            // SelectedPortChanged is handed to the lookup as its selection callback.
            PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);

            AirportList = new PortAirportMappedCollectionViewModel(NavigationContext);
            SelectedAirportList = new PortAirportMappedCollectionViewModel(NavigationContext);

            // Each list gets the other as its AirportsToRemoveList, linking the two lists both
            // ways.
            AirportList.AirportsToRemoveList = SelectedAirportList;
            SelectedAirportList.AirportsToRemoveList = AirportList;

            // Any change to the dirty state re-checks whether Save can run.
            NavigationContext.IsDirtyChanged += (sender, e) => RaiseCommandChanges();
            CreateValidationRules();
        }

        protected override async void Refresh(object parameter)
        {
            _isInitialLoad = false;
            // The previous token is released and a new one is made for this load.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            var parameters = parameter as Dictionary<string, object>;

            if (parameters != null &&
                parameters.ContainsKey("SaveAction"))
            {
                _onSaveExecuted = parameters["SaveAction"] as Action<bool>;
            }

            if (parameters != null && parameters.ContainsKey("PortId"))
            {
                _portId = parameters["PortId"] as string;
            }

            // Edit mode means a non-blank port identifier is known when the dialog opens.
            IsInEditMode = !string.IsNullOrWhiteSpace(_portId);

            if (PortLookup != null && !string.IsNullOrWhiteSpace(_portId))
            {
                // These keys are read with the indexer, so whenever a non-blank PortId is passed
                // the dictionary must also hold "PortName" and "PortCountrycode", or a
                // KeyNotFoundException is thrown.
                var portName = parameters["PortName"] as string;
                var portCountryCode = parameters["PortCountrycode"] as string;

                // The wrapper is built from the parameters and kept as the previous port, so
                // declining a later port change returns to this one.
                _previouslySelectedPort = new PortLookupWrapper
                {
                    Entity = new PortDetail
                    {
                        PortIdentifier = _portId,
                        PortName = portName,
                        CountryCode = portCountryCode
                    }
                };
                PortLookup.SelectedItem = _previouslySelectedPort;
            }

            if (!string.IsNullOrWhiteSpace(_portId))
            {
                await GetAirportDetailsAsync(_portId, token);
            }

            // From here on, changes in the port lookup trigger fetches or clear the port.
            _isInitialLoad = true;
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => PortIdForValidation, () =>
            {
                // A null, empty or whitespace identifier fails with this message; returning an
                // empty string marks the property valid.
                if (string.IsNullOrWhiteSpace(PortIdForValidation))
                {
                    return "Please select port to save";
                }

                return string.Empty;
            });
        }

        public override void RaiseCommandChanges()
        {
            if (_saveAirportsCommand != null)
            {
                _saveAirportsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private async void SaveAirports()
        {
            // Validate runs the port rule, so nothing is sent while no port is chosen.
            if (Validate())
            {
                var airportSavedSuccessfully = false;

                // The request holds one entry per airport in SelectedAirportList, copying its
                // route, immigration and remarks fields; with an empty list it is sent with no
                // entries.
                var savePortAirportMappedRequest = new SavePortAirportMappedRequest
                {
                    PortId = _portId,
                    MappedAirportDetailsRequest = new List<MappedAirportDetailsRequest>()
                };

                if (savePortAirportMappedRequest != null)
                {
                    foreach (var selecteAirportId in SelectedAirportList)
                    {
                        var model = new MappedAirportDetailsRequest
                        {
                            AirportId = selecteAirportId.AirportId,
                            BestRoute = selecteAirportId.BestRoute,
                            ImmigrationRequirement = selecteAirportId.ImmigrationRequirement,
                            Remarks = selecteAirportId.Remarks
                        };

                        savePortAirportMappedRequest.MappedAirportDetailsRequest.Add(model);
                    }
                }

                AddIsBusy();

                try
                {
                    // If the call is cancelled, the flag stays false and the user sees the failure
                    // message.
                    airportSavedSuccessfully = await VMService.DataService.SSCrewingAPI.SavePortAirportMappedDetails(savePortAirportMappedRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (airportSavedSuccessfully)
                {
                    // The selected list's dirty state is cleared before the dialog closes after a
                    // save that worked.
                    SelectedAirportList.RemoveIsDirty();

                    CloseAfterSave();

                    VMService.DialogService.AlertOnUI(MessageType.Success, "The Airport details have been successfully mapped to the port.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to map airport details to port");
                }
                // The caller's callback gets the outcome whether the save worked or failed.
                if (_onSaveExecuted != null)
                    _onSaveExecuted(airportSavedSuccessfully);
            }
        }

        private bool CanSaveAirports()
        {
            // An untouched dialog cannot save, because the context only becomes dirty after an
            // edit.
            return SelectedAirportList != null && NavigationContext != null && NavigationContext.IsDirty;
        }

        private void OnSelectedAirportListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The dialog is marked dirty only on the first change, when neither the list nor the
            // context is dirty yet.
            if (SelectedAirportList != null && !SelectedAirportList.IsDirty && NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }

            RaiseCommandChanges();
        }

        private async Task GetAirportDetailsAsync(String portId, System.Threading.CancellationToken token)
        {
            // Detached while the lists are reset and refilled so that loading does not run
            // OnSelectedAirportListCollectionChanged and mark the dialog dirty. It is attached
            // again at the end of a load that was not cancelled, so only user changes count as edits.
            DetachSelectedAirportListChanged();

            // Both lists are cleared first, so a failed or empty fetch leaves the dialog with no
            // airports.
            if (AirportList != null && AirportList.Any())
            {
                AirportList.Reset();
            }

            if (SelectedAirportList != null && SelectedAirportList.Any())
            {
                SelectedAirportList.Reset();
            }

            List<AirportDetails> result = null;
            AddIsBusy();

            try
            {
                result = await VMService.DataService.SSCrewingAPI.FetchAirportDetails(portId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled load returns here, leaving the lists empty and the change handler
            // detached.
            if (token.IsCancellationRequested)
            {
                return;
            }

            if ((result != null && result.Any()) && AirportList != null)
            {
                // IDs already in the selected list are kept out of the available list.
                var selectedAirportIds = SelectedAirportList != null && SelectedAirportList.Any() ? SelectedAirportList.Select(x => x.AirportId).ToList() : new List<string>();
                AirportList.Reset();

                // Available items get the list's SelectionChangeAction; the selected items added
                // below get null.
                AirportList.AddRange(result.Where(d => !selectedAirportIds.Contains(d.AirportId)).Select(x => new PortAirportMappedFilterViewModel(x, NavigationContext, AirportList.SelectionChangeAction)));
            }

            if ((result != null && result.Any()) && SelectedAirportList != null)
            {
                // Only results flagged IsMappedAirportId go into the selected list.
                SelectedAirportList.AddAirport(result.Where(x => x.IsMappedAirportId).Select(x => new PortAirportMappedFilterViewModel(x, NavigationContext, null)));
            }

            if (AirportList != null && AirportList.Any() && SelectedAirportList != null)

            {
                // Any available airport whose AirportId is now in the selected list is removed.
                // For results A (mapped) and B, the available list first gets A and B and the
                // selected list gets A; this join removes A, leaving B available and A selected.
                AirportList.RemoveRange(AirportList
                    .Join(SelectedAirportList,
                    document => document.AirportId,
                    selectedDoc => selectedDoc.AirportId,
                    (document, selectedDoc) => document));
            }

            AttachSelectedAirportListChanged();
        }


        private async void SelectedPortChanged(PortLookupWrapper selectedPort)
        {
            if (_skipSelectedPortChanged)
                return;

            // Confirmation is asked only when there are unsaved edits and a port, not an empty
            // choice, was picked; clearing the lookup goes ahead without asking.
            var canChangePort = true;
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                if (selectedPort != null)
                {
                    canChangePort = await NavigationHelper.GetConfirmationFromUserAsync("Are you sure you want to navigate other port ? You will lose any unsaved data");
                }
            }

            // If the user declines, the previous port is written back into the lookup under the
            // skip flag and _portId is set back to it.
            if (NavigationContext != null && NavigationContext.IsDirty && !canChangePort)
            {
                if (selectedPort != null)
                {
                    if (PortLookup != null && PortLookup.SelectedItem != null)
                    {
                        if (_previouslySelectedPort != null)
                        {
                            _skipSelectedPortChanged = true;
                            PortLookup.SelectedItem = _previouslySelectedPort;
                            _skipSelectedPortChanged = false;
                            _portId = PortLookup.SelectedItem.Entity.PortIdentifier;
                        }
                    }

                }
            }
            

            // Airports are fetched only after Refresh has finished and when the change was
            // accepted.
            if (_isInitialLoad && selectedPort != null && selectedPort.Entity != null && canChangePort)
            {
                _previouslySelectedPort = selectedPort;
                _portId = selectedPort.Entity.PortIdentifier;
                // A new token cancels the fetch of a port chosen just before.
                await GetAirportDetailsAsync(_portId, CreateCurrentCancelationToken());
            }
            else if (_isInitialLoad && selectedPort == null && canChangePort)
            {
                // Clearing the port empties the validation property, so Validate blocks Save until
                // a port is picked again.
                _portId = null;
                PortIdForValidation = null;
            }

            // This runs even before Refresh finishes, so a port placed in the lookup during
            // Refresh also sets the validation property.
            if (selectedPort != null && canChangePort) { PortIdForValidation = selectedPort.Entity.PortIdentifier; }
        }

        private void AttachSelectedAirportListChanged()
        {
            if (SelectedAirportList != null)
            {
                // Subscribed only after a finished load, so only user changes to the selected list
                // count as edits.
                SelectedAirportList.CollectionChanged += OnSelectedAirportListCollectionChanged;
            }
        }

        private void DetachSelectedAirportListChanged()
        {
            if (SelectedAirportList != null)
            {
                SelectedAirportList.CollectionChanged -= OnSelectedAirportListCollectionChanged;
            }
        }

        public override void Cleanup()
        {
            if (PortLookup != null)
            {
                PortLookup.Cleanup();
                PortLookup = null;
            }

            if (AirportList != null)
            {
                AirportList.Cleanup();
                AirportList = null;
            }

            if (SelectedAirportList != null)
            {
                // The change handler is removed before the list is cleaned up and dropped.
                SelectedAirportList.CollectionChanged -= OnSelectedAirportListCollectionChanged;
                SelectedAirportList.Cleanup();
                SelectedAirportList = null;
            }
            // The save callback, the command and the stored port are set to null, so they no
            // longer hold the caller's objects or this dialog's data.
            _onSaveExecuted = null;


            _saveAirportsCommand = null;
            _previouslySelectedPort = null;
            base.Cleanup();
        }
        #endregion
    }
}
