/*
 * Drives the filter panel of a HOB report screen, which has two modes: a basic search by HOB
 * group, report status and an include-inactive flag, and an advanced search by CMP cell and report
 * status. Refresh loads the group, status and CMP cell lists together from the data services, and
 * each dropdown starts with an "All …" sentinel item that the selection callbacks keep in step
 * with the real items. Search turns the ticked items into comma-separated id strings on a request
 * object, hands it to one of two result collection view models and refreshes that collection.
 * Filters pushed in through SetAdvanceSearchFilters wait in two pending fields until the lists
 * exist, and every selection change re-evaluates command state through RaiseCommandChanges. A
 * clicked result row is copied into a response object and passed to the navigation delegate given
 * to the constructor.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper.Generated;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    /// <summary>
    /// represents the top left viewmodel 
    /// of hob report manager window
    /// </summary>
    public class HOBReportManagerStartItemHOBViewModel : DetailViewModel
    {

        #region Constructors

        /// <summary>
        /// The navigation delegate may be null, in which case NavigateToVesselReportDetails does
        /// nothing.
        /// </summary>
        public HOBReportManagerStartItemHOBViewModel(INavigationContext navigationContext, Action<HobReportsVesselDetailsResponse> navigateVesselReportDetailsView)
            : base(navigationContext)
        {
            // StatusList starts empty rather than null, so SetAdvanceSearchFilters can enumerate
            // it before GetHOBReportStatus has loaded it; the group and CMP cell lists stay null
            // until loaded.
            StatusList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            HobGroupDetailsList = new HobGroupReportsDetailsCollectionViewModel(NavigationContext);
            HobGroupAdvanceDetailsList = new HobReportsAdvancedSearchCollectionViewModel(NavigationContext);
            _navigateVesselReportDetailsView = navigateVesselReportDetailsView;
            // Registers the CMP cell rule that Validate checks before an advanced search runs.
            AddValidations();
        }
        #endregion


        #region Command Methods

        /// <summary>
        /// Request to navigate to vesselReportDetails details view
        /// </summary>
        private void NavigateToVesselReportDetails(HOBVesselReportDetailResponseViewModel hobReportsVesselDetails)
        {
            // Nothing happens unless the delegate, the clicked row and the row's Entity are all
            // present.
            if (_navigateVesselReportDetailsView != null && hobReportsVesselDetails != null && hobReportsVesselDetails.Entity != null)
            {
                // A new response object is built and filled from the row's entity, so the receiver
                // gets only these seven values and not the row's entity object itself.
                var hOBVesselReportDetailResponseViewModel = new HobReportsVesselDetailsResponseViewModel();
                hOBVesselReportDetailResponseViewModel.Entity = new HobReportsVesselDetailsResponse();
                hOBVesselReportDetailResponseViewModel.Entity.HobGroupId = hobReportsVesselDetails.Entity.HobGroupId;
                hOBVesselReportDetailResponseViewModel.Entity.HrpId = hobReportsVesselDetails.Entity.HrpId;
                hOBVesselReportDetailResponseViewModel.Entity.VesselId = hobReportsVesselDetails.Entity.VesselId;
                hOBVesselReportDetailResponseViewModel.Entity.VesselInvoiceType = hobReportsVesselDetails.Entity.VesselInvoiceType;
                hOBVesselReportDetailResponseViewModel.Entity.VesselBudgetCount = hobReportsVesselDetails.Entity.VesselBudgetCount;
                hOBVesselReportDetailResponseViewModel.Entity.VesselInvoiceTypeId = hobReportsVesselDetails.Entity.VesselInvoiceTypeId;
                hOBVesselReportDetailResponseViewModel.Entity.VesselName = hobReportsVesselDetails.Entity.VesselName;
                _navigateVesselReportDetailsView?.Invoke(hOBVesselReportDetailResponseViewModel.Entity);
            }
        }
        /// <summary>
        /// Fetch Hob Group List
        /// </summary>
        private async Task GetHOBGroupList(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled request, whose exception is swallowed below,
            // leaves the existing dropdown untouched instead of rebuilding it.
            var hobGroupList = new List<Lookup>();
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even when the call throws; exceptions other than cancellation still reach the
            // caller.
            AddIsBusy();
            try
            {
                hobGroupList = await VMService.DataService.CrewingDataserviceAPI.GetUserMappedHobGroupList(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (hobGroupList != null && hobGroupList.Any())
            {
                if (UserMappedHOBGroupList != null && UserMappedHOBGroupList.Any())
                {
                    UserMappedHOBGroupList.Reset();
                }
                // A new collection instance replaces the old one, so the property setter notifies
                // the bound dropdown of the rebuilt list.
                UserMappedHOBGroupList = new SpecialisedObservableCollection<SearchableDropDownItem>();
                // The sentinel goes first and its callback passes the sentinel text, while each
                // real group passes its own Identifier; this is how OnHobGroupCellSelectionChanged
                // tells the two apart.
                UserMappedHOBGroupList.Add(new SearchableDropDownItem(() => OnHobGroupCellSelectionChanged("All HOB Group"))
                {
                    Identifier = "All HOB Group",
                    Description = "All HOB Group",
                    LongDescription = "All HOB Group",
                });
                UserMappedHOBGroupList.AddRange(hobGroupList
                    .Select(x => new SearchableDropDownItem(() => OnHobGroupCellSelectionChanged(x.Identifier))
                    {
                        Identifier = x.Identifier,
                        Description = x.Description
                    })
                    .ToList());
            }
        }
        /// <summary>
        /// Fetch CMP Cell List
        /// </summary>
        private async Task FetchCMPCellListAsync(CancellationToken token)
        {
            // Fetches only in advanced view and only while CMPCellList is null; once it has been
            // assigned, even to an empty list, later calls skip the request.
            if (!IsBasicView && CMPCellList == null)
            {
                List<CrewPoolDetails> data = null;
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.CrewingDataserviceAPI.GetCellMaintainerDetailsByType(new List<CrewPoolType>() { CrewPoolType.HOBCMPCELL }, null, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (data != null && data.Any())
                {
                    CMPCellList = new List<Lookup>();
                    // Keeps only pool entries whose type text equals the key value of HOBCMPCELL,
                    // each mapped to a Lookup of pool id and pool description.
                    CMPCellList.AddRange(data.Where(x => x.CrewPoolType.ToString() == CrewPoolType.HOBCMPCELL.GetKeyValue()).Select(x => new Lookup { Identifier = x.CrewPoolId, Description = x.CrewPoolDescription }).ToList());
                    if (CMPCellList != null && CMPCellList.Any())
                    {
                        // The first cell is preselected, so an advanced search can pass validation
                        // straight away.
                        SelectedCMPCell = CMPCellList.First();
                        // With no KPI filter pending, the first cell's results load at once; when
                        // filters are pending, Refresh or Search applies them instead.
                        if (string.IsNullOrWhiteSpace(_hobReportStatus) && string.IsNullOrWhiteSpace(_cmpCellId))
                        {
                            Search();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OnCheck event of Hob Group(s)
        /// </summary>
        private void OnHobGroupCellSelectionChanged(string description)
        {
            // While _skipOnSelectedChanged is true, which is while this method is itself setting
            // IsSelected, calls skip the sync logic and only refresh command state.
            if (UserMappedHOBGroupList != null && UserMappedHOBGroupList.Any() && !_skipOnSelectedChanged)
            {
                var allSelectedItem = UserMappedHOBGroupList.FirstOrDefault(x => string.Equals(x.Description, "All HOB Group"));
                // Ticking the sentinel ticks every item. Example: a sentinel plus four groups
                // makes five items, so SelectedItemCount becomes 4, counting groups only.
                if (allSelectedItem != null && allSelectedItem.IsSelected && string.Equals(description, "All HOB Group"))
                {
                    _skipOnSelectedChanged = true;
                    UserMappedHOBGroupList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    UserMappedHOBGroupList.SelectedItemCount = UserMappedHOBGroupList.Count() - 1;
                }
                else if (allSelectedItem != null && !allSelectedItem.IsSelected && string.Equals(description, "All HOB Group"))
                {
                    // Unticking the sentinel unticks every item and resets the count to zero.
                    _skipOnSelectedChanged = true;
                    UserMappedHOBGroupList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    UserMappedHOBGroupList.SelectedItemCount = 0;
                }
                else if (!string.Equals(description, "All HOB Group"))
                {
                    // For a real group, the sentinel is ticked only when at least one group exists
                    // and all of them are ticked. Example: four groups with three ticked leaves
                    // the sentinel unticked and the count at 3; ticking the fourth ticks the
                    // sentinel and the count stays 4.
                    var temp = UserMappedHOBGroupList.Where(x => !string.Equals(x.Description, "All HOB Group")).ToList();
                    _skipOnSelectedChanged = true;
                    allSelectedItem.IsSelected = temp.Any() && temp.All(x => x.IsSelected);
                    _skipOnSelectedChanged = false;
                    UserMappedHOBGroupList.SelectedItemCount = allSelectedItem.IsSelected ? UserMappedHOBGroupList.Count() - 1 : UserMappedHOBGroupList.Count(x => x.IsSelected);
                }
            }
            // Runs on every call, guarded ones included, because CanBasicSearch depends on whether
            // any group is ticked.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Fetch Status List
        /// </summary>
        private async Task GetHOBReportStatus(CancellationToken token)
        {
            // Same pattern as the group loader: a cancelled request leaves this list empty, and
            // the existing status dropdown is then kept as it is.
            var hobReportStatus = new List<HOBReportStatus>();
            AddIsBusy();
            try
            {
                hobReportStatus = await VMService.DataService.CrewHOBService.GetHOBReportStatusList(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (hobReportStatus != null && hobReportStatus.Any())
            {
                if (StatusList != null && StatusList.Any())
                {
                    StatusList.Reset();
                }
                StatusList = new SpecialisedObservableCollection<SearchableDropDownItem>();
                StatusList.SelectedItemCount = 0;
                StatusList.Add(new SearchableDropDownItem(() => OnStatusSelectionChanged("All Status"))
                {
                    Identifier = "All Status",
                    Description = "All Status",
                    LongDescription = "All Status",
                    IsSelected = false,
                });
                // A status starts ticked when its HRS_DEFAULT flag is true; a null flag counts as
                // false. Its callback passes HRS_ID, never the sentinel text.
                StatusList.AddRange(hobReportStatus.Select(status => new SearchableDropDownItem(() => OnStatusSelectionChanged(status.HRS_ID))
                {
                    Identifier = status.HRS_ID,
                    Description = status.HRS_NAME,
                    LongDescription = status.HRS_NAME,
                    IsSelected = status.HRS_DEFAULT.GetValueOrDefault()
                }));
                // The identifiers ticked by default are remembered so that Clear can restore them.
                // Example: five statuses, two of them defaults, give a count of 2; the sentinel is
                // left out because it starts unticked.
                _defaultSelectedStatusList = StatusList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList();
                StatusList.SelectedItemCount = _defaultSelectedStatusList.Count();
            }
        }

        /// <summary>
        /// OnCheck event of Status(s)
        /// </summary>
        private void OnStatusSelectionChanged(string description)
        {
            // Mirrors OnHobGroupCellSelectionChanged, using the "All Status" sentinel and the same
            // re-entry guard.
            if (StatusList != null && StatusList.Any() && !_skipOnSelectedChanged)
            {
                var allSelectedItem = StatusList.FirstOrDefault(x => string.Equals(x.Description, "All Status"));
                if (allSelectedItem != null && allSelectedItem.IsSelected && string.Equals(description, "All Status"))
                {
                    _skipOnSelectedChanged = true;
                    StatusList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = StatusList.Count() - 1;
                }
                else if (allSelectedItem != null && !allSelectedItem.IsSelected && string.Equals(description, "All Status"))
                {
                    _skipOnSelectedChanged = true;
                    StatusList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = 0;
                }
                else if (!string.Equals(description, "All Status"))
                {
                    // For a real status, the sentinel is ticked only when every status is ticked;
                    // the count then equals the number of statuses, otherwise the number of ticked
                    // items.
                    var temp = StatusList.Where(x => !string.Equals(x.Description, "All Status")).ToList();
                    _skipOnSelectedChanged = true;
                    allSelectedItem.IsSelected = temp.Any() && temp.All(x => x.IsSelected);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = allSelectedItem.IsSelected ? StatusList.Count() - 1 : StatusList.Count(x => x.IsSelected);
                }
            }
            // Runs for every call, because both search rules depend on whether any status is
            // ticked.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Manages command updates based on query and selection state.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Reading each command property creates that command on first use;
            // RaiseCanExecuteChanged makes bound controls query the can-execute check again.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            if (ShowHideBasicViewCommand != null)
            {
                ShowHideBasicViewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Picks the rule for the current mode; SearchCommand uses this as its can-execute check.
        /// </summary>
        public bool CanSearch()
        {
            return IsBasicView ? CanBasicSearch() : CanAdvancedSearch();
        }

        private bool CanBasicSearch()
        {
            // Basic search needs the result collection plus at least one ticked group, at least
            // one ticked status, or the include-inactive flag; any one of the three is enough.
            return HobGroupDetailsList != null && ((UserMappedHOBGroupList != null && UserMappedHOBGroupList.Any(x => x.IsSelected))
                                || (StatusList != null && StatusList.Any(x => x.IsSelected)) || FetchIncludeInActive);
        }

        private bool CanAdvancedSearch()
        {
            // Advanced search is enabled when a CMP cell is selected and both lists exist, or when
            // any status is ticked; Search still requires Validate to pass, and that needs a
            // selected cell.
            return (HobGroupAdvanceDetailsList != null && CMPCellList != null && SelectedCMPCell != null)
                || (StatusList != null && StatusList.Any(x => x.IsSelected));
        }
        /// <summary>
        /// Adds the validation rules
        /// </summary>
        private void AddValidations()
        {
            // The rule is stored under the CMPCellList name but checks SelectedCMPCell; a null
            // message means valid.
            ValidationRules.Add(nameof(CMPCellList), () =>
            {
                string validateMessage = null;
                if (SelectedCMPCell == null)
                {
                    validateMessage = "Please select a cmp cell.";
                }
                return validateMessage;
            });
        }

        /// <summary>
        /// Setting Advance Search filters based on KPI
        /// </summary>
        public void SetAdvanceSearchFilters(string hobReportStatus, string cmpCellId)
        {
            // Both values must be non-blank; otherwise the current filters stay as they are.
            if (!string.IsNullOrWhiteSpace(hobReportStatus) && !string.IsNullOrWhiteSpace(cmpCellId))
            {
                // Switches to advanced view and keeps both values pending, so Refresh and Search
                // can apply the CMP cell once the cell list has loaded.
                IsBasicView = false;
                _hobReportStatus = hobReportStatus;
                _cmpCellId = cmpCellId;
                // Unticks everything and then ticks only the status whose Identifier matches, so
                // the sentinel ends unticked; if StatusList has not loaded yet nothing is ticked,
                // and Refresh ticks the pending status later.
                StatusList.ForEach(status => status.IsSelected = false);
                StatusList.ForEach(status =>
                {
                    if (status.Identifier == hobReportStatus)
                    {
                        status.IsSelected = true;
                    }
                });
                StatusList.SelectedItemCount = StatusList.Where(x => x.IsSelected).Count();
            }
        }

        public void Search()
        {
            // A pending CMP cell id is applied once, when the loaded list contains it, and is then
            // cleared so later searches keep the user's own choice.
            if (!IsBasicView && !string.IsNullOrWhiteSpace(_cmpCellId) && CMPCellList != null && CMPCellList.Any(x => x.Identifier == _cmpCellId))
            {
                SelectedCMPCell = CMPCellList.FirstOrDefault(x => x.Identifier == _cmpCellId);
                _cmpCellId = null;
            }
            // In basic mode CanSearch resolves to CanBasicSearch, so the request is only built
            // when a group, a status or include-inactive is set.
            if (IsBasicView && CanSearch())
            {
                // Ids are comma-joined with the sentinel removed. Example: ticked groups G1 and G2
                // give "G1,G2"; a list with nothing ticked sends null.
                var request = new HobGroupReportsDetailsRequest
                {
                    HobGroupIds = UserMappedHOBGroupList == null || !UserMappedHOBGroupList.Any(x => x.IsSelected) ? null : string.Join(",", GetSelectedHobGroups()),
                    ReportStatusIds = StatusList == null || !StatusList.Any(x => x.IsSelected) ? null : string.Join(",", GetSelectedReportStatus()),
                    IncludeInactiveReport = FetchIncludeInActive
                };
                HobGroupDetailsList.Request = request;
                HobGroupDetailsList.Refresh();
            }
            else if (!IsBasicView && CanAdvancedSearch() && Validate())
            {
                // The advanced request carries only the CMP cell id and the status ids; groups and
                // the include-inactive flag are not sent.
                var request = new HOBVesselReportDetailRequest
                {
                    CmpCellId = SelectedCMPCell != null ? SelectedCMPCell.Identifier : null,
                    ReportStatusIds = StatusList == null || !StatusList.Any(x => x.IsSelected) ? null : string.Join(",", GetSelectedReportStatus())
                };
                HobGroupAdvanceDetailsList.Request = request;
                HobGroupAdvanceDetailsList.Refresh();
            }
        }
        private void Clear()
        {
            // Statuses go back to the defaults recorded by GetHOBReportStatus in both modes, and
            // the count is recomputed from the ticked items.
            if (StatusList != null && StatusList.Any())
            {
                StatusList.ForEach(status => status.IsSelected = false);
                StatusList.ForEach(status =>
                {
                    if (_defaultSelectedStatusList != null && _defaultSelectedStatusList.Any(x => x == status.Identifier))
                    {
                        status.IsSelected = true;
                    }
                });
                StatusList.SelectedItemCount = StatusList.Where(x => x.IsSelected).Count();
            }
            if (IsBasicView)
            {
                // Set through the property so the current request and the command states are
                // updated as well.
                FetchIncludeInActive = false;
                if (UserMappedHOBGroupList != null && UserMappedHOBGroupList.Any())
                {
                    UserMappedHOBGroupList.ForEach(group => group.IsSelected = false);
                    UserMappedHOBGroupList.SelectedItemCount = 0;
                }
                HobGroupDetailsList.Clear();
            }
            else
            {
                // Set through the property so the commands are re-evaluated; Validate then fails
                // until a cell is chosen again.
                SelectedCMPCell = null;
                HobGroupAdvanceDetailsList.Clear();
            }
        }
        private List<string> GetSelectedHobGroups()
        {
            // Returns null when nothing is ticked; otherwise the ticked identifiers without the
            // sentinel, whose Identifier equals its label.
            return UserMappedHOBGroupList == null || !UserMappedHOBGroupList.Any(x => x.IsSelected) ? null : UserMappedHOBGroupList.Where(x => x.IsSelected && !string.Equals(x.Identifier, "All HOB Group")).Select(x => x.Identifier).ToList();
        }
        private List<string> GetSelectedReportStatus()
        {
            // Same as GetSelectedHobGroups, applied to the status list and its "All Status"
            // sentinel.
            return StatusList == null || !StatusList.Any(x => x.IsSelected) ? null : StatusList.Where(x => x.IsSelected && !string.Equals(x.Identifier, "All Status")).Select(x => x.Identifier).ToList();
        }

        /// <summary>
        /// Flips the mode; the first switch to advanced loads the CMP cell list, and that load can
        /// also run an initial search. Commands are raised afterwards because CanSearch depends on
        /// the mode.
        /// </summary>
        private async void ToggleView()
        {
            IsBasicView = !IsBasicView;
            await FetchCMPCellListAsync(GetCurrentCancellationToken());
            RaiseCommandChanges();
        }

        #endregion
        /// <summary>
        /// Each refresh starts in advanced view with include-inactive off, whatever the previous
        /// state was.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            IsBasicView = false;
            FetchIncludeInActive = false;
            // One token is shared by all three loads, and the awaits below finish only when every
            // load has completed.
            var token = GetCurrentCancellationToken();
            // Loading the filter lists.
            await Task.WhenAll(new Task[]
            {
                GetHOBGroupList(token),
                GetHOBReportStatus(token),
                FetchCMPCellListAsync(token)
            });

            // The parameter is used only as a presence check for the basic branch below.
            var details = parameter as UserVesselHierarchyItem;
            // Pending KPI filters are applied here once the lists exist; the status tick is set
            // again because GetHOBReportStatus has just rebuilt StatusList with its default ticks.
            if (!string.IsNullOrWhiteSpace(_cmpCellId) && !string.IsNullOrWhiteSpace(_hobReportStatus) && !IsBasicView)
            {
                StatusList.ForEach(x => x.IsSelected = false);
                // The pending status id is ticked when it exists in the loaded status list.
                var pendingStatus = StatusList.FirstOrDefault(x => x.Identifier == _hobReportStatus);
                if (pendingStatus != null)
                {
                    pendingStatus.IsSelected = true;
                }
                // CMPCellList can still be null when no cells were returned, and a missing cell
                // gives a request with no cell id. The request goes straight to the collection
                // without Search, so Validate is not checked and the pending values are kept.
                SelectedCMPCell = CMPCellList?.FirstOrDefault(x => x.Identifier == _cmpCellId);
                var request = new HOBVesselReportDetailRequest
                {
                    CmpCellId = SelectedCMPCell != null ? SelectedCMPCell.Identifier : null,
                    ReportStatusIds = StatusList == null || !StatusList.Any(x => x.IsSelected) ? null : string.Join(",", GetSelectedReportStatus())
                };
                HobGroupAdvanceDetailsList.Request = request;
                HobGroupAdvanceDetailsList.Refresh();
            }
            else if (details != null && details.Entity != null && IsBasicView)
            {
                // IsBasicView was set false at the top, so this branch runs only if it has become
                // true again during the awaited loads, as ToggleView does.
                var request = new HobGroupReportsDetailsRequest
                {
                    ReportStatusIds = StatusList == null || !StatusList.Any(x => x.IsSelected) ? null : string.Join(",", GetSelectedReportStatus())
                };
                HobGroupDetailsList.Request = request;
                HobGroupDetailsList.Refresh();
            }
            // The base Refresh runs last, after any filter request has been issued.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Each collection is emptied and its reference dropped so that nothing stays bound to
            // this view model after cleanup.
            if (UserMappedHOBGroupList != null)
            {
                UserMappedHOBGroupList.Clear();
                UserMappedHOBGroupList = null;
            }
            if (StatusList != null)
            {
                StatusList.Cleanup();
                StatusList = null;
            }
            if (HobGroupDetailsList != null)
            {
                HobGroupDetailsList.Clear();
                HobGroupDetailsList = null;
            }
            if (HobGroupAdvanceDetailsList != null)
            {
                HobGroupAdvanceDetailsList.Clear();
                HobGroupAdvanceDetailsList = null;
            }
            if (_defaultSelectedStatusList != null)
            {
                _defaultSelectedStatusList.Clear();
                _defaultSelectedStatusList = null;
            }
            if (CMPCellList != null)
            {
                CMPCellList.Clear();
                CMPCellList = null;
            }
            _navigateToVesselReportDetailsCommand = null;
            if (_navigateVesselReportDetailsView != null)
            {
                // Each delegate in the invocation list is removed from the field before it is set
                // to null.
                foreach (var del in _navigateVesselReportDetailsView.GetInvocationList())
                    _navigateVesselReportDetailsView -= (Action<HobReportsVesselDetailsResponse>)del;
                _navigateVesselReportDetailsView = null;
            }
            // With the command fields nulled, the command properties would create fresh commands
            // if they were read again.
            _searchCommand = null;
            _clearCommand = null;
            _showHideBasicViewCommand = null;
            _navigateToVesselReportDetailsCommand = null;
            base.Cleanup();
        }

        #region Fields

        /// <summary>
        /// keeps a track of object/s where the selection/deselection are being done by code rather than click in the UI
        /// </summary>
        private bool _skipOnSelectedChanged = false;

        /// <summary>
        /// Pending KPI status id from SetAdvanceSearchFilters; while it and _cmpCellId are both
        /// blank, FetchCMPCellListAsync starts its own search.
        /// </summary>
        private string _hobReportStatus;
        /// <summary>
        /// Pending CMP cell id; Search clears it once applied, and Refresh leaves it in place.
        /// </summary>
        private string _cmpCellId;
        #endregion

        #region Action Methods

        /// <summary>
        /// Action/Delegate method to invoke to navigate to HOB Vessel Report details view
        /// </summary>
        private Action<HobReportsVesselDetailsResponse> _navigateVesselReportDetailsView;
        #endregion

        #region Properties

        #region HOB Group List
        private SpecialisedObservableCollection<SearchableDropDownItem> _userMappedHOBGroupList;
        /// <summary>
        /// Get or set HobGroupList
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> UserMappedHOBGroupList
        {
            get { return _userMappedHOBGroupList; }
            // Loaders replace the whole collection instead of changing it in place, so the Set
            // notification is what the bound dropdown relies on.
            set { Set(() => UserMappedHOBGroupList, ref _userMappedHOBGroupList, value); }
        }
        #endregion

        #region Status List
        private SpecialisedObservableCollection<SearchableDropDownItem> _statusList;
        /// <summary>
        /// Get or set StatusList
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }
        #endregion

        /// <summary>
        /// Results for the basic search; Search and Refresh assign its Request before calling
        /// Refresh on it.
        /// </summary>
        private HobGroupReportsDetailsCollectionViewModel _hobGroupDetailsList;
        public HobGroupReportsDetailsCollectionViewModel HobGroupDetailsList
        {
            get { return _hobGroupDetailsList; }
            set { Set(() => HobGroupDetailsList, ref _hobGroupDetailsList, value); }
        }

        /// <summary>
        /// Results for the advanced search, driven by HOBVesselReportDetailRequest.
        /// </summary>
        private HobReportsAdvancedSearchCollectionViewModel _hobGroupAdvanceDetailsList;
        public HobReportsAdvancedSearchCollectionViewModel HobGroupAdvanceDetailsList
        {
            get { return _hobGroupAdvanceDetailsList; }
            set { Set(() => HobGroupAdvanceDetailsList, ref _hobGroupAdvanceDetailsList, value); }
        }
        private bool _fetchIncludeInActive;
        public bool FetchIncludeInActive
        {
            get { return _fetchIncludeInActive; }
            set
            {
                Set(() => FetchIncludeInActive, ref _fetchIncludeInActive, value);
                // Pushes the flag into the existing request, so refreshing the basic results
                // without a new Search uses the new value.
                if (HobGroupDetailsList != null && HobGroupDetailsList.Request != null)
                {
                    HobGroupDetailsList.Request.IncludeInactiveReport = _fetchIncludeInActive;
                }
                // Include-inactive on its own enables a basic search, so the commands are
                // re-evaluated.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Identifiers ticked by default when statuses were loaded; null until then, in which case
        /// Clear leaves every status unticked.
        /// </summary>
        private List<string> _defaultSelectedStatusList;

        /// <summary>
        /// Starts in basic view, but Refresh switches to advanced.
        /// </summary>
        private bool _isBasicView = true;

        /// <summary>
        ///  Gets or sets the value indicating whether basic search is being performed.
        /// </summary>
        public bool IsBasicView
        {
            get { return _isBasicView; }
            set
            {
                // Setting the mode does not raise command changes itself; callers such as
                // ToggleView do so.
                Set(() => IsBasicView, ref _isBasicView, value);
            }
        }

        private List<Lookup> _cmpCellList;

        /// <summary>
        /// Gets or sets the list of CMPCell.
        /// </summary>
        public List<Lookup> CMPCellList
        {
            get { return _cmpCellList; }
            set
            {
                // A null list means not fetched yet, which FetchCMPCellListAsync uses to fetch
                // only once.
                Set(() => CMPCellList, ref _cmpCellList, value);
            }
        }

        private Lookup _selectedCMPCell;

        /// <summary>
        /// Gets or sets the selected CMP cell from the CMP cell list.
        /// </summary>
        public Lookup SelectedCMPCell
        {
            get { return _selectedCMPCell; }
            set
            {
                Set(() => SelectedCMPCell, ref _selectedCMPCell, value);
                // The advanced can-search rule depends on the selected cell, so the commands are
                // re-evaluated.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled according to CanSearch for the current mode.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Has no can-execute check, so it is enabled in both modes.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        private RelayCommand _showHideBasicViewCommand;
        /// <summary>
        /// Commmand for changing between basic search and advanced search using UserControl.
        /// </summary>
        public RelayCommand ShowHideBasicViewCommand
        {
            get
            {
                // Has no can-execute check; ToggleView also loads the CMP cell list when needed.
                return _showHideBasicViewCommand ?? (_showHideBasicViewCommand = new RelayCommand(ToggleView));
            }
        }

        private RelayCommand<HOBVesselReportDetailResponseViewModel> _navigateToVesselReportDetailsCommand;

        /// <summary>
        /// Gets the a command to Navigate to Vessel Report Details view
        /// </summary>
        public RelayCommand<HOBVesselReportDetailResponseViewModel> NavigateToVesselReportDetailsCommand
        {
            get
            {
                // The parameter is the clicked result row; a null row or a row without an entity
                // is ignored.
                return _navigateToVesselReportDetailsCommand ?? (_navigateToVesselReportDetailsCommand = new RelayCommand<HOBVesselReportDetailResponseViewModel>(NavigateToVesselReportDetails));
            }
        }



        #endregion

    }
}
