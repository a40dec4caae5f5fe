/*
 * Drives a side panel that offers two ways to pick vessels, the vessel tree in VesselFilter and a
 * vessel lookup. A pick from either is forwarded to the owner through UserMenuItemValueChanged.
 * The two are kept exclusive: a lookup pick deselects the tree item, and a qualifying tree pick
 * clears the lookup. The tree is initialised when IsVesselsOpen changes while the tree is still
 * uninitialised, and its Initialised event then adds management nodes according to security
 * permissions. The Reports menu offers a Dry Dock export whose parameters are filled from the tree
 * selection or the given vessel id, and the export is tracked with a progress indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselListing
{
    public class VesselListingSideViewModel : SideListViewModel<BaseScrollItem<VesselFilterItem>>
    {
        #region Fields & Properties
        /// <summary>
        /// Vessel id given by the owner. It is used for the report's vessel parameter when
        /// IsVesselView is set.
        /// </summary>
        private string _vesselId;
        // Private backing fields to hold the property value
        private ProgressIndicator _progress;
        private MenuItem _reports;
        private VesselFilters _vesselFilter;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVesselsOpen;
        private bool _isVesselView;

        /// <summary>
        /// Receives each forwarded tree or lookup selection. It is null after Cleanup.
        /// </summary>
        public Action<FilterItemTree<UserMenuItem>> UserMenuItemValueChanged;

        /// <summary>
        /// To display progress state for print
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public MenuItem Reports
        {
            // Built on first read, which also creates DryDockReportCommand.
            get { return _reports ?? (_reports = GetReportsActions()); }
        }

        /// <summary>
        ///     Gets or sets the Vessel filters.
        /// </summary>
        public VesselFilters VesselFilter
        {
            get { return _vesselFilter; }
            set
            {
                Set(() => VesselFilter, ref _vesselFilter, value);
            }
        }

        /// <summary>
        ///     Gets or sets the Vessel lookup.
        /// </summary>
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        /// <summary>
        ///     Gets or sets the Vessel lookup is open.
        /// </summary>
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    // Only an actual change of the value reaches the handler.
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public bool IsSideListControl
        {
            get { return _isSideListControl; }
            set
            {
                Set(() => IsSideListControl, ref _isSideListControl, value);
            }
        }

        private bool _isSideListControl = true;

        #endregion Fields & Properties

        #region Dry Dock Report Command
        private RelayCommand _dryDockReportCommand;
        public RelayCommand DryDockReportCommand
        {
            get { return _dryDockReportCommand ?? (_dryDockReportCommand = new RelayCommand(DryDockPrint, CanDryDockPrint)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor
        /// </summary>
        ///
        public VesselListingSideViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Vessel tree")
        {
            // The parameterless constructor fills the lookup and tree with sample content only in
            // the designer. At run time both stay null.
            if (IsInDesignMode)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true) { SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail()) } };
                VesselFilter = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.AllVessels);
            }

        }


        /// <summary>
        /// Side list of the vessel tree and vessel lookup; a selection in either is handed to
        /// <paramref name="userMenuItemValueChanged"/>.
        /// </summary>
        public VesselListingSideViewModel(INavigationContext context, bool isVesselView, string vesselId, Action<FilterItemTree<UserMenuItem>> userMenuItemValueChanged, bool isVesselsCurrentlyInManagement) : base(context, "Vessel tree")
        {
            _vesselId = vesselId;
            _isVesselView = isVesselView;
            UserMenuItemValueChanged = userMenuItemValueChanged;
            // The lookup reports its selections to VesselLookup_SelectedItemChanged.
            VesselLookup = new CommonVesselLookupControlViewModel(context, VesselLookup_SelectedItemChanged, isVesselsCurrentlyInManagement);
            VesselFilter = new VesselFilters(context, true, UserMenuItemType.AllVessels);
            // Both handlers are removed again in Cleanup. The tree is not initialised here; that
            // happens through IsVesselsOpen.
            VesselFilter.Initialised += VesselTreeInitialised;
            VesselFilter.ValueChanged += VesselFilter_ValueChanged;
        }

        #endregion Constructor

        #region Helper Methods

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Each management node is added only when its security key grants permission. The
            // nodes have no identifier and are marked as having children.
            if (VMService.ModuleService.GetSecurityKey("Vessel", "06FD701B-BC14-440B-9119-D749B0ED965C").Permission) //"Entering Management" 
            {
                VesselFilter.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Entering Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.EnteringManagementVessel }, false));
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "BB8BBDDE-E174-4795-8989-9A7C6F0ABF6C").Permission) //"Responsible Entering Management" 
            {
                VesselFilter.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Responsible Entering Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.ResEnteringManagementVessel }, false));
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "7E8DC9CA-8E59-4E3A-A377-BD34E9160203").Permission) // "Leaving Management" 
            {
                VesselFilter.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Leaving Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeavingManagementVessel }, false));
            }
            if (VMService.ModuleService.GetSecurityKey("Vessel", "EFE36B40-67BC-4B44-A76C-A7D19B398F96").Permission) // "Left Management" 
            {
                VesselFilter.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Left Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeftManagementVessel }, false));
            }
            if (VMService.ModuleService.GetSecurityKey("Vessel", "29417C9F-2031-4C67-AE76-ACA7F5D856A0").Permission) // "Responsible Left Management" 
            {
                VesselFilter.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Responsible Left Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.ResLeftManagementVessel }, false));
            }

        }

        private bool CanDryDockPrint()
        {
            // In vessel view the command is always enabled. Otherwise it needs a tree selection
            // that has an entity.
            return (VesselFilter != null && VesselFilter.SelectedItem != null && VesselFilter.SelectedItem.Entity != null) || IsVesselView;
        }

        private void DryDockPrint()
        {
            if (CanDryDockPrint())
            {
                // The export view offers PDF, Excel and landscape PDF, and calls
                // ExportToPdfAndExcelFormat with the format the user chooses.
                VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Dry Dock", new List<ReportExportTypes> { ReportExportTypes.Pdf, ReportExportTypes.Excel, ReportExportTypes.PdfLandscape }, ExportToPdfAndExcelFormat);
            }
        }

        private async Task DryDockPrintAsync(ReportExportTypes isPdfFormate)
        {
            AddIsBusy();
            // The current token is released and a new one is created, so this run uses its own
            // token for both the report lookup and the export.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var currentUser = VMService.SecurityService.UserLoginLogDetail;

            try
            {
                // Excel selects the Excel variant of the dry dock report. PDF and landscape PDF
                // both use the standard report.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(isPdfFormate == ReportExportTypes.Excel
                                ? ReportMaster.MarineDryDockExcelReport.GetKeyValue()
                                : ReportMaster.MarineDryDockReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = isPdfFormate;
                    // Parameters are matched by substring, so any name containing one of these
                    // markers gets that value. The checks are independent, and the user id is set
                    // only when a login detail exists.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }

                        if (reportParameter.ParameterName.Contains("@FLT_Type"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetMenuType() };
                        }

                        if (reportParameter.ParameterName.Contains("@sUserId") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }

                        if (reportParameter.ParameterName.Contains("@sVesselId"))
                        {
                            // Outside vessel view, the vessel id is filled only for a
                            // single-vessel selection, while GetFleetId fills the fleet id only
                            // for other selections. So one of the two is an empty string.
                            reportParameter.ValueToSet = new List<object> { IsVesselView ? _vesselId : GetVesselIdForReports() };
                        }
                    }

                    // Progress is created just before the export and cleared both when it
                    // completes and in finally. CleanupProgess tolerates being called twice.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // When the report lookup returns null, a warning is shown instead of
                    // exporting.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Returns the selected tree item's identifier unless the item is a single vessel or its
        /// identifier is blank; otherwise it returns an empty string. Example: a fleet node with
        /// identifier F1 gives F1, while a picked vessel gives an empty string.
        /// </summary>
        private string GetFleetId()
        {
            var vessel = GetSelectedVessel();
            if(vessel != null && vessel.UserMenuItemType != UserMenuItemType.LeftVesselInstance && !string.IsNullOrWhiteSpace(vessel.Identifier))
            {
                return vessel.Identifier;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Get the VesselId to be used in the reports.
        /// </summary>
        /// <returns></returns>
        private string GetVesselIdForReports()
        {
            var vessel = GetSelectedVessel();
            // This is the counterpart of GetFleetId. Fleets, groups and an empty selection give an
            // empty string here.
            if (vessel != null && vessel.UserMenuItemType == UserMenuItemType.LeftVesselInstance)
            {
                // User has selected the vessel itself, use the vessel Id for it.
                return vessel.Identifier;
            }

            return string.Empty;
        }

        /// <summary>
        /// Decides the menu type for the report. A selected single vessel gives LeftVesselInstance.
        /// Otherwise it is the type of the first selected top-level node, or else the type of the
        /// top-level node whose first- or second-level child is selected. It is None when there is
        /// no tree or no selection is found. Example: a selected non-vessel child one level below a
        /// top-level node of type T returns T.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType result = UserMenuItemType.AllVessels;
            if (VesselFilter != null && VesselFilter.SelectedItem != null && VesselFilter.SelectedItem.Entity != null && VesselFilter.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.LeftVesselInstance)
            {
                result = VesselFilter.SelectedItem.Entity.UserMenuItemType;
            }
            else if (VesselFilter != null && (VesselFilter.Any(x => x.IsSelected) || VesselFilter == null))
            {
                if (VesselFilter.Count == 0)
                {
                    result = UserMenuItemType.AllVessels;
                }
                else
                {
                    result = (VesselFilter.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType)).First();
                }
            }
            else
            {
                if (VesselFilter != null)
                {
                    // First-level children of every top-level node are searched before any
                    // second-level child. So a first-level match wins even when it sits under a
                    // later node.
                    foreach (var dc in VesselFilter)
                    {
                        if (dc.Items.Any(x => x.IsSelected)) // search first level of Items
                        {
                            result = dc.Entity.UserMenuItemType;
                            return result;
                        }
                    }
                    foreach (var filter in VesselFilter)
                    {
                        foreach (var filterItem in filter.Items)
                        {
                            if (filterItem.Items != null)
                            {
                                if (filterItem.Items != null && filterItem.Items.Any(x => x.IsSelected)) // search second level of Items
                                {
                                    result = filter.Entity.UserMenuItemType;
                                    return result;
                                }
                            }
                        }
                    }
                }
                result = UserMenuItemType.None;
            }
            return result;
        }

        private UserMenuItem GetSelectedVessel()
        {
            if (VesselFilter != null && VesselFilter.SelectedItem != null)
            {
                return VesselFilter.SelectedItem.Entity;
            }
            return null;
        }

        public string GetMenuType()
        {
            UserMenuItemType menuItemType = FindSelectedItemType();
            string result = SharedFunctions.GetSelectedUserMenuType(menuItemType);

            return result;

        }

        /// <summary>
        /// Starts the export without awaiting it. Exceptions other than cancellation stay on the
        /// discarded task.
        /// </summary>
        private void ExportToPdfAndExcelFormat(ReportExportTypes isPdfFormate)
        {
            var task = DryDockPrintAsync(isPdfFormate);
        }

        private void CreateProgess()
        {
            // Only one indicator exists at a time. Its completion handler unsubscribes itself and
            // clears Progress.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private MenuItem GetReportsActions()
        {
            var reports = new MenuItem();

            // A single drop-down with one Dry Dock entry bound to DryDockReportCommand.
            var printDropDown = new MenuItemDropDownButton("Vessel Details", "PrintGeometry", new MenuItem("Dry Dock", "Dry Dock", null, DryDockReportCommand))
            {
                DisplaySize = DisplaySize.LargeIconOnly,
                EllipseSize = 18
            };

            reports.Items.Add(printDropDown);

            return reports;
        }

        /// <summary>
        ///     Value changing method for vessel lookup field.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // When the lookup has no selection, only the command re-evaluation runs. Otherwise the
            // tree item is deselected, and the owner receives a new single-vessel item built from
            // the lookup's vessel name and id.
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                if (VesselFilter != null && VesselFilter.SelectedItem != null)
                {
                    VesselFilter.SelectedItem.IsSelected = false;
                }
                if (UserMenuItemValueChanged != null)
                {
                    UserMenuItemValueChanged(new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = VesselLookup.SelectedItem.Entity.VesselName, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.LeftVesselInstance }, true));
                }
            }
            if (DryDockReportCommand != null)
            {
                DryDockReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        ///     Changed method for IsVesselsOpen property.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            // Only a change while the tree is uninitialised starts initialisation. Its Initialised
            // event then runs VesselTreeInitialised.
            if (VesselFilter != null && !VesselFilter.IsInitialised)
            {
                VesselFilter.Initialise();
            }
        }

        #endregion Helper Methods
        /// <summary>
        ///     Refresh the side list view.
        /// </summary>
        /// <param name="parameter">
        ///     The parameter.
        /// </param>
        public override void Refresh(object parameter)
        {
            // A non-null parameter is run as a lookup search. A parameter that is not a string
            // reaches the search as null.
            if (parameter != null)
            {
                string request = parameter as string;
                VesselLookup.SearchCommand.Execute(request);
            }
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Always empty: the panel's content comes from the tree and the lookup, not from paged
            // loading.
            return ScrollResult<List<BaseScrollItem<VesselFilterItem>>>.EmptyResult();
        }
        void VesselFilter_ValueChanged(object sender, EvraTo.Framework.Common.Events.EventArgs<EvraTo.Framework.Common.Model.IFilterItem> eventArgs)
        {
            // Selections of fleet, responsible fleet, root vessel and responsible root vessel
            // nodes are not forwarded and leave the lookup unchanged. Any other selection clears
            // the lookup, goes to the owner and re-evaluates the export command. This handler
            // expects the tree to have a selected item with an entity when the event fires.
            if (VesselFilter.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Fleet && VesselFilter.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.ResponsibleFleet &&
                VesselFilter.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.ResponsibleRootVessels && !(VesselFilter.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.RootVessels))
            {
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    VesselLookup.SelectedItem = null;
                }
                if (UserMenuItemValueChanged != null)
                {
                    UserMenuItemValueChanged(VesselFilter.SelectedItem);
                }

                if (DryDockReportCommand != null)
                {
                    DryDockReportCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public override void Cleanup()
        {
            // The event handlers are detached before the tree is cleaned up, so the tree no longer
            // references this view model.
            if (_vesselFilter != null)
            {
                VesselFilter.ValueChanged -= VesselFilter_ValueChanged;
                VesselFilter.Initialised -= VesselTreeInitialised;
                _vesselFilter.Cleanup();
                _vesselFilter = null;
            }

            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            if (UserMenuItemValueChanged != null)
            {
                UserMenuItemValueChanged = null;
            }

            base.Cleanup();
        }
    }
}
