/*
 * Runs a screen that asks for the spare parts inventory-by-component report for one vessel.
 * Refresh reads the vessel and an optional preselected component from the navigation parameter and
 * builds a component lookup for that vessel. Initialise offers PDF and Excel and adds a rule that
 * a format must be chosen. Print validates, then PrintAsync picks the report definition for the
 * chosen format, fills in its parameters, sends it to the vessel report service and keeps the
 * request id it returns. Completion comes back either as a notification-service queue response
 * matched by that id, or, in vessel view, through the progress indicator's completion event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class SparePartsInventoryByComponentReportViewModel : BaseNavigationViewModel
    {
        private string _componentName;
        /// <summary>
        /// Holds the id returned by ExportVesselReport. ReportCreated uses it to pick out responses
        /// meant for this screen, and the finally block of PrintAsync uses it to decide whether to
        /// show the queued message.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Created only just before an export by CreateProgess, and set back to null by
        /// CleanupProgess once the indicator reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        private ReportExportTypesViewModel _reportFormatName;
        private string _componentId;
        private string _vesselName;
        private ComponentLookupControlViewModel _componentNameLookup;
        private bool _isShowZeroStockInventory;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<ReportExportTypesViewModel> _reportExportTypesList;
        private RelayCommand _printCommand;

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public ReportExportTypesViewModel ReportFormatName
        {
            get { return _reportFormatName; }
            set { Set(() => ReportFormatName, ref _reportFormatName, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set { Set(() => ComponentNameLookup, ref _componentNameLookup, value); }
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
        /// In design mode, fills the view with sample values. In every mode, it subscribes
        /// ReportCreated to the notification service, and Cleanup removes that handler again.
        /// </summary>
        public SparePartsInventoryByComponentReportViewModel() : base("Inventory By Component", "Inventory By Component", null)
        {
            if (IsInDesignMode)
            {
                VesselName = "Phoenix Light";
                ComponentNameLookup = new ComponentLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", null, null);

                ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>(new ComponentDetail() { ComponentName = "Main Engine" });

                IsShowZeroStockInventory = true;
            }

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first use and then reused until Cleanup sets it back to null.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        /// <summary>
        /// A parameter that is not a PMSNavigationParameter leaves SelectedVessel as it was. The
        /// lookup is rebuilt only when a vessel is known, because it is scoped to that vessel's
        /// identifier.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parentParameter = parameter as PMSNavigationParameter;

                if (parentParameter != null)
                {
                    SelectedVessel = parentParameter.SelectedVessel;
                    // Writes the backing fields directly, so no change notification is raised. The
                    // ComponentId getter still reads this field, so PrintAsync sends the id.
                    _componentId = parentParameter.ComponentId; 
                    _componentName = parentParameter.ComponentName;
                }
                
                if (SelectedVessel != null)
                {
                    // Passes OnCompanyNameChanged as the lookup's callback, which keeps
                    // ComponentId in step with the component chosen in the lookup.
                    ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, SelectedVessel.Identifier, new ComponentDetail(), OnCompanyNameChanged)
                    {
                        EnableSearchByTypeDropdown= false
                    };
                    
                    // Preselects the component when the screen was opened from a specific
                    // component. An empty or whitespace id leaves the lookup empty.
                    if (!string.IsNullOrWhiteSpace(_componentId))
                    {
                        ComponentNameLookup.SelectedItem = new BaseScrollItem<ComponentDetail>
                        {
                            Entity = new ComponentDetail()
                            {
                                ComponentId = _componentId,
                                ComponentName = _componentName
                            }
                        };
                    }
                    VesselName = SelectedVessel.DisplayText;
                }
            }
        }

        /// <summary>
        /// The validation rule is registered first. The format list then gets exactly two entries,
        /// PDF and Excel, in that order.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();

            ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(NavigationContext);
            ReportExportTypesList.AddRange(new List<ReportExportTypes>() { ReportExportTypes.PDF, ReportExportTypes.Excel }.Select(x => new ReportExportTypesViewModel { ReportFormat = x }));
            ReportExportTypesList.OnSelectedItemChanged += OnReportExportTypesSelectionChanged;
            // Starts with nothing selected, so ReportFormatName stays null and Validate fails
            // until the user picks a format.
            ReportExportTypesList.SelectedItem = null;
        }
        
        /// <summary>
        /// Clearing the selection does not reset ReportFormatName, so it keeps the last format
        /// chosen.
        /// </summary>
        private void OnReportExportTypesSelectionChanged(ReportExportTypesViewModel model)
        {
            if (ReportExportTypesList.SelectedItem != null)
            {
                ReportFormatName = ReportExportTypesList.SelectedItem;
            }
        }

        /// <summary>
        /// Validate, called in Print, evaluates this rule. It returns the message while no format
        /// is set and null once one is set.
        /// </summary>
        private void CreateValidationRules()
        {
            //Adding validation rules
            AddPropertyValidation(() => ReportFormatName,
               delegate ()
               {
                   if (ReportFormatName == null)
                       return "Select report format";
                   else
                       return null;
               });
        }

        private void OnCompanyNameChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            if (selectedComponent != null && selectedComponent.Entity != null)
            {
                ComponentId = selectedComponent.Entity.ComponentId;
            }
            else
            {
                ComponentId = null;
            }
        }

        /// <summary>
        /// PrintAsync is started but not awaited, so Print returns at once while the export runs.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                var task = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();

            // Releases the previous token before creating a new one, so each print runs with its
            // own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // If no format is selected, nothing is requested, but the busy count is still
                // added here and removed again in finally.
                if (ReportExportTypesList != null && ReportExportTypesList.Any() && ReportExportTypesList.SelectedItem != null)
                {
                    // Excel selects the SparePartsInventoryExportExcel definition; PDF, the only
                    // other offered format, falls to SparePartsInventoryExport.
                    var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportExportTypesList.SelectedItem.ReportFormat == ReportExportTypes.Excel
                        ? ReportMaster.SparePartsInventoryExportExcel.GetKeyValue() : ReportMaster.SparePartsInventoryExport.GetKeyValue(), token);

                    if (reportRequest != null)
                    {
                        reportRequest.ReportFormat = ReportExportTypesList.SelectedItem.ReportFormat;

                        // Parameters are matched by substring, and each check runs on its own.
                        // Every matching value is wrapped in a one-element list. For example,
                        // "@sPTR_ParentID" does not contain "@sPTR_ID", so it receives only the
                        // empty string.
                        foreach (var item in reportRequest.ReportParameters)
                        {
                            if (item.ParameterName.Contains("@sVES_ID"))
                            {
                                item.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                            }
                            if (item.ParameterName.Contains("@sPTR_ID"))
                            {
                                item.ValueToSet = new List<object>() { ComponentId };
                            }
                            if (item.ParameterName.Contains("@sPTR_ParentID"))
                            {
                                item.ValueToSet = new List<object>() { "" };
                            }
                            if (item.ParameterName.Contains("@bShowStockZeroInventory"))
                            {
                                item.ValueToSet = new List<object>() { IsShowZeroStockInventory };
                            }
                        }

                        // The indicator must exist before the export call, because it is passed in
                        // and its completion event drives the vessel-view message.
                        CreateProgess();

                        var vesselReportService = new VesselReportServices();
                        _reportRequestId = await vesselReportService.ExportVesselReport(reportRequest, Progress, token);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                    }

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Pairs with the AddIsBusy at the start, including when the operation is
                // cancelled.
                RemoveIsBusy();

                // Shown only outside vessel view and only when an id came back. In vessel view,
                // ProgressIndicatorOnProgressComplete reports completion instead.
                if (!IsVesselView && !string.IsNullOrWhiteSpace(_reportRequestId))
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
            }
        }

        /// <summary>
        /// The notification service raises this event for any queued response, so only responses
        /// whose id equals the stored request id are handled. After either outcome, the screen
        /// closes through CloseAfterSave.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                RemoveIsBusy();

                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Inventory By Component report downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Inventory By Component report download has failed.");
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Creates the indicator and attaches the handler only when none exists, so one indicator
        /// and one subscription are active at a time.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// The message appears only in vessel view. Cleanup always follows, so the next print
        /// creates a fresh indicator.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            if (IsVesselView)
            {
                if (sender != null && sender is ProgressIndicator)
                {
                    var progress = sender as ProgressIndicator;
                    if (progress != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Inventory By Component report downloaded successdully.");
                    }
                }
            }
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Detaching before clearing the reference stops the discarded indicator from
                // calling back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unsubscribes from the notification service first, so ReportCreated cannot run on a view
        /// model that is being torn down. It then releases the owned lookups, lists and progress
        /// before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            //Unregister from notifications
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (SelectedVessel != null) { SelectedVessel = null; }
            if (ComponentNameLookup != null)
            {
                ComponentNameLookup.CleanupItems();
                ComponentNameLookup.Clear();
                ComponentNameLookup.Cleanup();
                ComponentNameLookup = null;
            }
            // Uses the backing field, so no change notification is raised while tearing down.
            if (_reportExportTypesList != null)
            {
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

            base.Cleanup();
        }
    }
}
