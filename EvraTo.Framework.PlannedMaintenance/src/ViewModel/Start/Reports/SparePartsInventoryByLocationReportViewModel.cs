/*
 * Collects a vessel, a storage location, a zero-stock flag and an export format, then fetches a
 * stored report definition and exports it. Refresh receives the vessel through a navigation
 * dictionary and rebuilds the location lookup, whose selection callback fills the location id and
 * name. Initialise builds the PDF and Excel format list and the rule that a format must be chosen.
 * The print command validates, then PrintAsync picks the report by format, fills its parameters
 * from the current state and passes it to the export service with a progress indicator.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class SparePartsInventoryByLocationReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Has no public property. It is set only by OnSelectedLocationChanged, cleared by Refresh,
        /// and sent as the value of the "Location" report parameter.
        /// </summary>
        private string _locationName;
        private ProgressIndicator _progress;
        private string _locationId;
        private string _vesselName;
        private ReportExportTypesViewModel _reportFormatName;
        private LocationLookupControlViewModel _locationLookup;
        private bool _isShowZeroStockInventory;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<ReportExportTypesViewModel> _reportExportTypesList;
        private RelayCommand _printCommand;

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string LocationId
        {
            get { return _locationId; }
            set { Set(() => LocationId, ref _locationId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public ReportExportTypesViewModel ReportFormatName
        {
            get { return _reportFormatName; }
            set { Set(() => ReportFormatName, ref _reportFormatName, value); }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }

        public bool IsShowZeroStockInventory
        {
            get { return _isShowZeroStockInventory; }
            set { Set(() => IsShowZeroStockInventory, ref _isShowZeroStockInventory, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public SpecialisedObservableCollection<ReportExportTypesViewModel> ReportExportTypesList
        {
            get { return _reportExportTypesList; }
            set { Set(() => ReportExportTypesList, ref _reportExportTypesList, value); }
        }

        /// <summary>
        /// The sample values are set only in the designer. At runtime nothing is filled until
        /// Initialise and Refresh run.
        /// </summary>
        public SparePartsInventoryByLocationReportViewModel() : base("Inventory By Location", "Inventory By Location")
        {
            if (IsInDesignMode)
            {
                VesselName = "PHOENIX LIGHT";
                IsShowZeroStockInventory = true;
                LocationLookup = new LocationLookupControlViewModel(NavigationContext.DesignContext(), null, null)
                {
                    SelectedItem = new Framework.Common.ViewModel.BaseScrollItem<Lookup>(new Lookup { Description = "Box. No. 25" })
                };
            }
        }

        /// <summary>
        /// Created on first access and cached. Cleanup nulls the field, so a later access builds a
        /// new command.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        /// <summary>
        /// A Dictionary without "SelectedVesselKey" makes the indexer throw, and a value of another
        /// type fails the cast. A non-dictionary parameter keeps the previous vessel, and the
        /// lookup is still rebuilt for it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var argument = parameter as Dictionary<string, object>;
                if (argument != null)
                {
                    SelectedVessel = (UserMenuItem)argument["SelectedVesselKey"];
                }

                if (SelectedVessel != null)
                {
                    // Clears the previous location so that a location id from another vessel is
                    // not sent with the new vessel's report.
                    LocationId = null;
                    _locationName = null;
                    LocationLookup = new LocationLookupControlViewModel(NavigationContext, SelectedVessel.Identifier, OnSelectedLocationChanged);
                    VesselName = SelectedVessel.DisplayText;
                }
            }
        }

        protected override void Initialise()
        {
            CreateValidationRules();
            ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(NavigationContext);
            var reportTypes = new List<ReportExportTypes>() { ReportExportTypes.PDF, ReportExportTypes.Excel };
            ReportExportTypesList.AddRange(reportTypes.Select(x => new ReportExportTypesViewModel() { ReportFormat = x }));
            ReportExportTypesList.OnSelectedItemChanged += OnReportExportTypesSelectionChanged;
            // Starts with no format selected, so Validate fails until the user picks one.
            ReportExportTypesList.SelectedItem = null;
        }

        /// <summary>
        /// Ignores its argument and reads the collection's selection. A null selection leaves
        /// ReportFormatName at its last value, so the validation rule can still pass after
        /// deselecting.
        /// </summary>
        private void OnReportExportTypesSelectionChanged(ReportExportTypesViewModel model)
        {
            if (ReportExportTypesList.SelectedItem != null)
            {
                ReportFormatName = ReportExportTypesList.SelectedItem;
            }
        }

        private void Print()
        {
            if (Validate())
            {
                // Runs without awaiting. PrintAsync catches its own exceptions and reports them
                // through the dialog service.
                _ = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so each print run works
            // with its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The format is read from the list's SelectedItem, not from ReportFormatName.
                if (ReportExportTypesList != null && ReportExportTypesList.Any() && ReportExportTypesList.SelectedItem != null)
                {
                    // Excel selects the Excel report key. Any other format, here only PDF, selects
                    // the PDF key.
                    var result = ReportExportTypesList.SelectedItem.ReportFormat == ReportExportTypes.Excel ?
                        await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.Inventory_By_Location_Excel), token) :
                        await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.Inventory_By_Location_PDF), token);

                    if (result != null)
                    {
                        result.ReportFormat = ReportExportTypesList.SelectedItem.ReportFormat;
                        // Names are matched by case-sensitive substring. All four checks run for
                        // every parameter, so a name matching several checks ends with the last
                        // value assigned. The location id is null after Refresh until a location
                        // is picked, and it is an empty string after the selection is cleared.
                        foreach (var recterm in result.ReportParameters)
                        {
                            if (recterm.ParameterName.Contains("@sVES_ID"))
                            {
                                // A null SelectedVessel throws here. The general catch then shows
                                // the exception message as a warning.
                                recterm.ValueToSet = new List<object> { SelectedVessel.Identifier };
                            }

                            if (recterm.ParameterName.Contains("@locid"))
                            {
                                recterm.ValueToSet = new List<object> { _locationId };
                            }

                            if (recterm.ParameterName.Contains("@zeroinv"))
                            {
                                // The flag is passed as the integer 1 or 0, not as a bool.
                                recterm.ValueToSet = new List<object> { IsShowZeroStockInventory ? 1 : 0 };
                            }

                            if (recterm.ParameterName.Contains("Location"))
                            {
                                recterm.ValueToSet = new List<object> { _locationName };
                            }
                        }

                        // Reuses an existing indicator rather than creating a second one.
                        CreateProgess();
                        await new VesselReportServices().ExportVesselReport(result, Progress, token);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                    }
                }

            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                // Cancellation is swallowed silently by the catch above. Any other exception
                // surfaces only as a warning alert.
                VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
            }
            finally
            {
                // Runs on success, failure and cancellation, so busy state and progress are always
                // released.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // The null check means the completion handler is subscribed only once per indicator.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// The indicator removes itself when it completes. The later call from PrintAsync's finally
        /// block then finds Progress null and does nothing.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void OnSelectedLocationChanged(Framework.Common.ViewModel.BaseScrollItem<Lookup> selectedLocation)
        {
            // A null selection or null entity yields empty strings, not the null values that
            // Refresh sets.
            LocationId = selectedLocation != null && selectedLocation.Entity != null ? selectedLocation.Entity.Identifier : string.Empty;
            _locationName = selectedLocation != null && selectedLocation.Entity != null ? selectedLocation.Entity.Description : string.Empty; 
        }

        private void CreateValidationRules()
        {
            // Returns the message while no format is set, and null once a format is set.
            AddPropertyValidation(() => ReportFormatName, () => ReportFormatName == null ? "Select report format" : null);
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference so the handler does not stay attached
                // to the old indicator.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public override void Cleanup()
        {
            if (LocationLookup != null)
            {
                // Reset runs before Cleanup so the lookup clears its selection before it is torn
                // down.
                LocationLookup.Reset();
                LocationLookup.Cleanup();
                LocationLookup = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (_reportExportTypesList != null)
            {
                // Uses the backing field, so no property-change notification is raised for the
                // list.
                _reportExportTypesList.Cleanup();
                _reportExportTypesList = null;
            }

            if (ReportFormatName != null)
            {
                ReportFormatName.Cleanup();
                ReportFormatName = null;
            }

            _printCommand = null;

            CleanupProgess();
            // Base cleanup runs last, after this class has released everything it owns.
            base.Cleanup();
        }
    }
}
