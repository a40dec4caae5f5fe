/*
 * Drives the work order details screen: fixed cabin and defect header fields, a vessel header, a
 * system-area list with a breadcrumb path, and three tabs. Initialise builds the tab collection.
 * Refresh reads a dictionary of navigation parameters, stores the vessel id, the system-area ids
 * and the path text, then refreshes the vessel header for that vessel. GetSystemAreaPath turns a
 * system-area hierarchy fetched from the vessel service into both a sorted list and a path joined
 * with " > ". Cleanup tears down the tabs, the header and the hierarchy list, and only then the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class ViewWODetailsNavigationViewModel: BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Vessel id from the last Refresh; copied into VesselHeaderDetail before each header
        /// refresh.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Raw SystemAreaIds value from the last Refresh.
        /// </summary>
        private string _systemId;
        #endregion

        #region Properties
        #region Items

        /// <summary>
        /// Built once in Initialise; this view model owns it and cleans it up in Cleanup.
        /// </summary>
        private TabCollectionViewModel _items;

        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region VesselHeaderDetail

        /// <summary>
        /// Created on the first header refresh and reused afterwards, so later refreshes only
        /// change its VesselId.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets or Sets VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        #endregion
        #region SystemAreaHierarchyList
        /// <summary>
        /// Sorted by Index descending, the same order used to build SystemAreaPath, so list
        /// position and path segment line up.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;

        /// <summary>
        /// Gets or Sets SystemAreaHierarchyList
        /// </summary>
        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        #endregion

        #region SystemAreaPath

        /// <summary>
        /// Holds either the ChangeSystemArea text from Refresh or the path rebuilt by
        /// GetSystemAreaPath, whichever ran last.
        /// </summary>
        private string _systemAreaPath;

        /// <summary>
        /// Gets or Sets SystemAreaPath
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }
        #endregion

        #region CabinName

        private string _cabinName;

        /// <summary>
        /// Gets or Sets CabinName
        /// </summary>
        public string CabinName
        {
            get { return _cabinName; }
            set { Set(() => CabinName, ref _cabinName, value); }
        }
        #endregion

        #region CabinNumber

        private string _cabinNumber;

        /// <summary>
        /// Gets or Sets CabinNumber
        /// </summary>
        public string CabinNumber
        {
            get { return _cabinNumber; }
            set { Set(() => CabinNumber, ref _cabinNumber, value); }
        }
        #endregion

        #region CabinType

        private string _cabinType;

        /// <summary>
        /// Gets or Sets CabinType
        /// </summary>
        public string CabinType
        {
            get { return _cabinType; }
            set { Set(() => CabinType, ref _cabinType, value); }
        }
        #endregion

        #region DefectNumber

        private string _defectNumber;

        /// <summary>
        /// Gets or Sets DefectNumber
        /// </summary>
        public string DefectNumber
        {
            get { return _defectNumber; }
            set { Set(() => DefectNumber, ref _defectNumber, value); }
        }
        #endregion

        #region ComponentMaker

        private string _componentMaker;

        /// <summary>
        /// Gets or Sets ComponentMaker
        /// </summary>
        public string ComponentMaker
        {
            get { return _componentMaker; }
            set { Set(() => ComponentMaker, ref _componentMaker, value); }
        }
        #endregion

        #region ComponentModel

        private string _componentModel;

        /// <summary>
        /// Gets or Sets ComponentModel
        /// </summary>
        public string ComponentModel
        {
            get { return _componentModel; }
            set { Set(() => ComponentModel, ref _componentModel, value); }
        }
        #endregion

        #endregion
        #region Constructors
        public ViewWODetailsNavigationViewModel()
            : base("View WO Details", "View WO Details", null)
        {
            // At design time the list gets two entries bound to a design navigation context. At
            // run time it stays null until GetSystemAreaPath finds at least one entry.
            if (IsInDesignMode)
            {
                INavigationContext designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse { SystemArea = "Main Propulsion" },designContext), new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse { SystemArea = "Main Engine" }, designContext),
                };
            }
            // These header fields are set at both design time and run time, and Refresh does not
            // change them.
            CabinName = "DK1/FZ2 - CABIN 1";
            CabinNumber = "CB000123";
            CabinType = "Deluxe Room";
            DefectNumber = "E/2018/0001";
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Declared async void because it overrides a void method, so the header refresh finishes
        /// after Refresh has already returned to its caller. A parameter that is not a
        /// Dictionary&lt;string, object&gt;, null included, leaves all state untouched and skips
        /// the header refresh.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            Dictionary<string, object> refreshParamter = parameter as Dictionary<string, object>;

            if (refreshParamter != null)
            {
                // A missing key gives null. A key holding null gives an empty string, because
                // Convert.ToString(object) maps null to String.Empty. For example, { VesselId: 42
                // } gives _vesselId "42", _systemId null and SystemAreaPath null, which clears any
                // earlier path.
                _vesselId = refreshParamter.ContainsKey("VesselId") ? Convert.ToString(refreshParamter["VesselId"]) : null;
                _systemId = refreshParamter.ContainsKey("SystemAreaIds") ? Convert.ToString(refreshParamter["SystemAreaIds"]): null;
                SystemAreaPath = refreshParamter.ContainsKey("ChangeSystemArea") ? Convert.ToString(refreshParamter["ChangeSystemArea"]) : null;
                
                // Runs after the ids are stored, so the header is refreshed for the vessel just
                // passed in.
                await GetVesselHeaderDetail();
            }
        }
        /// <summary>
        /// A blank or whitespace-only id skips the service call and keeps the empty list, so the
        /// method changes nothing.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId)
        {
            List<SystemAreaHierarchyResponse> systemAreaHierarchy = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(componentCategoryId))
                {
                    // A cancellation is swallowed below and leaves the empty list; any other
                    // exception reaches the caller.
                    systemAreaHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(componentCategoryId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }

            // A null or empty result leaves both SystemAreaHierarchyList and SystemAreaPath as
            // they were.
            if ((systemAreaHierarchy != null) && systemAreaHierarchy.Any())
            {
                //Binding SystemAreaHierarchyList for Defects
                SystemAreaHierarchyList = systemAreaHierarchy.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)).ToList();
                // Highest Index first.
                SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();



                //Set Task Details System Area Filter
                string path = "";
                if ((systemAreaHierarchy != null) && systemAreaHierarchy.Any())
                {
                    // Example: Index 2 "Main Propulsion" and Index 1 "Main Engine" give "Main
                    // Propulsion > Main Engine".
                    path = string.Join(" > ", systemAreaHierarchy.OrderByDescending(x => x.Index).Select(y => y.SystemArea).ToList());
                }
                SystemAreaPath = path;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // Lazy creation, so the header view model and its ID binding are made only once.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Set on every call, so a null _vesselId from Refresh is passed on as well.
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy marker brackets only the detail refresh.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion
        #region Initialise

        /// <summary>
        /// Over-able method for Initialisation of newly created objects in inheritted classes
        /// </summary>
        protected override void Initialise()
        {
            // The tabs are passed in this order: summary, task details, defect history. Each is
            // built with this view model's NavigationContext.
            Items = new TabCollectionViewModel(NavigationContext,true,
                new ViewWODetailsSummaryTabViewModel(NavigationContext),
                new ViewWODetailsTaskDetailsTabViewModel(NavigationContext),
                new ViewWODetailsDefectHistoryTabViewModel(NavigationContext));

        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Implementation of the IDisposable Pattern
        /// Can be overridden in derrived classes to dispose of extra objects and/or set non inteneded for
        /// garbage collection but won't use this function unless there is an under lying error (has to be done in code).
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is cleared; base.Cleanup comes last.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                // Cleared before nulling, so anything still holding this list sees it empty.
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
