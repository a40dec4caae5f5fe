/*
 * Drives the inspection search step of a link-finding wizard for one vessel: the user filters that
 * vessel's inspections by date range and type, picks one result, and the step passes it on to
 * later steps. The constructor seeds a six-month range ending today and starts loading in the
 * background. InitLookupsAndDropdowns builds the result collection and wires its callbacks, and
 * GetInspectionTypes loads the types before the first search runs. GetInspections builds a filter
 * request and hands it to the collection, whose completion callback RefreshComplete marks the
 * search done. Moving on needs a finished search and a selected row, and GoNext and SetSharedData
 * copy that row's data into SharedData.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;


namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class CommonSearchInspectionWizardStepViewModel : WizardStepViewModel<CommonViewNavigationParameter>
    {
        /// <summary>
        /// Backing field of InspectionType, the optional type filter for the search.
        /// </summary>
        private InspectionTypeDetailResponse _inspectionType;

        #region Private

        /// <summary>
        /// Vessel taken from the start parameter; it scopes the type lookup, the result collection,
        /// the search request and both navigations.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// False from the start of each search until RefreshComplete runs, and reset by Clear;
        /// CanGoNext needs it true, so results from a superseded or cleared search can't be carried
        /// forward.
        /// </summary>
        private bool _isSearchDone;

        /// <summary>
        /// True only while Clear is running.
        /// </summary>
        private bool _isClearAllFields;

        /// <summary>
        /// Passed both to SearchOrder and to the closed-inspection visibility toggle in
        /// RefreshComplete.
        /// </summary>
        private InspectionTypeEnum _selectedInspectionType;
        #endregion


        #region public
        
        public CommonSearchInspectionWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonViewNavigationParameter startParam, int index) : base(navigationContext, "Search Inspection", raiseCommandChanges, startParam, index)
        {
            // With a null start parameter nothing is set and no data is loaded, so the dates stay
            // null and the step can neither search nor go next.
            if (startParam != null)
            {
                StartParam = startParam;
                _vesselId = startParam.VesselId;

                // Rebuilding from year, month and day drops the time of day, giving midnight today
                // as the upper bound.
                _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                _fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // AddMonths keeps the day of month unless the month six back is shorter, in which
                // case it uses that month's last day. The fields are set directly, so the two
                // RaisePropertyChanged calls below are what update the view.
                _fromDate = _fromDate.Value.AddMonths(-6);

                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);

                // The task is not awaited, so the constructor returns before the inspection types
                // and the first search finish. An exception thrown in InitialiseData goes to the
                // error handling service, which logs it and alerts the user.
                InitialiseData().FireAndForgetSafeAsync(VMService.ErrorHandlingService);
            }
        }

        /// <summary>
        /// A new selection changes whether the wizard can move on.
        /// </summary>
        private void RaiseSelectedItemChanges()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Stores the selected inspection as the wizard's shared object; does nothing if there is
        /// no collection, no selection or no shared data.
        /// </summary>
        public void SetSharedData()
        {
            if (this.InspectionDetails != null && this.InspectionDetails.SelectedItem != null && this.SharedData != null)
            {
                this.SharedData.SharedObject = InspectionDetails.SelectedItem;
            }
        }

        /// <summary>
        /// Opens the chosen inspection in the inspection module, passing its date as both start and
        /// end of the range and the current vessel as the menu item.
        /// </summary>
        private void ViewInspection(VesselInspectionItemViewModel viewObj)
        {
            var param = new InspectionsStartParameters(viewObj.InspectionDate, viewObj.InspectionDate, _vesselId, viewObj.InspectionId, InspectionsFilter.None, new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId }, "", "");
            param.InspectionId = viewObj.InspectionId;
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(param);
        }

        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// Each command is created on first access and reused, so every binding shares one
        /// instance.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearch is the can-execute check, so the command is enabled only with both
                // dates set and a dirty navigation context.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }


        /// <summary>
        /// Next stays disabled until a search has finished and a row is selected; starting a new
        /// search or Clear turns it off again.
        /// </summary>
        public override bool CanGoNext()
        {
            return _isSearchDone && InspectionDetails != null && InspectionDetails.SelectedItem != null;
        }

        /// <summary>
        /// Records the selected inspection's version number for later steps before the base class
        /// advances; with no selection the shared value is left as it was.
        /// </summary>
        public override void GoNext()
        {
            if (this.InspectionDetails != null && this.InspectionDetails.SelectedItem != null && this.SharedData != null)
            {
                this.SharedData.InspectionVersionNo = InspectionDetails.SelectedItem.InspectionVersion;
            }
            base.GoNext();
        }

        private RelayCommand<VesselInspectionItemViewModel> _viewInspectionCommand;
        public RelayCommand<VesselInspectionItemViewModel> ViewInspectionCommand
        {
            get
            {
                return _viewInspectionCommand ?? (_viewInspectionCommand = new RelayCommand<VesselInspectionItemViewModel>(ViewInspection));
            }
        }

        /// <summary>
        /// Types are loaded before the first search so that a type preselected in
        /// GetInspectionTypes already filters the first result set. This first search calls
        /// GetInspections directly and so skips the CanSearch check.
        /// </summary>
        private async Task InitialiseData()
        {
           
                await InitLookupsAndDropdowns();

                IsAllSelected = true;
                GetInspections();
            
        }

        /// <summary>
        /// Nulling both dates and clearing the dirty flag makes CanSearch false until dates are set
        /// again and the step is marked dirty.
        /// </summary>
        private void Clear()
        {
            FromDate = null;
            ToDate = null;
            // When the step is reached from a defect, the preselected inspection type is kept.
            if (!IsFromDefect)
            {
                InspectionType = null;
            }
            _isClearAllFields = true;
            ClearStepIsDirty();
            _isSearchDone = false;
            // Makes the wizard re-read CanGoNext, which is now false.
            RaiseCommandChanges();
            _isClearAllFields = false;
        }

        private bool CanSearch()
        {
            // Both dates are required, and the navigation context must be dirty, so a search only
            // runs after something has marked the step changed.
            return NavigationContext != null && NavigationContext.IsDirty && FromDate != null && ToDate != null;
        }

        public void Search()
        {
            // Search is public and may be called outside the command, so the same check is
            // repeated here.
            if (CanSearch())
            {
                GetInspections();
            }
        }
       
        private async Task GetInspectionTypes()
        {
            // The busy counter is released in finally, so a failed or cancelled request doesn't
            // leave the step marked busy.
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            try
            {
                // A cancelled request is swallowed and leaves AllInspectionTypes as it was; any
                // other exception passes out after the finally block.
                AllInspectionTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest { Ves_Id = _vesselId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (AllInspectionTypes != null)
            {
                if (IsFromDefect)
                {
                    // FirstOrDefault yields null when no type has this id, which leaves the search
                    // unfiltered by type.
                    InspectionType = AllInspectionTypes.FirstOrDefault(x => x.InspectiontypeId == "18");
                }
            }
        }

        /// <summary>
        /// Null until the type lookup returns, and null again after Cleanup.
        /// </summary>
        private List<InspectionTypeDetailResponse> _allInspectionTypes;

        private void GetInspections()
        {
            // Next is disabled first so an old selection can't be used while the new results load.
            _isSearchDone = false;
            RaiseCommandChanges();

            if (InspectionDetails != null)
            {
                if (InspectionDetails.Any())
                {
                    // Existing rows get their own cleanup before the list is emptied.
                    InspectionDetails.CleanupItems();
                    InspectionDetails.Clear();
                }
            }

            var filterRequest = new InspectionsOverviewForVesselsRequest();
            filterRequest.MenuType = "";
            filterRequest.VesselId = _vesselId;
            // With no type chosen the id list is null rather than empty.
            filterRequest.InspectionTypeIds = InspectionType != null ? new List<string> { InspectionType.InspectiontypeId } : null;
            filterRequest.InspectionsFilter = InspectionsFilter.None;
            filterRequest.InspectionFindingTypes = new List<string>() { };

            // Truncating to midnight removes any time of day set from the view; writing the fields
            // directly raises no property change.
            if (_fromDate.HasValue)
            {
                _fromDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, _fromDate.Value.Day);
            }
            if (_toDate.HasValue)
            {
                _toDate = new DateTime(_toDate.Value.Year, _toDate.Value.Month, _toDate.Value.Day);
            }

            filterRequest.IsFindingOutstanding = true;
            filterRequest.IsFindingOverdue = true;
            // Pending-closure and closed inspections are both included or both excluded, following
            // the start parameter.
            filterRequest.IsPendingClosure = _startParam.ShowClosedInspections;
            filterRequest.IsClosed = _startParam.ShowClosedInspections;
            filterRequest.IsAllSelected = false;
            filterRequest.StartDate = _fromDate;
            filterRequest.EndDate = _toDate;
            filterRequest.IsAtPort = false;
            filterRequest.IsAtSea = false;
            filterRequest.InDays = 0;
            filterRequest.IsDue = false;
            filterRequest.IsOverdue = false;


            // Results arrive through the collection, and _isSearchDone turns true only when it
            // calls RefreshComplete. This line needs InspectionDetails, which
            // InitLookupsAndDropdowns creates.
            InspectionDetails.SearchOrder(filterRequest, _selectedInspectionType);
        }

        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _componentDetailVisible;
        private bool _isFromDefect;
        private DefectDetail _defectAttribute;
        private string _systemAreaPath;
        private ComponentSearchResponseViewModel _componentDetails;
        private InspectionTypeDetailResponse _inspectiontype;
        private CommonViewNavigationParameter _startParam;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private LinkInspectionDetailsScrollCollection _inspectionDetails;
        private bool _isAllSelected;
        private bool _isOpenSelected;
        private bool _isClosedSelected;

        /// <summary>
        /// Marks the navigation context dirty at most once, as CanSearch requires, and asks
        /// SearchCommand to re-check whether it can run; reading SearchCommand creates the command
        /// if needed.
        /// </summary>
        private void AddConditionalIsDirty()
        {
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task InitLookupsAndDropdowns()
        {
            // The collection is created before the types load, so it and its callbacks exist by
            // the time InitialiseData runs the first search.
            InspectionDetails = new LinkInspectionDetailsScrollCollection(this.NavigationContext, _vesselId);
            // Selection changes refresh the wizard commands, and finished loads report back
            // through RefreshComplete.
            InspectionDetails.SelectedItemChanged = RaiseSelectedItemChanges;
            InspectionDetails.OnRefreshComplete = RefreshComplete;
            await GetInspectionTypes();
        }

        private void RefreshComplete()
        {
            _isSearchDone = true;
            // Row visibility is adjusted only when closed inspections are shown, and only after
            // the data has arrived; the command refresh then lets Next enable once a row is
            // selected.
            if (_startParam.ShowClosedInspections) InspectionDetails.ToggleVisibilityBasedOnFilter(_selectedInspectionType);
            RaiseCommandChanges();
        }

        private void NavigateVessel()
        {
            // Without a vessel id the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        private void NavigateComponentDetail()
        {
            var vessel = new UserMenuItem()
            {
                Identifier = VesselHeaderDetail?.Id,
                DisplayText = VesselHeaderDetail?.Name,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            // DefectAttribute and its HeaderDetail are read without a null check, so they must be
            // set before this command runs; a missing vessel header only leaves the menu item's id
            // and name null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _defectAttribute.HeaderDetail.PtrId, _defectAttribute.HeaderDetail.PgrId, _defectAttribute.HeaderDetail.ParentComponentId, vessel, null, true, false, false, null, false);
        }

        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Drops the type selection and list, runs the result collection's own Cleanup before
        /// releasing it, then lets the base class clean up. After this GetInspections can't run
        /// until InspectionDetails is rebuilt.
        /// </summary>
        public override void Cleanup()
        {
            if (InspectionType != null)
            {
                InspectionType = null;
            }
            if (AllInspectionTypes != null)
            {
                AllInspectionTypes.Clear();
                AllInspectionTypes = null;
            }
            if (InspectionDetails != null)
            {
                InspectionDetails.Cleanup();
                InspectionDetails = null;
            }

            base.Cleanup();
        }
        #endregion

        public List<InspectionTypeDetailResponse> AllInspectionTypes
        {
            get { return _allInspectionTypes; }
            set
            {
                _allInspectionTypes = value;
                RaisePropertyChanged(() => AllInspectionTypes);
            }
        }

        /// <summary>
        /// Null disables search through CanSearch; GetInspections truncates the value to midnight
        /// before sending it.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Same rules as FromDate; it becomes the request's EndDate.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        /// <summary>
        /// When true, GetInspectionTypes preselects a fixed inspection type and Clear leaves it in
        /// place.
        /// </summary>
        public bool IsFromDefect
        {
            get { return _isFromDefect; }
            set
            {
                _isFromDefect = value;
                RaisePropertyChanged(() => IsFromDefect);
            }
        }

        public CommonViewNavigationParameter StartParam
        {
            get { return _startParam; }
            set
            {
                _startParam = value;
                RaisePropertyChanged(() => StartParam);
            }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        /// <summary>
        /// Set in InitLookupsAndDropdowns and null after Cleanup.
        /// </summary>
        public LinkInspectionDetailsScrollCollection InspectionDetails
        {
            get { return _inspectionDetails; }
            set
            {
                _inspectionDetails = value;
                RaisePropertyChanged(() => InspectionDetails);
            }
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                _isAllSelected = value;
                RaisePropertyChanged(() => IsAllSelected);
            }
        }

        public bool ComponentDetailVisible
        {
            get { return _componentDetailVisible; }
            set
            {
                _componentDetailVisible = value;
                RaisePropertyChanged(() => ComponentDetailVisible);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                _componentDetails = value;
                RaisePropertyChanged(() => ComponentDetails);
            }
        }

        public DefectDetail DefectAttribute
        {
            get { return _defectAttribute; }
            set
            {
                _defectAttribute = value;
                RaisePropertyChanged(() => DefectAttribute);
            }
        }

        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                _systemAreaPath = value;
                RaisePropertyChanged(() => SystemAreaPath);
            }
        }

        /// <summary>
        /// Null means the search is not filtered by type.
        /// </summary>
        public InspectionTypeDetailResponse InspectionType
        {
            get { return _inspectionType; }
            set
            {
                _inspectionType = value;
                RaisePropertyChanged(() => InspectionType);
            }
        }
    }
}
