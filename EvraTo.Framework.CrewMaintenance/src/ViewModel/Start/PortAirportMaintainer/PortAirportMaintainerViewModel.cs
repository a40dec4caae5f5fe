/*
 * View model for a screen that looks up port-to-airport mappings by a chosen port and/or airport,
 * and opens a dialog to add a mapping or edit the selected one. The two lookup callbacks write
 * their codes into one shared request object. Search checks that at least one code is set and then
 * calls GetPortAirportDetails, which sends that request to the crewing API and replaces the list
 * contents with the result. Selection changes in the list re-check whether the edit command can
 * run. The request, the lookups and the list are created in Initialise, not in the constructor,
 * and Cleanup releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortAirportMaintainer
{
    public class PortAirportMaintainerViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Holds the current filter. The lookup callbacks change it in place, and every search
        /// sends this same object, so a search always uses the latest selection.
        /// </summary>
        private PortAirportRequest _portAirportRequest;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Crew.PortAirportDetails> _portAirportList;
        private AirportLookupControlViewModel _airportLookup;
        private PortLookupControlViewModel _portLookup;
        private MenuItem _portAirportMaintainerActionItems;
        private MenuItem _portAirportMaintainerContextMenu;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _portToAirportMappingCommand;
        private RelayCommand _editMappedAirport;
        private RelayCommand _refreshCommand;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Crew.PortAirportDetails> PortAirportList
        {
            get { return _portAirportList; }
            set { Set(() => PortAirportList, ref _portAirportList, value); }
        }
        public AirportLookupControlViewModel AirportLookup
        {
            get { return _airportLookup; }
            set { Set(() => AirportLookup, ref _airportLookup, value); }
        }
        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set { Set(() => PortLookup, ref _portLookup, value); }
        }
        /// <summary>
        /// Built lazily on first read, so the permission checks in CreateActionItems run only then,
        /// and the result is cached until Cleanup.
        /// </summary>
        public MenuItem PortAirportMaintainerActionItems => _portAirportMaintainerActionItems ?? (_portAirportMaintainerActionItems = CreateActionItems());
        public MenuItem PortAirportMaintainerContextMenu
        {
            get { return _portAirportMaintainerContextMenu; }
            set { Set(() => PortAirportMaintainerContextMenu, ref _portAirportMaintainerContextMenu, value); }
        }
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
        public RelayCommand PortToAirportMappingCommand => _portToAirportMappingCommand ?? (_portToAirportMappingCommand = new RelayCommand(AddPortToAirportMapping));
        /// <summary>
        /// Only command with a can-execute predicate; RaiseCommandChange re-queries it whenever the
        /// list selection changes.
        /// </summary>
        public RelayCommand EditMappedAirportCommand => _editMappedAirport ?? (_editMappedAirport = new RelayCommand(EditPortToAirportMapping, CanEditPortToAirportMapping));
        /// <summary>
        /// Calls GetPortAirportDetails directly, skipping Search's warning; with no filter set it
        /// returns without doing anything.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(GetPortAirportDetails));
        #endregion
        #region Constructors
        public PortAirportMaintainerViewModel() : base("Port Airport Maintainer", "Port Airport Maintainer", new ResourceIcon("CreateAdvanceGeometry"))
        {
        }

        #endregion

        #region base methods
        protected override void Initialise()
        {
            AirportLookup = new AirportLookupControlViewModel(NavigationContext, null, AirportChanged) { ShowPreferredCountriesOnTop = true };
            PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
            _portAirportRequest =new PortAirportRequest();
            PortAirportList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Crew.PortAirportDetails>();
            // Wires list selection to the edit command, so the command's enabled state follows the
            // selected row.
            PortAirportList.OnSelectedItemChanged = OnPortAirportListSelectedItemChanged;
            CreatePortAirportMaintainerActions();
        }
        #endregion

        #region Actions / common function
        private void CreatePortAirportMaintainerActions()
        {
            MenuItem menu = new MenuItem();

            // The edit entry is added only when the permission is granted; otherwise an empty menu
            // is still assigned.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "FAC04229-C2B0-4BA7-B1ED-27777853917C").Permission)
            {
                menu.Items.Add(new MenuItem()
                {
                    Label = "Mapped Airport",
                    Command = EditMappedAirportCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize=15,
                });
            }

            PortAirportMaintainerContextMenu = menu;
        }
        private void OnPortAirportListSelectedItemChanged(EvraTo.Framework.Common.Model.Crew.PortAirportDetails obj)
        {
            RaiseCommandChange();
        }
        private void RaiseCommandChange()
        {
            // The command is created lazily, so it may not exist yet; then there is nothing to
            // notify.
            if (_editMappedAirport != null) { _editMappedAirport.RaiseCanExecuteChanged(); }
        }

        private void AirportChanged(AirportLookupWrapper selectedItem)
        {
            // A null selection or a blank code is stored as null, so the filter checks treat that
            // filter as unset.
            _portAirportRequest.AirportId = (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AirportCode)) ? selectedItem.AirportCode : null;
        }

        private void SelectedPortChanged(PortLookupWrapper selectedPort)
        {
            // Uses the wrapped entity's PortIdentifier, and null when either the wrapper or its
            // entity is missing.
            _portAirportRequest.PortId = (selectedPort != null && selectedPort.Entity != null) ? selectedPort.Entity.PortIdentifier : null;
        }
        #endregion
        #region Port Airport Details

        private async void GetPortAirportDetails()
        {
            // Runs only if at least one of the two ids is non-blank, e.g. a port chosen with no
            // airport is enough.
            if (_portAirportRequest != null && (!string.IsNullOrWhiteSpace(_portAirportRequest.AirportId) || !string.IsNullOrWhiteSpace(_portAirportRequest.PortId)))
            {
                List<EvraTo.Framework.Common.Model.Crew.PortAirportDetails> data = null;
                // The previous token is released before a new one is made for this call; a call
                // whose token is cancelled ends in the empty catch with data still null.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Paired with RemoveIsBusy in the finally block, so the busy count drops even when
                // the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.SSCrewingAPI.GetPortAirportDetails(_portAirportRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally { RemoveIsBusy(); }
                // The list is reset even when data is null, e.g. after cancellation, so it ends
                // empty rather than showing old rows.
                if (PortAirportList == null)
                {
                    PortAirportList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Crew.PortAirportDetails>();
                }
                else PortAirportList.Reset();
                if (data != null && data.Any())
                {
                    PortAirportList.AddRange(data);
                }
            }

        }
        #endregion
        #region Action
        private void Search()
        {
            // Warns only when both ids are blank. If the request object is null, the else branch
            // runs and GetPortAirportDetails skips it.
            if (_portAirportRequest != null && string.IsNullOrWhiteSpace(_portAirportRequest.AirportId) && string.IsNullOrWhiteSpace(_portAirportRequest.PortId))
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select at least one filter");
            else GetPortAirportDetails();
        }
        private void Clear()
        {
            // The lookups are cleared and the list is reset here; the request ids change only
            // through the lookup callbacks.
            PortLookup.SelectedItem = null;
            AirportLookup.SelectedItem = null;
            if (PortAirportList != null && PortAirportList.Any()) { PortAirportList.Reset(); }
        }

        private void AddPortToAirportMapping()
        {
            // Passes null port id, name and country, so the dialog opens with no port preset;
            // OnAirportMappedtoPort handles the result.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditPortAirportMappedDialogView(NavigationContext, null, null, null, OnAirportMappedtoPort);
        }
        private bool CanEditPortToAirportMapping()
        {
            // Enabled only when the list has rows and one of them is selected.
            return PortAirportList != null && PortAirportList.Any() && PortAirportList.SelectedItem != null;
        }
        private void EditPortToAirportMapping()
        {
            // Each value is null when nothing is selected. Then the dialog opens exactly as it
            // does for adding.
            var portId = PortAirportList != null && PortAirportList.Any() && PortAirportList.SelectedItem != null ? PortAirportList.SelectedItem.PortId : null;
            var portName = PortAirportList != null && PortAirportList.Any() && PortAirportList.SelectedItem != null ? PortAirportList.SelectedItem.PortName : null;
            var portCountryCode = PortAirportList != null && PortAirportList.Any() && PortAirportList.SelectedItem != null ? PortAirportList.SelectedItem.PortCountrycode : null;
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditPortAirportMappedDialogView(NavigationContext,
                portId, portName, portCountryCode, OnAirportMappedtoPort);
        }
        private void OnAirportMappedtoPort(bool isAirportMapped)
        {
            // Re-runs the search only when the dialog reports a saved mapping and a filter is
            // still set. Checking the filter here keeps Search from showing its "select a filter"
            // warning.
            if (isAirportMapped &&( !string.IsNullOrWhiteSpace(_portAirportRequest.AirportId) || !string.IsNullOrWhiteSpace(_portAirportRequest.PortId)))
            {
                Search();
            }
        }
        #endregion
        #region Action Items
        private MenuItem CreateActionItems()
        {
            MenuItem actionItems = new MenuItem();
            // Both buttons check the same security key, so for a given result they appear together
            // or not at all.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "FAC04229-C2B0-4BA7-B1ED-27777853917C").Permission)
            {

                // Opens the same dialog as the add command, with no port preset.
                MenuItem mapLocationButton = new MenuItem("Map Port To Airport", "Map Port To Airport", "MapGeometry", PortToAirportMappingCommand) { DisplaySize = DisplaySize.AllowReduction };
                actionItems.Items.Add(mapLocationButton);
            }
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "FAC04229-C2B0-4BA7-B1ED-27777853917C").Permission)
            {

                MenuItem mapLocationButton = new MenuItem("Mapped Airport", "Mapped Airport", "EditGeometry", EditMappedAirportCommand) { DisplaySize = DisplaySize.AllowReduction };
                actionItems.Items.Add(mapLocationButton);
            }

            return actionItems;
        }


        #endregion
        #region Cleanup

        public override void Cleanup()
        {
            if (PortAirportList != null)
            {
                PortAirportList.Cleanup();
                PortAirportList = null;
            }
            if (PortLookup != null) { PortLookup.Cleanup(); PortLookup = null; }
            if (AirportLookup != null) { AirportLookup.Cleanup(); AirportLookup = null; }            
            // Uses the backing field rather than the property, whose lazy getter would build the
            // menu just to dispose it.
            if (_portAirportMaintainerActionItems != null) { _portAirportMaintainerActionItems.Cleanup(); _portAirportMaintainerActionItems = null; }
            if (PortAirportMaintainerContextMenu != null) { PortAirportMaintainerContextMenu.Cleanup(); PortAirportMaintainerContextMenu = null; }
            _portToAirportMappingCommand = null;
            _editMappedAirport = null;
            // Cleared after the lookups, whose callbacks write into it.
            _portAirportRequest = null;
            base.Cleanup();
        }
        #endregion
    }
}
