/*
 * Shows a vessel's discharge details as a side list with a detail pane, filtered by date range,
 * discharge type and logbook type. Refresh turns a navigation parameter into an
 * EnvironmentalManagementParameter held in _startParameter; the parameter is either a serialized
 * string or a dictionary. Refresh then starts loading the logbook types for LogbookTypeFilter and
 * passes the parameter to the base list refresh. In vessel view that base refresh waits for
 * GetVesselDetails to fetch the vessel name; otherwise the name comes from the dictionary and the
 * refresh runs at once. Flags in the dictionary can then open add views, and choosing a logbook
 * type or the planning command rebuilds or forwards the parameter.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    using GalaSoft.MvvmLight.Command;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Vessel;

    /// <summary>
    /// The list-detail base works with VesselDischargeDetailsResponseViewModel items;
    /// CreateSideList and CreateDetail supply its two halves, and Refresh feeds it the parameter.
    /// </summary>
    public class BrowsePageStartViewModel : ListDetailViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Rebuilt from scratch on each Refresh, so no value from an earlier refresh survives
        /// unless the incoming dictionary carries it again; ChangeLogbookTypeFilter and
        /// EmissionAndWastePlanning do nothing while it is null.
        /// </summary>
        private EnvironmentalManagementParameter _startParameter;
        /// <summary>
        /// Replaced only when the lookup returns at least one logbook type; an empty or cancelled
        /// lookup leaves the previous collection in place.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _logbookTypeFilter;
        private RelayCommand<EnvironmentalManagerAttributeLookupViewModel> _changeLogbookTypeCommand;
        private RelayCommand _wastePlanningCommand;

        public SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> LogbookTypeFilter
        {
            get { return this._logbookTypeFilter; }
            set { Set(() => LogbookTypeFilter, ref this._logbookTypeFilter, value); }
        }

        public bool IsEmissionAndWastePlanningVisible
        {
            get
            {
                // Read from the module service on every get, with no caching, so the value
                // reflects the permission at the moment the binding asks.
                return this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "8646C136-609F-4A04-BFAD-AAC93A715744").Permission;
            }
        }

        public RelayCommand<EnvironmentalManagerAttributeLookupViewModel> ChangeLogbookTypeCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the field, so a later get
                // builds a new command.
                return this._changeLogbookTypeCommand ?? (this._changeLogbookTypeCommand = new RelayCommand<EnvironmentalManagerAttributeLookupViewModel>(this.ChangeLogbookTypeFilter));
            }
        }

        public RelayCommand WastePlanningCommand
        {
            get
            {
                return this._wastePlanningCommand ?? (this._wastePlanningCommand = new RelayCommand(this.EmissionAndWastePlanning));
            }
        }

        /// <summary>
        /// At run time the constructor does nothing beyond the base call, and the view is filled
        /// when navigation calls Refresh. In design mode it hooks a design context and calls
        /// base.Refresh(null) directly, which skips this class's parameter parsing.
        /// </summary>
        public BrowsePageStartViewModel() : base("Discharge Details", "Discharge Details", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
            if (IsInDesignMode)
            {
                HookContext(Common.Services.Default.NavigationContext.DesignContext());
                Initialise();
                base.Refresh(null);
            }
        }

        protected override INavigationChild CreateDetail()
        {
            return new BrowsePageStartItemViewModel(base.NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list calls StartDatePopupClosed back when its start-date popup closes, so
            // this page can re-query whether it may close.
            return new BrowsePageStartItemsViewModel(base.NavigationContext) { OnStartDatePopupClosed = this.StartDatePopupClosed };
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> dictionaryObject = new Dictionary<string, object>();
            // A new parameter with an empty menu item is made on every refresh; the vessel id and
            // name are filled in further down.
            this._startParameter = new EnvironmentalManagementParameter();
            this._startParameter.MenuItem = new UserMenuItem();

            // String form: the text is parsed into a dictionary, and FromDate, ToDate and
            // DischargeType must all be present, since the dictionary indexer throws on a missing
            // key. The dates are parsed from text, and DischargeType is JSON text deserialised
            // into the enum.
            if (parameter != null && parameter is string)
            {
                dictionaryObject = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), parameter as string) as Dictionary<string, object>;
                string fromDate = dictionaryObject["FromDate"].ToString();
                this._startParameter.FromDate = Convert.ToDateTime(fromDate);
                string toDate = dictionaryObject["ToDate"].ToString();
                this._startParameter.ToDate = Convert.ToDateTime(toDate);
                string dischargeType = dictionaryObject["DischargeType"].ToString();
                this._startParameter.DischargedType = JsonConvert.DeserializeObject<DischargeType>(dischargeType);
            }
            else
            {
                // Dictionary form: FromDate and ToDate must be boxed DateTime values because they
                // are unboxed directly. DischargeType is optional and falls back to
                // DischargeType.None, which is the case for every refresh started by
                // ChangeLogbookTypeFilter.
                dictionaryObject = parameter as Dictionary<string, object>;
                this._startParameter.FromDate = (DateTime)dictionaryObject["FromDate"];
                this._startParameter.ToDate = (DateTime)dictionaryObject["ToDate"];
                this._startParameter.DischargedType = dictionaryObject.ContainsKey("DischargeType") ? (DischargeType)dictionaryObject["DischargeType"] : DischargeType.None;
            }

            // These three flags stay false unless the vessel or non-vessel branch below finds them
            // set in the dictionary.
            bool isOpenAddEquipmentMaintenaneLogView = false;
            bool isOpenAddBilgeWaterEventLogView = false;
            bool isOpenAddSludgeEventLogView = false;

            if (dictionaryObject != null)
            {
                string logbookTypeId = dictionaryObject.ContainsKey("LogbookTypeId") ? dictionaryObject["LogbookTypeId"] as string : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.All);
                // Title and Description show the passed logbook type name, or the description of
                // EnvironmentalManagerLogbookType.All when none was passed.
                this.Title = this.Description = dictionaryObject.ContainsKey("LogbookTypeName") ? dictionaryObject["LogbookTypeName"] as string : EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.All);
                // Started without being awaited, so the logbook types load alongside the rest of
                // Refresh and fill LogbookTypeFilter when they arrive.
                Task task = this.GetEnvironmentalManagerAttributeListing();

                // In vessel view the vessel comes from the module's current vessel details, and
                // any VesselId or VesselName keys in the dictionary are ignored.
                if (this.IsVesselView)
                {
                    // With no current vessel or a blank vessel id, no optional values are copied
                    // and this call does not refresh the base list.
                    if (this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
                    {
                        this._startParameter.MenuItem.Identifier = this.VMService.ModuleService.VesselDetails.VesselId;
                        this._startParameter.MenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                        // These conversions run again here and accept DateTime values as well as
                        // the text values of the string form.
                        this._startParameter.FromDate = Convert.ToDateTime(dictionaryObject["FromDate"]);
                        this._startParameter.ToDate = Convert.ToDateTime(dictionaryObject["ToDate"]);
                        // Each optional key falls back to null or false when absent; when the bool
                        // keys are present they must hold booleans, since they are unboxed
                        // directly. The source key BunkeringId is stored in BunkringId.
                        this._startParameter.SelectedEventIds = dictionaryObject.ContainsKey("SelectedEventTypeIds") ? dictionaryObject["SelectedEventTypeIds"] as List<string> : null;
                        this._startParameter.SelectedStatusIds = dictionaryObject.ContainsKey("SelectedStatusIds") ? dictionaryObject["SelectedStatusIds"] as List<string> : null;
                        this._startParameter.BunkringId = dictionaryObject.ContainsKey("BunkeringId") ? dictionaryObject["BunkeringId"] as string : null;
                        this._startParameter.ActivityId = dictionaryObject.ContainsKey("ActivityId") ? dictionaryObject["ActivityId"] as string : null;
                        this._startParameter.LogbookTypeId = dictionaryObject.ContainsKey("LogbookTypeId") ? dictionaryObject["LogbookTypeId"] as string : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.All);
                        this._startParameter.LogbookTypeName = dictionaryObject.ContainsKey("LogbookTypeName") ? dictionaryObject["LogbookTypeName"] as string : EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.All);
                        isOpenAddEquipmentMaintenaneLogView = dictionaryObject.ContainsKey("IsOpenAddEquipmentMaintenaneLogView") ? (bool)dictionaryObject["IsOpenAddEquipmentMaintenaneLogView"] : false;
                        this._startParameter.ComponentId = dictionaryObject.ContainsKey("ComponentId") ? dictionaryObject["ComponentId"] as string : null;
                        this._startParameter.PwhId = dictionaryObject.ContainsKey("PwhId") ? dictionaryObject["PwhId"] as string : null;
                        isOpenAddBilgeWaterEventLogView = dictionaryObject.ContainsKey("IsOpenAddBilgeWaterEventLogView") ? (bool)dictionaryObject["IsOpenAddBilgeWaterEventLogView"] : false;
                        isOpenAddSludgeEventLogView = dictionaryObject.ContainsKey("IsOpenAddSludgeEventLogView") ? (bool)dictionaryObject["IsOpenAddSludgeEventLogView"] : false;
                        this._startParameter.IsFromEngineLogBook = dictionaryObject.ContainsKey("IsFromEngineLogBook") ? (bool)dictionaryObject["IsFromEngineLogBook"] : false;
                        this._startParameter.ParentId= dictionaryObject.ContainsKey("ParentId") ? dictionaryObject["ParentId"] as string : null;
                        this._startParameter.IsOutstandingAttachmentFlag = dictionaryObject.ContainsKey("IsOutstandingAttachmentFlag") ? (bool)dictionaryObject["IsOutstandingAttachmentFlag"] : false;
                        // The base list refresh for vessel view happens inside GetVesselDetails
                        // after the vessel name is fetched, not here.
                        Task vesselTask = this.GetVesselDetails(this._startParameter.MenuItem.Identifier);
                    }
                }
                else
                {
                    // Outside vessel view the dictionary must carry VesselId and VesselName;
                    // ChangeLogbookTypeFilter always supplies both.
                    this._startParameter.MenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                    this._startParameter.MenuItem.Identifier = Convert.ToString(dictionaryObject["VesselId"]);
                    this._startParameter.MenuItem.DisplayText = Convert.ToString(dictionaryObject["VesselName"]);
                    this._startParameter.SelectedEventIds = dictionaryObject.ContainsKey("SelectedEventTypeIds") ? dictionaryObject["SelectedEventTypeIds"] as List<string> : null;
                    this._startParameter.SelectedStatusIds = dictionaryObject.ContainsKey("SelectedStatusIds") ? dictionaryObject["SelectedStatusIds"] as List<string> : null;
                    this._startParameter.BunkringId = dictionaryObject.ContainsKey("BunkeringId") ? dictionaryObject["BunkeringId"] as string : null;
                    this._startParameter.ActivityId = dictionaryObject.ContainsKey("ActivityId") ? dictionaryObject["ActivityId"] as string : null;
                    this._startParameter.LogbookTypeId = dictionaryObject.ContainsKey("LogbookTypeId") ? dictionaryObject["LogbookTypeId"] as string : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.All);
                    this._startParameter.LogbookTypeName = dictionaryObject.ContainsKey("LogbookTypeName") ? dictionaryObject["LogbookTypeName"] as string : EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.All);
                    isOpenAddEquipmentMaintenaneLogView = dictionaryObject.ContainsKey("IsOpenAddEquipmentMaintenaneLogView") ? (bool)dictionaryObject["IsOpenAddEquipmentMaintenaneLogView"] : false;
                    this._startParameter.ComponentId = dictionaryObject.ContainsKey("ComponentId") ? dictionaryObject["ComponentId"] as string : null;
                    this._startParameter.PwhId = dictionaryObject.ContainsKey("PwhId") ? dictionaryObject["PwhId"] as string : null;
                    isOpenAddBilgeWaterEventLogView = dictionaryObject.ContainsKey("IsOpenAddBilgeWaterEventLogView") ? (bool)dictionaryObject["IsOpenAddBilgeWaterEventLogView"] : false;
                    isOpenAddSludgeEventLogView = dictionaryObject.ContainsKey("IsOpenAddSludgeEventLogView") ? (bool)dictionaryObject["IsOpenAddSludgeEventLogView"] : false;
                    this._startParameter.IsFromEngineLogBook = dictionaryObject.ContainsKey("IsFromEngineLogBook") ? (bool)dictionaryObject["IsFromEngineLogBook"] : false;
                    this._startParameter.ParentId = dictionaryObject.ContainsKey("ParentId") ? dictionaryObject["ParentId"] as string : null;
                     this._startParameter.IsOutstandingAttachmentFlag = dictionaryObject.ContainsKey("IsOutstandingAttachmentFlag") ? (bool)dictionaryObject["IsOutstandingAttachmentFlag"] : false;
                    // Here the base list is refreshed at once with the fully filled parameter.
                    base.Refresh(this._startParameter);
                }

                // The three flags are checked independently, so a dictionary with several of them
                // set opens each view in turn, in this order. Each view receives the same
                // _startParameter object.
                if (isOpenAddEquipmentMaintenaneLogView)
                {
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, this._startParameter, "AddEquipmentMaintenanceLogView");
                }
                if (isOpenAddBilgeWaterEventLogView)
                {
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOilyWasteDischarge(this.NavigationContext, this._startParameter);
                }
                if (isOpenAddSludgeEventLogView)
                {
                    this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSludgeWasteDischarge(this.NavigationContext, this._startParameter);
                }
            }
        }

        public override bool CanClose()
        {
            // Returns the side list's IsStartDatePopupOpen value; the cast requires SideList to be
            // the BrowsePageStartItemsViewModel made by CreateSideList.
            return ((BrowsePageStartItemsViewModel)this.SideList).IsStartDatePopupOpen;
        }

        /// <summary>
        /// Fetches the vessel header to fill the menu item's display text, then refreshes the base
        /// list with _startParameter. A cancelled call leaves response null, so the display text
        /// stays unset but the refresh still runs.
        /// </summary>
        private async Task GetVesselDetails(string vesId)
        {
            VesselPreview response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesId, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so the busy count is released whether the call completes or is
                // cancelled.
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                this._startParameter.MenuItem.DisplayText = response.Name;
            }
            base.Refresh(this._startParameter);
        }

        /// <summary>
        /// Called by the side list when its start-date popup closes; raising CanExecuteChanged
        /// makes the close command re-query its state after the popup state has changed.
        /// </summary>
        private void StartDatePopupClosed()
        {
            if (this.CloseCommand != null)
            {
                this.CloseCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Requests only the LogbookType attribute lookup and wraps each result for the
        /// LogbookTypeFilter binding; the collection is replaced as a whole, not updated in place.
        /// </summary>
        private async Task GetEnvironmentalManagerAttributeListing()
        {
            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            List<EnvironmentAttributeLookup> attributes = new List<EnvironmentAttributeLookup>()
            {
                EnvironmentAttributeLookup.LogbookType
            };
            this.AddIsBusy();
            try
            {
                _attributeList = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(attributes, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (_attributeList != null && _attributeList.Any())
            {
                this.LogbookTypeFilter = new SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel>(base.NavigationContext, _attributeList.Select(x => new EnvironmentalManagerAttributeLookupViewModel(x, base.NavigationContext)));
            }
        }

        /// <summary>
        /// Re-runs Refresh with a dictionary built from the current dates and vessel plus the
        /// chosen logbook type. For example, choosing a type with EalId "X" and Name "Y" yields
        /// LogbookTypeId "X" and Title "Y". DischargeType becomes None, and the selected event and
        /// status ids, the other ids and the open-view flags become null or false because they are
        /// not carried over.
        /// </summary>
        private void ChangeLogbookTypeFilter(EnvironmentalManagerAttributeLookupViewModel logbookType)
        {
            if (logbookType !=null && this._startParameter != null)
            {
                Dictionary<string, object> dictionaryDF = new Dictionary<string, object>();
                if (dictionaryDF != null && this._startParameter != null)
                {
                    dictionaryDF["FromDate"] = this._startParameter.FromDate;
                    dictionaryDF["ToDate"] = this._startParameter.ToDate;
                    dictionaryDF["LogbookTypeId"] = logbookType.EalId;
                    dictionaryDF["LogbookTypeName"] = logbookType.Name;
                    // VesselId and VesselName matter only outside vessel view; in vessel view
                    // Refresh reads the vessel from the module service instead.
                    dictionaryDF["VesselId"] = this._startParameter.MenuItem.Identifier;
                    dictionaryDF["VesselName"] = this._startParameter.MenuItem.DisplayText;
                    this.Refresh(dictionaryDF);
                }
            }
        }

        private void EmissionAndWastePlanning()
        {
            // Does nothing until a Refresh has created _startParameter.
            if (this._startParameter != null && this._startParameter.MenuItem != null)
            {
                // Only the vessel id is passed on to the vessel location map view.
                Dictionary<string, object> dictionaryDF = new Dictionary<string, object>
                {
                    { "VesselId", this._startParameter.MenuItem.Identifier }
                };
                this.VMService.ModuleNavigationService.Common.NavigatToVesselLocationMapView(this.NavigationContext, dictionaryDF);
            }
        }

        public override void Cleanup()
        {
            if (this._startParameter != null)
            {
                this._startParameter = null;
            }
            // The logbook collection gets its own Cleanup before the reference is dropped; the
            // cleared commands are rebuilt on their next get.
            if (this._logbookTypeFilter != null)
            {
                this._logbookTypeFilter.Cleanup();
                this._logbookTypeFilter = null;
            }
            this._changeLogbookTypeCommand = null;
            this._wastePlanningCommand = null;

            base.Cleanup();
        }
    }
}
