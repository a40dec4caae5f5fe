/*
 * Drives the monitoring plan screen: it keeps the current vessel id, loads a vessel header and a
 * fixed set of tabs for that vessel, and offers an export of the vessel's XML documents.
 * RefreshAsync does its setup only on the first call, while SideFilterView is still null. In
 * vessel view the vessel comes from the module's vessel details; otherwise it comes from the
 * navigation parameter, and later from the side filter's apply action. Each path stores the id in
 * _vesselId before it loads the header or refreshes the tabs, and the export reads that same
 * field. Cleanup cleans up the child view models and nulls them, so a later RefreshAsync would
 * build them again.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using CC = System.ComponentModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan
{
    public class MonitoringPlanNavigationViewModel : BaseNavigationViewModel
    {
        #region Members
        /// <summary>
        /// Current vessel id shared by the header, the tabs (through InitialiseTabs) and the XML
        /// export; it stays null until a vessel is resolved in RefreshAsync or in the filter
        /// action.
        /// </summary>
        string _vesselId = null;
        MenuItemGroup _actionGroup;
        VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        TabCollectionViewModel _tabItemCollection = null;
        SideFilterViewModel _sideFilterView;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// True when the screen shows a single vessel: set directly in vessel view or when a
        /// parameter is given, and from the selected menu item's type after the filter is applied.
        /// </summary>
        private bool _isVesselSelected = false;
        #endregion Members

        #region Properties 
        /// <summary>
        /// Hides the base ActionGroup with a group built on first read that holds only the export
        /// item, so CreateActionGroup runs once.
        /// </summary>
        public new MenuItemGroup ActionGroup => _actionGroup ?? (_actionGroup = CreateActionGroup());

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public TabCollectionViewModel TabItemCollection
        {
            get { return _tabItemCollection; }
            set { Set(() => TabItemCollection, ref _tabItemCollection, value); }
        }

        public SideFilterViewModel SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set { Set(() => IsVesselSelected, ref _isVesselSelected, value); }
        }
        RelayCommand _exportToXMLCommand = null;
        /// <summary>
        /// Built on first read with no can-execute check, so it stays enabled without a vessel;
        /// GetXmlData then finds a blank id and writes nothing.
        /// </summary>
        public RelayCommand ExportToXMLCommand => _exportToXMLCommand ?? (_exportToXMLCommand = new RelayCommand(ExportToXML));
        #endregion Properties
        #region Constructor

        public MonitoringPlanNavigationViewModel()
            : base("Monitoring Plan", "Monitoring Plan", new ResourceIcon("MonitoringPlanGeometry"))
        {
            // At design time a design context is hooked and the tabs are built with a null vessel
            // id, so the designer has content to show.
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                InitialiseTabs(null);
            }
        }

        #endregion Constructor

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // All setup happens on the first call only; later calls find SideFilterView already
            // set and do nothing, so any later vessel change comes through ApplyFilterAction.
            if (SideFilterView == null)
            {
                SideFilterView = new SideFilterViewModel(NavigationContext);

                if (IsVesselView)
                {
                    IsVesselSelected = true;  //if its vessel navigate vessel selected detail
                    
                    // If the module's vessel details are missing or their id is blank, neither the
                    // tabs nor the header are loaded on this path.
                    if (VMService.ModuleService.VesselDetails is not null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                    {
                        _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                        InitialiseTabs(_vesselId);
                        await GetVesselHeaderDetail(_vesselId);
                    }
                }
                else
                {
                    if (parameter is not null)
                    {
                        // A parameter that is not a string becomes null here. This path closes the
                        // vessel list and loads the header, but does not call InitialiseTabs; the
                        // tabs are built in the filter handler below.
                        _vesselId = parameter as string;
                        SideFilterView.IsVesselsOpen = false;
                        IsVesselSelected = true;
                        await GetVesselHeaderDetail(_vesselId);
                    }
                    else
                    {
                        // With no parameter the screen starts on a Responsibilities entry, and
                        // IsVesselSelected stays false.
                        SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Responsibilities, DisplayText = "Responsibilities" };
                    }

                    // The handler is attached once, because this block runs only on the first
                    // refresh; it runs each time the side filter is applied.
                    SideFilterView.ApplyFilterAction += async () =>
                    {
                        // The dirty flags on both this view model and the navigation context are
                        // cleared before the selection changes.
                        if (NavigationContext != null && NavigationContext.IsDirty)
                        {
                            ClearIsDirty();
                            NavigationContext.ClearIsDirty();
                        }

                        if (SideFilterView is not null)
                        {
                            // First case: the selected menu entry is none of the four non-vessel
                            // entries (unattached jobs, dashboard, responsibilities, post
                            // appraisal group); even then, a vessel picked in VesselLookup takes
                            // priority over that entry.
                            if (SideFilterView.Vessels is not null && SideFilterView.Vessels.SelectedItem is not null && SideFilterView.Vessels.SelectedItem.Entity is not null && !SideFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.UnattachedJobs) && !SideFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Dashboard) && !SideFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Responsibilities) && !SideFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.PostAppraisalGroup))
                            {
                                SideFilterView.IsVesselsOpen = false;

                                if (SideFilterView.VesselLookup.SelectedItem != null)
                                {
                                    // Builds a vessel entry from the lookup row; for example, name
                                    // ALPHA and company 01 give DisplayText "ALPHA - 01", and
                                    // Identifier is set to the vessel id.
                                    SelectedVessel = new UserMenuItem()
                                    {
                                        DisplayText = SideFilterView.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilterView.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                        Identifier = SideFilterView.VesselLookup.SelectedItem.Entity.VesselId,
                                        UserMenuItemType = UserMenuItemType.VesselDetails
                                    };
                                    IsVesselSelected = true; 
                                }
                                else
                                {
                                    SelectedVessel = SideFilterView.Vessels.SelectedItem.Entity;
                                    // Without a lookup selection the menu entry is used as it is,
                                    // and it counts as a vessel only if its type is VesselDetails.
                                    IsVesselSelected = (SelectedVessel.UserMenuItemType == UserMenuItemType.VesselDetails);
                                }
                            }
                            else if(SideFilterView.Vessels is not null && SideFilterView.VesselLookup is not null && SideFilterView.VesselLookup.SelectedItem != null)
                            {
                                SideFilterView.IsVesselsOpen = false;

                                if (SideFilterView.VesselLookup.SelectedItem != null)
                                {
                                    SelectedVessel = new UserMenuItem()
                                    {
                                        DisplayText = SideFilterView.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilterView.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                        Identifier = SideFilterView.VesselLookup.SelectedItem.Entity.VesselId,
                                        UserMenuItemType = UserMenuItemType.VesselDetails
                                    };
                                    IsVesselSelected = true;
                                }
                                else
                                {
                                    SelectedVessel = SideFilterView.Vessels.SelectedItem.Entity;
                                    IsVesselSelected = (SelectedVessel.UserMenuItemType == UserMenuItemType.VesselDetails);
                                }
                            }
                            else
                            {
                                // Last case: only the menu entry is used, so a Dashboard or
                                // Responsibilities entry is kept and IsVesselSelected becomes
                                // false; _vesselId takes its Identifier even when that is blank.
                                if (SideFilterView.Vessels is not null && SideFilterView.Vessels.SelectedItem is not null)
                                {
                                    SelectedVessel = SideFilterView.Vessels.SelectedItem.Entity;
                                    IsVesselSelected = (SelectedVessel.UserMenuItemType == UserMenuItemType.VesselDetails);
                                    _vesselId = SelectedVessel.Identifier;
                                }
                            }

                            // The header is reloaded only for a non-blank Identifier; otherwise
                            // _vesselId keeps whatever the branches above left in it.
                            if (SelectedVessel is not null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                            {
                                _vesselId = SelectedVessel.Identifier;
                                await GetVesselHeaderDetail(_vesselId);
                            }

                            // The tabs are refreshed on every apply, even without a vessel, and
                            // then the first tab (the summary) is selected; index 0 exists because
                            // InitialiseTabs always builds its fixed list.
                            InitialiseTabs(_vesselId);

                            TabItemCollection[0].IsSelected = true;
                        }
                    };
                    SideFilterView.Initialise();
                }
            }
        }
            #endregion Public Methods

            #region Private Methods

            /// <summary>
            /// Starts GetXmlData without awaiting it, so the command returns at once while the busy
            /// indicator covers the running export.
            /// </summary>
            private void ExportToXML()
        {
            #region TEST CODE
            var task = this.GetXmlData();
            #endregion TEST CODE
        }

        /// <summary>
        /// Requests both monitoring plan and post monitoring plan XML for the current vessel,
        /// covering now to one month ahead. The outer try/finally pairs AddIsBusy with RemoveIsBusy
        /// in every outcome.
        /// </summary>
        private async Task GetXmlData()
        {
            AddIsBusy();
            try
            {
            // Replaces the view model's current cancellation token before the service call, which
            // receives the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<ExportEumrvXMLResponse> data = null;
            var request = new ExportEumrvXMLRequest
            {
                VesselIds = _vesselId,
                FromDate = DateTime.Now,
                ToDate = DateTime.Now.AddMonths(1),
                XmlType = new List<EumrvXMLEnum> {
                    EumrvXMLEnum.PostMonitoringPlan,
                    EumrvXMLEnum.MonitoringPlan
                }
            };

            try
            {
                // With a blank _vesselId the service is not called, data stays null and no files
                // are written; a cancelled call likewise leaves data null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselIds))
                {
                    data = await VMService.DataService.VesselEUMRVService.GetEumrvXmlData(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (data != null && data.Any())
            {
                // Files go to the Downloads folder under the USERPROFILE directory; downloadFolder
                // ends in a backslash, so the name is appended directly.
                string userRoot = Environment.GetEnvironmentVariable("USERPROFILE");
                string downloadFolder = Path.Combine(userRoot, "Downloads\\");
                string fileName = null;

                // Grouping by XmlName only orders the loop; each item is still saved and opened on
                // its own.
                var groupedData = data.GroupBy(x => x.XmlName);

                foreach (var group in groupedData)
                {
                    foreach (var item in group)
                    {
                        // The name is the description of XmlName, the vessel name and a two-digit
                        // year: for vessel ALPHA, <description>_ALPHA_<yy>.xml, or
                        // <description>__<yy>.xml when no header is loaded. Items that share an
                        // XmlName get the same path, so each save overwrites the previous item's
                        // file after that file has been opened.
                        fileName = downloadFolder + EnumsHelper.GetDescription(item.XmlName) + "_" + VesselHeaderDetail?.VesselDetail?.Name + "_" + DateTime.Now.ToString("yy") + ".xml";

                        var xmlDoc = new System.Xml.XmlDocument();
                        // LoadXml throws on malformed or null XmlData. Nothing here catches that,
                        // but the finally block below still calls RemoveIsBusy.
                        xmlDoc.LoadXml(item.XmlData);

                        if (xmlDoc != null)
                        {
                            ////Save file to Downloads folder
                            xmlDoc.Save(fileName);
                        }

                        if (File.Exists(fileName))
                        {
                            // Each saved file is handed to Process.Start right after it is
                            // written, one call per item.
                            System.Diagnostics.Process.Start(fileName);
                        }
                    }
                }
            }

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Also assigns _actionGroup itself, so the assignment in the ActionGroup getter stores the
        /// same instance.
        /// </summary>
        private MenuItemGroup CreateActionGroup()
        {
            _actionGroup = new MenuItemGroup("");

            MenuItem exportToXML = new MenuItem("Export to XML", "Export to XML", "ExportGeometry", ExportToXMLCommand)
            { DisplaySize = DisplaySize.IconAndText };
            _actionGroup.Items.Add(exportToXML);

            return _actionGroup;
        }
        /// <summary>
        /// The header view model is created once and reused; later calls only change its VesselId
        /// and refresh it, with the busy counter raised around the refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// The tab set is created on the first call only, in this fixed order, with the summary
        /// first because RefreshAsync selects index 0. Every call refreshes the tabs with the
        /// _vesselId field, so callers must set that field first.
        /// </summary>
        private void InitialiseTabs(object parameter)
        {
            if (TabItemCollection == null)
            {
                TabItemCollection = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {
                    new MonitoringPlanSummaryTabViewModel(NavigationContext),
                    new MeasuringEquipment.MeasuringEquipmentTabViewModel(NavigationContext),
                    new EmissionSources.EmissionSourcesTabViewModel(NavigationContext),
                    new FuelTank.MonitoringPlanFuelTankTabViewModel(NavigationContext),
                    new FuelTypeEmissionFactor.FuelTypeEmissionFactorTabViewModel(NavigationContext),
                    new FuelConsumption.FuelConsumptionTabViewModel(NavigationContext),
                    new ProceduresNavigation.ProceduresNavigationViewModel(NavigationContext),
                    new Cargo.CargroTabViewModel(NavigationContext),
                    new ControlActivities.ControlActivitiesTabViewModel(NavigationContext)
                });
            }
            TabItemCollection.Refresh(_vesselId);
        }
        #endregion Private Methods

        /// <summary>
        /// Child view models are cleaned up and dropped before the base cleanup; because
        /// SideFilterView is null again, a later RefreshAsync would rebuild the filter and attach a
        /// new handler.
        /// </summary>
        public override void Cleanup()
        {

            if (_selectedVessel is not null)
            {
                _selectedVessel = null;
            }

            if (_sideFilterView is not null)
            {
                _sideFilterView.Cleanup();
                _sideFilterView = null;
            }

            if (_tabItemCollection is not null)
            {
                _tabItemCollection.Cleanup();
                _tabItemCollection = null;
            }

            if (_vesselHeaderDetail is not null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            base.Cleanup();
        }
    }
}
