/*
 * Backs a component's history tab, which shows one of several sections at a time: closed work
 * orders, defect work orders, component rotations, linked hazoccs, hotel defect maintenance
 * history, linked inspection findings and linked break-in-passage records. Each search command or
 * child-component toggle calls UpdateVisibility to turn on one section flag and clear the rest. It
 * then fills that section's collection using the vessel and component ids captured at
 * construction. Refresh must run before the first search, because it sets the default date range,
 * builds the findings filter list and registers the date validations that Search checks. Closed
 * work orders are paged in here directly, the other sections pass their requests to their own
 * collection view models, and Cleanup tears all of them down.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Path = System.IO.Path;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// The section flags, such as IsScheduledSearch, are exclusive only through UpdateVisibility;
    /// setting one through its property leaves the others unchanged.
    /// </summary>
    public class MaintenanceHistorySubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Read from the selected vessel at construction, and null when no vessel is given; the
        /// work-history loop and the rotation load send nothing while it is blank.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Also supplies the display name passed to defect collections, defect navigation and
        /// finding rows.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Created once, then cleared and refilled by each Search so the bound list stays the same
        /// object; Cleanup disposes it and sets it to null.
        /// </summary>
        private WorkHistoryScrollCollectionViewModel _workHistoryList;

        public WorkHistoryScrollCollectionViewModel WorkHistoryList
        {
            get { return _workHistoryList; }
            set { Set(() => WorkHistoryList, ref _workHistoryList, value); }
        }

        private bool _showChildComponents;

        public bool ShowChildComponents
        {
            get { return _showChildComponents; }
            set
            {
                // Only an actual change reruns the closed work-order search, which then also sends
                // the component id as ParentComponentId.
                if (Set(() => ShowChildComponents, ref _showChildComponents, value))
                {
                    Search();
                }
            }
        }

        /// <summary>
        /// Shared by the rotation and defect sections, so it holds whichever of those loaded last;
        /// the closed work-order search does not update it.
        /// </summary>
        private int _count;

        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        /// <summary>
        /// Set only by the defect section: first the defect work-order total, then that total plus
        /// the component-related defect total once those rows are merged in.
        /// </summary>
        private int _totalRecords;

        public int TotalRecords
        {
            get { return _totalRecords; }
            set { Set(() => TotalRecords, ref _totalRecords, value); }
        }

        private List<MenuItem> _contextMenu;

        public List<MenuItem> ContextMenu
        {
            // Builds a fresh menu list on every read and keeps the latest one in the field so that
            // Cleanup can clear it.
            get { return _contextMenu = InitialiseContextMenu(); }
        }

        private WorkHistoryResponseViewModel _selectedWorkOrder;

        public WorkHistoryResponseViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
                {
                    // The view command's CanExecute depends on a selected row, so it is
                    // re-evaluated on each change; the null check avoids creating the command just
                    // to notify it.
                    if (_viewWorkOrderCommand != null)
                    {
                        _viewWorkOrderCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the defect work orders for the component; once they load, component-related
        /// defects are appended to the same collection.
        /// </summary>
        private DefectWorkOrderForComponentCollectionViewModel _defectWorkOrders;

        public DefectWorkOrderForComponentCollectionViewModel DefectWorkOrders
        {
            get { return _defectWorkOrders; }
            set { Set(() => DefectWorkOrders, ref _defectWorkOrders, value); }
        }

        private ComponentRelatedDefectsCollectionViewModel _componentRelatedDefects;

        public ComponentRelatedDefectsCollectionViewModel ComponentRelatedDefects
        {
            get { return _componentRelatedDefects; }
            set { Set(() => ComponentRelatedDefects, ref _componentRelatedDefects, value); }
        }

        /// <summary>
        /// UpdateVisibility writes the chosen flag through its backing field, which skips this
        /// setter, so the caller raises the property change itself.
        /// </summary>
        private bool _isScheduledSearch;

        public bool IsScheduledSearch
        {
            get { return _isScheduledSearch; }
            set { Set(() => IsScheduledSearch, ref _isScheduledSearch, value); }
        }

        private bool _isCompRotationSearch;

        public bool IsCompRotationSearch
        {
            get { return _isCompRotationSearch; }
            set { Set(() => IsCompRotationSearch, ref _isCompRotationSearch, value); }
        }

        private bool _isDefectSearch;

        public bool IsDefectSearch
        {
            get { return _isDefectSearch; }
            set { Set(() => IsDefectSearch, ref _isDefectSearch, value); }
        }

        private ComponentRotationScrollCollection _rotationList;

        public ComponentRotationScrollCollection RotationList
        {
            get { return _rotationList; }
            set { Set(() => RotationList, ref _rotationList, value); }
        }

        /// <summary>
        /// StartDate and EndDate bound the closed work-order and hotel defect history requests;
        /// CreateValidations makes both required and ordered.
        /// </summary>
        private DateTime? _startDate;

        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }

        private DateTime? _endDate;

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        private bool _isLinkedHazoccSearch;

        public bool IsLinkedHazoccSearch
        {
            get { return _isLinkedHazoccSearch; }
            set { Set(() => IsLinkedHazoccSearch, ref _isLinkedHazoccSearch, value); }
        }

        private ComponentLinkedHazoccEntityCollection _linkedHazoccs;

        public ComponentLinkedHazoccEntityCollection LinkedHazoccs
        {
            get { return _linkedHazoccs; }
            set { Set(() => LinkedHazoccs, ref _linkedHazoccs, value); }
        }

        private ComponentLinkedBreakInPassageEntityCollection _linkedBreakInPassages;

        public ComponentLinkedBreakInPassageEntityCollection LinkedBreakInPassages
        {
            get { return _linkedBreakInPassages; }
            set { Set(() => LinkedBreakInPassages, ref _linkedBreakInPassages, value); }
        }

        private bool _showHazoccOfChildComponent;

        public bool ShowHazoccOfChildComponent
        {
            get { return _showHazoccOfChildComponent; }
            set
            {
                if (Set(() => ShowHazoccOfChildComponent, ref _showHazoccOfChildComponent, value))
                {
                    // Reruns the linked hazocc search, so that ParentComponentId is set or cleared
                    // to match the new value.
                    SearchLinkedHazocc();
                }
            }
        }

        private HDMMaintenanceHistoryScrollCollection _hdmMaintenanceHistory;

        public HDMMaintenanceHistoryScrollCollection HDMMaintenanceHistory
        {
            get { return _hdmMaintenanceHistory; }
            set { Set(() => HDMMaintenanceHistory, ref _hdmMaintenanceHistory, value); }
        }

        private bool _showHDMMaintenanceChildHistory;

        public bool ShowHDMMaintenanceChildHistory
        {
            get { return _showHDMMaintenanceChildHistory; }
            set
            {
                if (Set(() => ShowHDMMaintenanceChildHistory, ref _showHDMMaintenanceChildHistory, value))
                {
                    // Any change reruns the hotel defect maintenance history search.
                    OnShowHDMMaintenanceChildHistoryChanged();
                }
            }
        }

        private bool _isHDMMaintenanceHistorySearch;
        public bool IsHDMMaintenanceHistorySearch
        {
            get
            {
                return _isHDMMaintenanceHistorySearch;
            }
            set
            {
                Set(() => IsHDMMaintenanceHistorySearch, ref _isHDMMaintenanceHistorySearch, value);
            }
        }

        private bool _isLinkedInspectionFindingSearch;
        /// <summary>
        /// Has no setter, so only UpdateVisibility changes it, through the field, and each writer
        /// announces the change by hand.
        /// </summary>
        public bool IsLinkedInspectionFindingSearch
        {
            get
            {
                return _isLinkedInspectionFindingSearch;
            }
        }

        private bool _showInspectionFindingOfChildComponent;
        public bool ShowInspectionFindingOfChildComponent
        {
            get
            {
                return _showInspectionFindingOfChildComponent;
            }
            set
            {
                if (Set(() => ShowInspectionFindingOfChildComponent, ref _showInspectionFindingOfChildComponent, value))
                {
                    // Reloads the findings with ParentComponentId set or cleared to match.
                    SearchLinkedInspectionFinding();
                }
            }
        }

        private SpecialisedObservableCollection<LinkedFindingForComponentResponseViewModel> _linkedInspectionFindings;

        public SpecialisedObservableCollection<LinkedFindingForComponentResponseViewModel> LinkedInspectionFindings
        {
            get { return _linkedInspectionFindings; }
            set { Set(() => LinkedInspectionFindings, ref _linkedInspectionFindings, value); }
        }

        private string _linkedHDMComponentId;
        /// <summary>
        /// Passed in at construction; ShowHDMComponentDetailsCommand opens the component with this
        /// id.
        /// </summary>
        public string LinkedHDMComponentId
        {
            get { return _linkedHDMComponentId; }
            set
            {
                Set(() => LinkedHDMComponentId, ref _linkedHDMComponentId, value);
            }
        }

        string linkedHDMComponentName;
        public string LinkedHDMComponentName
        {
            get
            {
                return linkedHDMComponentName;
            }
            set
            {
                Set(() => LinkedHDMComponentName, ref linkedHDMComponentName, value);
            }
        }

        private int _findingsCount;

        public int FindingsCount
        {
            get
            {
                // Recomputed on every read as the number of findings not hidden by the current
                // filter, and 0 when there is no collection. Example: five findings of which two
                // have a clear date, with filter key 1, give 2.
                return _findingsCount = LinkedInspectionFindings?.Count(x => !x.IsHidden) ?? 0; ;
            }
        }

        /// <summary>
        /// Keyed by the numeric key of each FindingsFilter member, with its description as the
        /// label; SetFilter builds it once.
        /// </summary>
        private Dictionary<int, string> _findingFilters;

        public Dictionary<int, string> FindingFilters
        {
            get
            {
                return _findingFilters;
            }
            set
            {
                Set(() => FindingFilters, ref _findingFilters, value);
            }
        }
        private KeyValuePair<int, string> _selectedFilter;

        public KeyValuePair<int, string> SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                // A new filter is applied straight away; choosing the same pair again does
                // nothing, because Set reports no change.
                if (Set(() => SelectedFilter, ref _selectedFilter, value))
                {
                    ToggleVisibilityBasedOnFilter(_selectedFilter);
                }
            }
        }

        /// <summary>
        /// Filled asynchronously by the check that the constructor starts, so it stays false until
        /// that call returns; SelectInspectionSection copies it into the findings child toggle.
        /// </summary>
        private bool _hasChildComponents;
        public bool HasChildComponents
        {
            get
            {
                return _hasChildComponents;
            }
            set
            {
                Set(() => HasChildComponents, ref _hasChildComponents, value);
            }
        }

        private bool _isLinkedBreakInPassageSearch;
        public bool IsLinkedBreakInPassageSearch
        {
            get
            {
                return _isLinkedBreakInPassageSearch;
            }
            set
            {
                Set(() => IsLinkedBreakInPassageSearch, ref _isLinkedBreakInPassageSearch, value);
            }
        }

        private RelayCommand _viewWorkOrderCommand;

        public RelayCommand ViewWorkOrderCommand
        {
            // Commands are built lazily on first read, and Cleanup sets them back to null.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder)); }
        }

        private RelayCommand _searchScheduledCommand;

        public RelayCommand SearchScheduledCommand
        {
            // Search calls Validate first, so this command does nothing while the dates are
            // invalid.
            get { return _searchScheduledCommand ?? (_searchScheduledCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _searchDefectCommand;

        public RelayCommand SearchDefectCommand
        {
            get { return _searchDefectCommand ?? (_searchDefectCommand = new RelayCommand(SearchDefect)); }
        }

        private RelayCommand _searchCompRotationCommand;

        public RelayCommand SearchCompRotationCommand
        {
            get { return _searchCompRotationCommand ?? (_searchCompRotationCommand = new RelayCommand(SearchCompRotation)); }
        }

        private RelayCommand _searchHazoccCommand;

        public RelayCommand SearchHazoccCommand
        {
            get { return _searchHazoccCommand ?? (_searchHazoccCommand = new RelayCommand(SearchLinkedHazocc)); }
        }

        private RelayCommand _searchHDMCommand;

        public RelayCommand SearchHDMCommand
        {
            get { return _searchHDMCommand ?? (_searchHDMCommand = new RelayCommand(SearchHDM)); }
        }

        private RelayCommand _searchInspectionFindingCommand;

        public RelayCommand SearchInspectionFindingCommand
        {
            get { return _searchInspectionFindingCommand ?? (_searchInspectionFindingCommand = new RelayCommand(SearchLinkedInspectionFinding)); }
        }

        private RelayCommand _showHDMComponentDetailsCommand;
        public RelayCommand ShowHDMComponentDetailsCommand
        {
            get { return _showHDMComponentDetailsCommand ?? (_showHDMComponentDetailsCommand = new RelayCommand(ShowHDMComponentDetails)); }
        }

        private RelayCommand _searchBreakInPassageCommand;

        public RelayCommand SearchBreakInPassageCommand
        {
            get { return _searchBreakInPassageCommand ?? (_searchBreakInPassageCommand = new RelayCommand(SearchBreakInPassage)); }
        }

        /// <summary>
        /// Starts the child-component check without awaiting it, so the instance is returned before
        /// HasChildComponents is known. IsScheduledSearch makes the closed work-order section the
        /// visible one, but its data loads only when Refresh runs Search.
        /// </summary>
        public MaintenanceHistorySubTabViewModel(INavigationContext navigationContext, string componentId, UserMenuItem selectedVessel, string linkedHdmComponentId,
            string linkedHdmComponentName) : base(navigationContext, "HISTORY", true, false)
        {
            _componentId = componentId;
            _selectedVessel = selectedVessel;
            _vesselId = _selectedVessel?.Identifier;
            Task task = GetChildComponents();

            IsScheduledSearch = true;
            Parameter = componentId;
            LinkedHDMComponentId = linkedHdmComponentId;
            LinkedHDMComponentName = linkedHdmComponentName;
        }

        /// <summary>
        /// Same as the main constructor, and also sets the tab title.
        /// </summary>
        public MaintenanceHistorySubTabViewModel(INavigationContext navigationContext, string componentId, UserMenuItem selectedVessel, string linkedHdmComponentId,
            string linkedHdmComponentName, string title)
            : this(navigationContext, componentId, selectedVessel, linkedHdmComponentId, linkedHdmComponentName)
        {
            Title = title;
        }

        /// <summary>
        /// Serves the designer: it uses a design navigation context and, only in design mode,
        /// supplies an empty history list with the closed work-order section selected.
        /// </summary>
        public MaintenanceHistorySubTabViewModel() : base(NavigationContext.DesignContext(), "HISTORY", true, false)
        {
            if (IsInDesignMode)
            {
                WorkHistoryList = new WorkHistoryScrollCollectionViewModel();
                IsScheduledSearch = true;
            }
        }

        public override void Refresh(object parameter)
        {
            // Both dates are built from year, month and day, so the time of day is dropped.
            // Example: if today is the 10th, EndDate is the 10th and StartDate is the 11th of the
            // month three months earlier, giving three months that count both ends.
            StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-3).AddDays(1);
            EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            SetFilter();
            // The rules must exist before Search runs, because Search stops when Validate fails.
            CreateValidations();

            Search();
        }

        /// <summary>
        /// Builds the list only once, converting each FindingsFilter key string to a number; the
        /// first entry later becomes the default filter in the findings search.
        /// </summary>
        private void SetFilter()
        {
            if (FindingFilters == null)
            {
                FindingFilters = new Dictionary<int, string>();
                foreach (FindingsFilter item in EnumsHelper.GetValues<FindingsFilter>())
                {
                    FindingFilters.Add(Convert.ToInt16(EnumsHelper.GetKeyValue(item)), EnumsHelper.GetDescription(item));
                }
            }
        }

        /// <summary>
        /// Opens the hotel defect manager's component editor for the linked HDM component, passing
        /// this tab's ID and the selected vessel.
        /// </summary>
        private void ShowHDMComponentDetails()
        {
            var id = LinkedHDMComponentId;

            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, null, id, null, _selectedVessel, null);
        }

        /// <summary>
        /// Both dates are required, and StartDate may not be later than EndDate; each rule compares
        /// against the other property, so an equal pair passes both. Example: a start one day after
        /// the end fails both rules. A comparison of DateTime? against null is false, so a cleared
        /// date reports only its blank message.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => StartDate, () =>
            {
                if (StartDate == null)
                {
                    return "From date cannot be blank";
                }
                if (StartDate > EndDate)
                {
                    return "From value cannot be greater than or equal to To value.";
                }

                return string.Empty;
            });
            AddPropertyValidation(() => EndDate, () =>
            {
                if (EndDate == null)
                {
                    return "To date cannot be blank";
                }
                if (EndDate < StartDate)
                {
                    return "To Date should be greater than or equal to From Date";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Shows the rotation section and starts the rotation load without awaiting it.
        /// </summary>
        private void SearchCompRotation()
        {
            UpdateVisibility(ref _isCompRotationSearch);

            RaisePropertyChanged(() => IsCompRotationSearch);
            Task task = GetRotationList();
        }

        /// <summary>
        /// Creates a new rotation collection on every call, gives it the request for this vessel
        /// and component, and refreshes it. Nothing is loaded when the vessel id is blank. Count
        /// reads ItemsCount directly after Refresh is called.
        /// </summary>
        private async Task GetRotationList()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                RotationList = new ComponentRotationScrollCollection(NavigationContext);
                RotationList.GetRequestForComponetListing(_vesselId, _componentId);
                RotationList.Refresh();
                if (RotationList == null)
                {
                    RotationList = new ComponentRotationScrollCollection(NavigationContext);
                }
                Count = RotationList.ItemsCount;
            }
        }

        /// <summary>
        /// Shows the defect section and refreshes the defect work orders with status Ready for this
        /// component. The collection is created once, with the child-component flag and vessel name
        /// as they are at that moment; later calls reuse it and reset only Status and ComponentId.
        /// Its completion hook, InitialiseComponentRelatedDefects, starts the second load.
        /// </summary>
        private void SearchDefect()
        {
            UpdateVisibility(ref _isDefectSearch);

            RaisePropertyChanged(() => IsDefectSearch);
            if (DefectWorkOrders == null)
            {
                DefectWorkOrders = new DefectWorkOrderForComponentCollectionViewModel(NavigationContext, _vesselId, _selectedVessel.DisplayText, ShowChildComponents)
                {
                    OnRefreshComplete = InitialiseComponentRelatedDefects
                };
            }
            DefectWorkOrders.Status = new List<string>() { EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Ready) };
            DefectWorkOrders.ComponentId = _componentId;
            DefectWorkOrders.Refresh();
        }

        /// <summary>
        /// Second step of the defect load: records the defect work-order totals, then refreshes the
        /// component-related defect collection (created once) for this vessel and component. Its
        /// completion hook, TransformComponentRelatedDefects, merges the results back.
        /// </summary>
        private void InitialiseComponentRelatedDefects()
        {
            TotalRecords = DefectWorkOrders.TotalRecords.GetValueOrDefault();
            Count = DefectWorkOrders.ItemsCount;

            if (ComponentRelatedDefects == null)
            {
                ComponentRelatedDefects = new ComponentRelatedDefectsCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = TransformComponentRelatedDefects
                };
            }
            RelatedDefectListRequest request = new RelatedDefectListRequest()
            {
                VesselId = _vesselId,
                ComponentId = _componentId
            };

            ComponentRelatedDefects.RefreshCollection(request);
        }

        /// <summary>
        /// Final step: wraps each component-related defect as a work-basket row flagged
        /// IsComponentRelatedDefect and appends it to DefectWorkOrders, so both kinds share one
        /// list. TotalRecords becomes the sum of the two totals, with a missing total counted as 0;
        /// for example, 12 work orders and 3 related defects give 15. With no related defects, the
        /// totals from the previous step stay.
        /// </summary>
        private void TransformComponentRelatedDefects()
        {
            if (ComponentRelatedDefects != null && ComponentRelatedDefects.Any())
            {
                DefectWorkOrders.AddRange(ComponentRelatedDefects.Select(x =>
                {
                    var item = new DefectWorkBasketResponseViewModel(new DefectWorkBasketResponse()
                    {
                        DwoId = x.DwoId,
                        DefectNumber = x.DefectNumber,
                        DefectName = x.DefectName,
                        Category = x.Category,
                        SiteTypeDescription = x.SiteTypeDescription,
                        RequisitionCount = x.RequisitionCount,
                        StatusId = x.StatusId,
                        Status = x.Status,
                        StatusDescription = x.StatusDescription,
                        Priority = x.Priority,
                        ProjectDescription = x.ProjectDescription,
                        AccountCode = x.AccountCode,
                        GuaranteeClaimCode = x.GuaranteeClaimCode,
                        EstimatedCompleteDate = x.EstimatedCompleteDate,
                        ActualCompleteDate = x.ActualCompleteDate,
                        IsCritical = x.IsCritical,
                        YardGuaranteeClaimNumber = x.YardGuaranteeClaimNumber,
                        GuaranteeClaimRequired = x.GuaranteeClaimRequired,
                        OriginalDueDate = x.OriginalDueDate
                    }, NavigationContext)
                    {
                        // The vessel id comes from the related-defect row itself, not from the
                        // tab's vessel.
                        VesselId = x.VesselId,
                        IsComponentRelatedDefect = true
                    };
                    return item;
                }));
                TotalRecords = DefectWorkOrders.TotalRecords.GetValueOrDefault() + ComponentRelatedDefects.TotalRecords.GetValueOrDefault();
                Count = DefectWorkOrders.ItemsCount;
            }
        }

        /// <summary>
        /// Stops before changing the visible section if the date validations fail. An existing list
        /// is cleaned and emptied rather than replaced, and the load then runs without being
        /// awaited.
        /// </summary>
        private void Search()
        {
            if (!Validate())
            {
                return;
            }
            UpdateVisibility(ref _isScheduledSearch);

            RaisePropertyChanged(() => IsScheduledSearch);
            if (WorkHistoryList == null)
            {
                WorkHistoryList = new WorkHistoryScrollCollectionViewModel(NavigationContext);
            }
            else
            {
                WorkHistoryList.CleanupItems();
                WorkHistoryList.Clear();
            }

            WorkHistoryList.SelectedVessel = _selectedVessel;
            Task task = GetWorkOrderHistoryListing();
        }

        /// <summary>
        /// Pages through all closed work orders in the date range, 2000 per request, and collects
        /// them before anything is added to the list. The loop runs the first request while the
        /// page count is unknown, then takes TotalPages from that first response. Example: a first
        /// response that reports 3 pages leads to requests for pages 1, 2 and 3, and the loop stops
        /// when PageNumber reaches 4. Cancellation ends the loop quietly, and the collected rows
        /// are then discarded.
        /// </summary>
        private async Task GetWorkOrderHistoryListing()
        {
            // The token slot belongs to the base class and is shared with the findings load and
            // the child-component check, so each of them starts by releasing the token currently
            // held.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var workOrderHistory = new List<WorkHistoryResponse>();

            int? totalPages = null;

            var workHistoryRequest = new WorkHistoryRequest()
            {
                VesselId = this._vesselId,
                ComponentId = this._componentId,
                ParentComponentId = (ShowChildComponents ? _componentId : null),
                FromDate = StartDate,
                ToDate = EndDate
            };

            int pageNumber = 1;

            var pageRequest = new PagedRequest()
            {
                PageNumber = pageNumber,
                PageSize = 2000
            };
            AddIsBusy();
            try
            {
                // The loop also stops when the vessel id is blank, so no request is sent without a
                // vessel.
                while (workHistoryRequest != null && !string.IsNullOrWhiteSpace(workHistoryRequest.VesselId) &&
                       (!totalPages.HasValue || (pageRequest.PageNumber <= totalPages)) && !token.IsCancellationRequested)
                {
                    workHistoryRequest.PageNumber = pageRequest.PageNumber;
                    workHistoryRequest.PageSize = pageRequest.PageSize;

                    PagedResponse<List<WorkHistoryResponse>> result =
                        await VMService.DataService.VesselPMSService.GetClosedWorkOrderHistory(workHistoryRequest, token);
                    if (result != null && result.Result != null)
                    {
                        workOrderHistory.AddRange(result.Result);
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            // Only the first page's totals are kept; later pages do not change the
                            // page count.
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null response sets the page count to 0, which no page number
                        // satisfies, so the loop ends.
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Rows are added only when there are results and the search was not cancelled;
            // otherwise the list that Search emptied stays empty.
            if (workOrderHistory != null && workOrderHistory.Any() && !token.IsCancellationRequested)
            {
                // Sorted newest closure first, so the first row, which is selected below, is the
                // latest closed work order.
                workOrderHistory = workOrderHistory.OrderByDescending(x => x.WOClosedDate).ToList();
                workOrderHistory.ForEach(x =>
                {
                    // An interval whose part before the first slash is blank is cleared. Example:
                    // "/Days" and " /Days" become null, while "30/Days" is kept.
                    if (!string.IsNullOrWhiteSpace(x.Interval) && x.Interval.Contains('/') &&
                        string.IsNullOrWhiteSpace(x.Interval.Split('/')[0]))
                    {
                        x.Interval = null;
                    }
                });

                WorkHistoryList.AddRange(workOrderHistory.Select(x =>
                    new WorkHistoryResponseViewModel(x, NavigationContext)));
                WorkHistoryList.SelectedItem = WorkHistoryList.FirstOrDefault();
            }

        }

        /// <summary>
        /// The menu has a single entry bound to ViewWorkOrderCommand, so it is disabled while no
        /// row is selected.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View WO Detail",
                    Command = ViewWorkOrderCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                }
            };
        }

        private bool CanNavigateViewWorkOrder()
        {
            return SelectedWorkOrder != null;
        }

        /// <summary>
        /// Sends the selected row to one of three views. A defect-indicated row that has a defect
        /// work order id, with a known vessel, opens the defect history. A rounds-indicated row
        /// opens the rounds history dialog. Any other row opens the work history detail with the
        /// ids gathered below, which stay null when nothing is selected.
        /// </summary>
        private void NavigateViewWorkOrder()
        {
            string jobId = null;
            string workOrderId = null;
            string wohId = null;
            string stId = null;
            string componetId = null;
            string dwoId = null;
            string workOrderIndicationId = null;

            if (SelectedWorkOrder != null)
            {
                jobId = SelectedWorkOrder.JobId;
                workOrderId = SelectedWorkOrder.WorkOrderId;
                wohId = SelectedWorkOrder.WorkOrderHistoryId;
                stId = SelectedWorkOrder.ScheduleTaskId;
                componetId = SelectedWorkOrder.ComponentId;
                dwoId = SelectedWorkOrder.DefectWorkOrderId;
                workOrderIndicationId = SelectedWorkOrder.WorkOrderIndicationId;
            }

            // A defect-indicated row without a vessel or without a defect work order id falls
            // through to the checks below.
            if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(workOrderIndicationId) &&
                workOrderIndicationId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect) && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateDefectHistory(NavigationContext, _vesselId,
                    _selectedVessel.DisplayText, VMService.ModuleService.GlobalSettings.DefectFormName,
                    dwoId, false);
            }
            else if (workOrderIndicationId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(NavigationContext, _selectedVessel, workOrderId, wohId, stId, componetId,
                    jobId);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, _selectedVessel, workOrderId, wohId, stId, componetId, jobId);
            }

        }

        /// <summary>
        /// Shows the hazocc section and reloads the linked hazoccs. The collection is created once
        /// and cleaned before each reload, and the request sends the component as parent only when
        /// child hazoccs are requested.
        /// </summary>
        void SearchLinkedHazocc()
        {
            UpdateVisibility(ref _isLinkedHazoccSearch);

            RaisePropertyChanged(() => IsLinkedHazoccSearch);
            var request = new LinkedHazoccForComponentRequest()
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                ParentComponentId = ShowHazoccOfChildComponent ? _componentId : null

            };
            if (LinkedHazoccs == null)
            {
                LinkedHazoccs = new ComponentLinkedHazoccEntityCollection(NavigationContext, _vesselId);
            }
            else
            {
                LinkedHazoccs.Cleanup();
            }
          
            LinkedHazoccs.RefreshLinkedHazocc(request);
        }

        /// <summary>
        /// Shows the hotel defect history section and refreshes it with the vessel, the component
        /// and the current date range. Unlike Search, it does not check the date validations first.
        /// </summary>
        void SearchHDM()
        {
            UpdateVisibility(ref _isHDMMaintenanceHistorySearch);
            RaisePropertyChanged(() => IsHDMMaintenanceHistorySearch);
            InitialiseHDMMaintenanceHistory();

            if (_hdmMaintenanceHistory != null)
            {
                var request = new HotelDefectMaintenanceHistoryRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    FromDate = _startDate,
                    ToDate = _endDate
                };

                _hdmMaintenanceHistory.SetParameters(request);
                _hdmMaintenanceHistory.Refresh();
            }
        }

        private void OnShowHDMMaintenanceChildHistoryChanged()
        {
            SearchHDM();
        }
        /// <summary>
        /// Creates the hotel defect history collection once, for this vessel and tab ID; later
        /// searches reuse it and only reset its parameters.
        /// </summary>
        void InitialiseHDMMaintenanceHistory()
        {
            if (_hdmMaintenanceHistory == null)
            {
                HDMMaintenanceHistory = new HDMMaintenanceHistoryScrollCollection(NavigationContext, _vesselId, null, ID, true);
            }
        }

        /// <summary>
        /// Makes one section visible: it clears every section flag, raising a change for each, then
        /// sets the chosen flag through its reference. Setting it through the reference skips
        /// notification, so each caller raises that flag's property change. Example:
        /// UpdateVisibility(ref _isDefectSearch) leaves only IsDefectSearch true.
        /// </summary>
        void UpdateVisibility(ref bool source)
        {
            IsHDMMaintenanceHistorySearch = false;
            IsLinkedHazoccSearch = false;
            IsScheduledSearch = false;
            IsDefectSearch = false;
            IsCompRotationSearch = false;
            IsLinkedBreakInPassageSearch = false;
            // The findings flag has no setter, so it is cleared through its field and announced by
            // hand.
            _isLinkedInspectionFindingSearch = false;
            RaisePropertyChanged(() => IsLinkedInspectionFindingSearch);
            source = true;
        }

        /// <summary>
        /// Shows the findings section and starts the findings load without awaiting it.
        /// </summary>
        void SearchLinkedInspectionFinding()
        {
            UpdateVisibility(ref _isLinkedInspectionFindingSearch);

            RaisePropertyChanged(() => IsLinkedInspectionFindingSearch);
            Task task = SearchLinkedInspectionFindingAsync();
        }

        /// <summary>
        /// Loads the findings for the component and rebuilds the list. The old collection is reset
        /// and dropped first, so FindingsCount reads 0 while the call runs. It stays 0 when nothing
        /// comes back, because an empty or cancelled result leaves the collection null. Each new
        /// row carries the vessel id and vessel name.
        /// </summary>
        private async Task SearchLinkedInspectionFindingAsync()
        {
            if (LinkedInspectionFindings != null)
            {
                LinkedInspectionFindings.Reset();
                LinkedInspectionFindings = null;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            var request = new LinkedFindingForComponentRequest()
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                ParentComponentId = ShowInspectionFindingOfChildComponent ? _componentId : null

            };
            List<LinkedFindingForComponentResponse> inspectionFindings = null;
            try
            {
                inspectionFindings = await VMService.DataService.VesselPMSService.GetLinkedInspectionFindingsForComponent(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (inspectionFindings != null && inspectionFindings.Any())
            {
                LinkedInspectionFindings = new SpecialisedObservableCollection<LinkedFindingForComponentResponseViewModel>(NavigationContext,
                    inspectionFindings.Select(x =>
                        new LinkedFindingForComponentResponseViewModel(x, NavigationContext)
                        {
                            VesselId = _vesselId,
                            VesselName = _selectedVessel?.DisplayText
                        }));
            }
            // With no filter chosen yet, SelectedFilter is the default pair, whose Value is null,
            // so the first filter entry becomes the default and its setter applies it.
            if (FindingFilters != null && SelectedFilter.Value == null)
            {
                SelectedFilter = FindingFilters.First();
            }
            // Applied again here because the setter does not run when the filter is unchanged, and
            // the new rows would otherwise keep their initial IsHidden values.
            ToggleVisibilityBasedOnFilter(_selectedFilter);
        }

        /// <summary>
        /// Shows or hides each finding by filter key, then announces the new FindingsCount. Key 0
        /// shows all findings, 1 shows those with a clear date, 2 shows those with a due date and
        /// no clear date, and 3 shows those without a clear date that were due before today.
        /// Example: a finding due yesterday and not cleared is shown under keys 2 and 3 and hidden
        /// under key 1. Nothing changes when the list is null or empty. The parameter hides the
        /// field of the same name.
        /// </summary>
        public void ToggleVisibilityBasedOnFilter(KeyValuePair<int, string> _selectedFilter)
        {
            if (LinkedInspectionFindings != null &&
                LinkedInspectionFindings.Any())
            {
                switch (_selectedFilter.Key)
                {
                    case 0:
                        LinkedInspectionFindings.ForEach(x => x.IsHidden = false);
                        break;
                    case 1:
                        LinkedInspectionFindings.ForEach(x =>
                        {
                            if (x.FindingClearDate != null)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                    case 2:
                        LinkedInspectionFindings.ForEach(x =>
                        {
                            if (x.FindingDueDate != null && x.FindingClearDate == null)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                    case 3:
                        LinkedInspectionFindings.ForEach(x =>
                        {
                            // Equals(null) on a nullable is true only when it has no value, so
                            // this condition requires a due date.
                            if (!x.FindingDueDate.Equals(null) && x.FindingDueDate < System.DateTime.Today && !x.FindingClearDate.HasValue)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                }
                RaisePropertyChanged(() => FindingsCount);
            }
        }

        /// <summary>
        /// This opens the findings section on Outstanding, and includes child components
        /// whenever the component has any. If that changes ShowInspectionFindingOfChildComponent,
        /// its setter starts a search too. The search below then releases that first one's token.
        /// </summary>
        public void SelectInspectionSection()
        {
            if (FindingFilters != null)
            {
                // The key is matched by comparing its string form with the Outstanding key; if
                // nothing matches, FirstOrDefault returns the default pair.
                SelectedFilter = FindingFilters.FirstOrDefault(x => x.Key.ToString() == EnumsHelper.GetKeyValue(FindingsFilter.Outstanding));

            }

            UpdateVisibility(ref _isLinkedInspectionFindingSearch);
            RaisePropertyChanged(() => IsLinkedInspectionFindingSearch);

            ShowInspectionFindingOfChildComponent = HasChildComponents;

            Task task = SearchLinkedInspectionFindingAsync();
        }

        /// <summary>
        /// Asks the vessel service whether the component has children and stores the answer in
        /// HasChildComponents; if either id is blank, the flag stays false. The request is given a
        /// default token, so nothing can cancel it.
        /// </summary>
        private async Task GetChildComponents()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = default(CancellationToken);

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) &&
                    !string.IsNullOrWhiteSpace(_componentId))
                {
                    IVesselServiceCoreAPI vesselService = VMService.DataService.VesselServiceCoreAPI;
                    var request = new CheckIfChildComponentsExistRequest();
                    request.VesselId = _vesselId;
                    request.ComponentId = _componentId;
                    HasChildComponents = await vesselService.CheckIfChildComponentsExist(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Shows the break-in-passage section and starts its load.
        /// </summary>
        void SearchBreakInPassage()
        {
            UpdateVisibility(ref _isLinkedBreakInPassageSearch);
            RaisePropertyChanged(() => IsLinkedBreakInPassageSearch);
            Task task = SearchLinkedBreakInPassageAsync();
        }

        /// <summary>
        /// Sends the component id as PtrId. The collection is created once and cleaned before each
        /// reload, and it sends the request itself.
        /// </summary>
        private async Task SearchLinkedBreakInPassageAsync()
        {
            var request = new LinkedBreakInPassageWithComponentRequest()
            {
                VesselId = _vesselId,
                PtrId = _componentId,
            };

            if (LinkedBreakInPassages == null)
            {
                LinkedBreakInPassages = new ComponentLinkedBreakInPassageEntityCollection(NavigationContext, _vesselId);
            }
            else
            {
                LinkedBreakInPassages.Cleanup();
            }

            LinkedBreakInPassages.RefreshLinkedBreakInpassage(request);
        }

        /// <summary>
        /// Cleans up each child collection and drops the commands, the menu and the filter list,
        /// then runs base.Cleanup last. A command set to null here is rebuilt by its getter if it
        /// is read again.
        /// </summary>
        public override void Cleanup()
        {
            if (WorkHistoryList != null)
            {
                WorkHistoryList.Cleanup();
                WorkHistoryList = null;
            }

            if (_viewWorkOrderCommand != null)
            {
                _viewWorkOrderCommand = null;
            }

            if (_searchScheduledCommand != null)
            {
                _searchScheduledCommand = null;
            }

            if (_searchDefectCommand != null)
            {
                _searchDefectCommand = null;
            }

            if (_searchCompRotationCommand != null)
            {
                _searchCompRotationCommand = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_linkedHazoccs != null)
            {
                _linkedHazoccs.Cleanup();
                _linkedHazoccs = null;
            }

            if (_hdmMaintenanceHistory != null)
            {
                _hdmMaintenanceHistory.Cleanup();
                _hdmMaintenanceHistory = null;
            }

            if (_linkedInspectionFindings != null)
            {
                _linkedInspectionFindings.Cleanup();
                _linkedInspectionFindings = null;
            }
            if (ComponentRelatedDefects != null)
            {
                ComponentRelatedDefects.Cleanup();
                ComponentRelatedDefects = null;
            }
            if (_findingFilters != null)
            {
                _findingFilters = null;
            }

            if (_linkedBreakInPassages != null)
            {
                _linkedBreakInPassages.Cleanup();
                _linkedBreakInPassages = null;
            }

            _searchHazoccCommand = null;
            _searchHDMCommand = null;
            _searchInspectionFindingCommand = null;
            _showHDMComponentDetailsCommand = null;
            _searchBreakInPassageCommand = null;

            base.Cleanup();
        }
    }
}
