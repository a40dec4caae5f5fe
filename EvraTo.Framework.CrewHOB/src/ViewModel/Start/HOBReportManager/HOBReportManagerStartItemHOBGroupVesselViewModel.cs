/*
 * Runs the detail screen for one vessel in a group: Refresh takes the vessel and group ids from
 * its navigation parameter, loads lookups, master rules and menu access in parallel, then builds
 * the vessel's report collection and selects one report. A selection change fetches that report's
 * crew rows and wraps them in row view models with berth type, rank category and rule
 * descriptions. Save, Confirm, Cancel, Reset and RefreshUnconfirmed act on the selected report and
 * its rows. Their CanExecute checks read the selected report's status id and the navigation
 * context's dirty flag. The master rules list sits in a static field that all instances share.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel.CrewHOB;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    /// <summary>
    /// Detail view model whose state is keyed by _hobGroupId, _vesselId and _hrpId. Commands and
    /// the crew list are rebuilt from these ids on each Refresh or report selection.
    /// </summary>
    public class HOBReportManagerStartItemHOBGroupVesselViewModel : DetailViewModel
    {
        /// <summary>
        /// Null means the user's menu has not been loaded. CheckCrewListAccess treats null as its
        /// load-once marker, and Cleanup resets it to null.
        /// </summary>
        private List<MenuDetail> _menus;
        /// <summary>
        /// Set to true only by CheckCrewListAccess, when a menu named "Crew List" is found.
        /// OpenCrewList reads it to decide between opening the crew list and showing an error.
        /// </summary>
        bool _hasCrewListAccess;
        /// <summary>
        /// Group id taken from the parameter's ParentIdentifier. It is sent as CplId on crew
        /// requests, and without it Refresh builds no report list.
        /// </summary>
        private string _hobGroupId;
        private string _vesselId;
        /// <summary>
        /// Starts as the parameter's HrpId. Each report selection overwrites it, so fetch, save,
        /// reset and refresh always target the selected report.
        /// </summary>
        private string _hrpId;
        /// <summary>
        /// Static, so the rules are loaded once and shared by every instance until
        /// CleanupStaticData sets the field back to null. The instance Cleanup does not touch it.
        /// </summary>
        private static List<EvraTo.Contracts.Custom.Crew.HobReportMasterRuleDetails> _allActiveMasterRules;
        /// <summary>
        /// When true, SetGroupReportVesselDetailsSelectedItem tries to reselect the report that
        /// matches _vesselId and _hrpId instead of the first one.
        /// </summary>
        private bool _isNavigateFromVesselReportSummaryView = false;
        private string _vesselName;
        private List<VesselCrewSummaryResponseViewModel> _hobCrewDetailsList;
        private HobReportsVesselDetailsCollectionViewModel _groupReportVesselDetailsList;
        private bool _isAllConfirmSelected;
        private bool _isAllExcludeSelected;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _berthTypeList;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _categoryList;
        /// <summary>
        /// True only while the selected report's status id is "GLAS00000006".
        /// OnGroupReportVesselDetailsSelectionChanged recomputes it on every selection.
        /// </summary>
        private bool _isSelectedVesselReportStatusCompleted;
        #region Properties

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public List<VesselCrewSummaryResponseViewModel> HOBCrewDetailsList
        {
            get { return _hobCrewDetailsList; }
            set
            {
                Set(() => HOBCrewDetailsList, ref _hobCrewDetailsList, value);
            }
        }

        public HobReportsVesselDetailsCollectionViewModel GroupReportVesselDetailsList
        {
            get { return _groupReportVesselDetailsList; }
            set { Set(() => GroupReportVesselDetailsList, ref _groupReportVesselDetailsList, value); }
        }
        /// <summary>
        /// Setting this runs a bulk update of the crew rows. MvvmLight's Set returns false when the
        /// value is unchanged, so writing the same value twice updates nothing.
        /// </summary>
        public bool IsAllConfirmSelected
        {
            get { return _isAllConfirmSelected; }
            set
            {
                if (Set(() => IsAllConfirmSelected, ref _isAllConfirmSelected, value))
                {
                    OnAllConfirmSelected();
                }
            }
        }

        /// <summary>
        /// Same pattern as IsAllConfirmSelected. OnAllExcludeSelected runs only when the stored
        /// value actually changes.
        /// </summary>
        public bool IsAllExcludeSelected
        {
            get { return _isAllExcludeSelected; }
            set
            {
                if (Set(() => IsAllExcludeSelected, ref _isAllExcludeSelected, value))
                {
                    OnAllExcludeSelected();
                }
            }
        }

        public List<Lookup> BerthTypeList
        {
            get { return _berthTypeList; }
            set
            {
                Set(() => BerthTypeList, ref _berthTypeList, value);
            }
        }

        public List<Lookup> CategoryList
        {
            get { return _categoryList; }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }
        public bool IsSelectedVesselReportStatusCompleted
        {
            get { return _isSelectedVesselReportStatusCompleted; }
            set { Set(() => IsSelectedVesselReportStatusCompleted, ref _isSelectedVesselReportStatusCompleted, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Commands are created lazily on first read. RaiseCommandChanges skips any command that is
        /// still null, and Cleanup nulls them so the next read creates new ones.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        }

        private RelayCommand _confirmCommand;
        public RelayCommand ConfirmCommand
        {
            get => _confirmCommand ?? (_confirmCommand = new RelayCommand(Confirm, CanConfirmCrewDetails));
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        }

        private RelayCommand _resetCommand;
        public RelayCommand ResetCommand
        {
            get => _resetCommand ?? (_resetCommand = new RelayCommand(Reset, CanReset));
        }     
         private RelayCommand _refreshUnconfirmedCommand;
        public RelayCommand RefreshUnconfirmedCommand
        {
            get => _refreshUnconfirmedCommand ?? (_refreshUnconfirmedCommand = new RelayCommand(RefreshUnconfirmed, CanRefreshUnconfirmed));
        }

        private RelayCommand _navigateToCrewListCommand;
        public RelayCommand NavigateToCrewListCommand
        {
            // Has no CanExecute predicate, so it is always enabled. Access is checked only when
            // the command runs.
            get => _navigateToCrewListCommand ?? (_navigateToCrewListCommand = new RelayCommand(NavigateToCrewList));
        }
        #endregion

        #region Constructor
        public HOBReportManagerStartItemHOBGroupVesselViewModel(INavigationContext context) : base(context)
        {
        }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Entry point for each navigation to the screen. As an async void, exceptions other than
        /// the cancellations caught inside the helpers are not returned to the caller.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Clears the dirty state before anything loads, so edits from the previously shown
            // report do not keep Save or Cancel enabled.
            base.RemoveIsDirty();
            
             var details = parameter as UserVesselHierarchyItem;

            // If the parameter is not a UserVesselHierarchyItem with a non-blank Identifier, the
            // ids from the previous Refresh are kept and reused.
            if (details != null && details.Entity != null && !String.IsNullOrWhiteSpace(details.Entity.Identifier))
            {
                _hobGroupId = details.Entity.ParentIdentifier;
                _vesselId = details.Entity.Identifier;
                _isNavigateFromVesselReportSummaryView = details.Entity.IsNavigateFromVesselReportSummaryView;
                _hrpId = details.Entity.HrpId;
                VesselName = details.Entity.DisplayText;
            }
            
            // Resetting the bulk toggles here happens before the old rows are released. Because
            // Set fires only on a change, this triggers a bulk update only when a toggle was true.
            IsAllConfirmSelected = false;
            IsAllExcludeSelected = false;
            IsSelectedVesselReportStatusCompleted = false;

            CancellationToken token = GetCurrentCancellationToken();
            // The four loads run concurrently, and each one swallows its own cancellation. They
            // must all finish before rows are created, because CreatVM reads BerthTypeList,
            // CategoryList and _allActiveMasterRules.
            await Task.WhenAll(GetBerthTypeData(token), GetCategories(token), InitialiseStaticActiveMasterRulesListAsync(token),CheckCrewListAccess(token));

            // Old rows are cleaned up and the list is nulled before the new report list is built.
            // This means no stale rows are shown while the selection loads new ones.
            if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any())
            {
                HOBCrewDetailsList.ToList().ForEach(x => x.Cleanup());
                HOBCrewDetailsList = null;
            }

            if (GroupReportVesselDetailsList != null)
            {
                GroupReportVesselDetailsList.Cleanup();
                GroupReportVesselDetailsList = null;
            }
            
            // A blank group id leaves GroupReportVesselDetailsList null. In that case every
            // command predicate that needs a selected report returns false.
            if (!string.IsNullOrWhiteSpace(_hobGroupId))
            {
                // The selection callback is attached in the initializer, before any items or
                // selection exist, so the first selection made below already reaches it.
                GroupReportVesselDetailsList = new HobReportsVesselDetailsCollectionViewModel(NavigationContext)
                {
                    OnSelectedReportChanged = OnGroupReportVesselDetailsSelectionChanged
                };
                GroupReportVesselDetailsList.Request = GetRequestForHOBCollection();
                GroupReportVesselDetailsList.IsOrderByUpdatedOn = true;
                // Items are loaded before SetGroupReportVesselDetailsSelectedItem runs, because
                // the selection is picked from the loaded items.
                await GroupReportVesselDetailsList.RefreshItems();
                GroupReportVesselDetailsList.Refresh();
                SetGroupReportVesselDetailsSelectedItem();
                
            }
            
            // Called after the awaits so the commands re-read the new selection and rows before
            // the base Refresh runs.
            RaiseCommandChanges();
            base.Refresh(parameter);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fetches the user's menu at most once per instance lifetime, or again after Cleanup has
        /// nulled _menus.
        /// </summary>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            if (_menus == null)
            {
                // Assigned before the await, so a cancelled fetch leaves an empty list rather than
                // null. The Any check below then finds no access instead of failing, and later
                // calls skip the fetch.
                _menus = new List<MenuDetail>();
                AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The match is an exact, case-sensitive comparison with the menu name.
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    _hasCrewListAccess = true;
                }
            }
        }
        private void NavigateToCrewList()
        {
            OpenCrewList();
        }
        private void OpenCrewList()
        {
            if (_hasCrewListAccess)
            {
                // Opens the crew list for the current _vesselId and VesselName, passing false as
                // the third argument.
                VMService.ModuleNavigationService.Crew.CrewListStartView(_vesselId, VesselName, false);
            }
            else
            {
                //Unauthorise
                VMService.DialogService.AlertOnUI(MessageType.Error, "You do not have access to crew list ");
            }
            
        }
        /// <summary>
        /// Picks which report becomes selected after the list loads. Nothing is selected when the
        /// list is null or empty.
        /// </summary>
        private void SetGroupReportVesselDetailsSelectedItem()
        {
            if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.Any())
            {
                // For example, when the screen is opened from the summary view with _vesselId "V1"
                // and _hrpId "H7", the first item with both "V1" and "H7" is selected. Without
                // such an item, or without that navigation flag, the first item is selected.
                if (_isNavigateFromVesselReportSummaryView && !string.IsNullOrEmpty(_hrpId) && !string.IsNullOrEmpty(_vesselId)
                    && GroupReportVesselDetailsList.Any(x => string.Equals(x.VesselId,_vesselId) && string.Equals(x.HrpId,_hrpId)))
                {
                    GroupReportVesselDetailsList.SelectedItem = GroupReportVesselDetailsList.First(x => string.Equals(x.VesselId, _vesselId) && string.Equals(x.HrpId, _hrpId));
                }
                else
                {
                    // First cannot throw here because the enclosing check confirmed that the list
                    // has items.
                    GroupReportVesselDetailsList.SelectedItem = GroupReportVesselDetailsList.First();
                }


            }
        }

        /// <summary>
        /// Loads active master rules into the shared static field only while it is null. A
        /// cancelled load sets it back to null, so the next Refresh tries again.
        /// </summary>
        public async Task InitialiseStaticActiveMasterRulesListAsync(CancellationToken token)
        {
            if (_allActiveMasterRules == null)
            {
                AddIsBusy();
                try
                {
                    _allActiveMasterRules = await VMService.DataService.CrewingDataserviceAPI.GetHobReportMasterRuleDetailsList(true, token);
                }
                catch (OperationCanceledException)
                {
                    _allActiveMasterRules = null;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds a fixed query: the vessel and group ids, the two status ids "GLAS00000002" and
        /// "GLAS00000003" joined by a comma, and a single page of up to 1800 reports ordered by
        /// update time as set in Refresh.
        /// </summary>
        public HobReportsVesselDetailsRequest GetRequestForHOBCollection()
        {
            HobReportsVesselDetailsRequest request = new HobReportsVesselDetailsRequest();
            request.VesselId = _vesselId;
            request.ReportStatusIds = "GLAS00000002,GLAS00000003";
            request.HobGroupId = _hobGroupId;
            request.PageNumber = 1;
            request.PageSize = 1800;
            return request;
        }

        /// <summary>
        /// Callback for report selection changes. As an async void, it sets the status flag and
        /// refreshes the commands only after the crew fetch completes.
        /// </summary>
        private async void OnGroupReportVesselDetailsSelectionChanged(HobReportsVesselDetailsResponseViewModel hobReportsVessel)
        {
            if (hobReportsVessel != null)
            {
                // The selected report's HrpId replaces the current one before the fetch, because
                // FetchCrewReportData reads _hrpId.
                _hrpId = hobReportsVessel.HrpId;
                await FetchCrewReportData(hobReportsVessel.HobReportStartDate,hobReportsVessel.HobReportEndDate);
                IsSelectedVesselReportStatusCompleted = !string.IsNullOrWhiteSpace(hobReportsVessel.VesselReportStatusId) && hobReportsVessel.VesselReportStatusId == "GLAS00000006";
            }
            else
            {
                // A cleared selection only resets the flag. The crew rows of the previous report
                // stay in place.
                IsSelectedVesselReportStatusCompleted = false;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Replaces the crew rows for the current ids and report dates. If any of _hrpId,
        /// _hobGroupId or _vesselId is blank, the existing rows stay untouched.
        /// </summary>
        private async Task FetchCrewReportData(DateTime? hobReportStartDate, DateTime? hobReportEndDate)
        {
            if (!string.IsNullOrWhiteSpace(_hrpId) && !string.IsNullOrWhiteSpace(_hobGroupId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                List<VesselCrewSummaryResponse> result = null;
                // Old rows are released before the call. On cancellation or an empty result
                // HOBCrewDetailsList stays null, which disables Save and Confirm.
                if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any())
                {
                    HOBCrewDetailsList.ToList().ForEach(x => x.Cleanup());
                    HOBCrewDetailsList = null;
                }
                AddIsBusy();
                try
                {
                    // A missing start or end date falls back to today's date. Both dates are cut
                    // to midnight, so for example 14:30 on a report day is sent as 00:00 of that
                    // day.
                    result = await VMService.DataService.CrewHOBService.GetVesselCrewForHobReportData(
                                                        new VesselCrewSummaryRequest
                                                        {
                                                            HrpId = _hrpId,
                                                            CplId = _hobGroupId,
                                                            VesselId = _vesselId,
                                                            HobReportStartDate = hobReportStartDate.HasValue ? hobReportStartDate.Value.Date : DateTime.Now.Date,
                                                            HobReportEndDate = hobReportEndDate.HasValue ? hobReportEndDate.Value.Date : DateTime.Now.Date
                                                        }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Rows flagged RemoveCrewFromReport are dropped before wrapping, so they are
                    // neither shown nor sent back on save.
                    HOBCrewDetailsList = new List<VesselCrewSummaryResponseViewModel>(result.Where(y => !y.RemoveCrewFromReport).Select(x => CreatVM(x)));
                    // Numbers rows from 1 in list order after filtering. If 5 rows arrive and 2
                    // are removed, the remaining 3 get 1, 2 and 3.
                    UpdateHOBCrewDetailsListSerialNumbers();
                    HOBCrewDetailsList.ToList().ForEach(x => x.SetStartMarkDirty());
                }
            }
        }
        /// <summary>
        /// Wraps one service row and fills its lookup selections and rule descriptions from the
        /// lists loaded in Refresh. Returns null for a null input.
        /// </summary>
        private VesselCrewSummaryResponseViewModel CreatVM(VesselCrewSummaryResponse vesselCrewSummary)
        {
            if (vesselCrewSummary != null)
            {
                VesselCrewSummaryResponseViewModel response = new VesselCrewSummaryResponseViewModel(vesselCrewSummary, NavigationContext,false);
                // Each row receives this view model's RaiseCommandChanges, so a change inside a
                // row can re-evaluate the screen's commands.
                response.RaiseCommandChangesAction = RaiseCommandChanges;

                // Matches by Identifier. The selection is null when the lookup list is missing or
                // empty, or when no entry has the row's id.
                response.SelectedBerthType = BerthTypeList != null && BerthTypeList.Any() ? BerthTypeList.FirstOrDefault(y => y.Identifier == vesselCrewSummary.BerthTypeId) : null;
                response.SelectedRankCategoryType = CategoryList != null && CategoryList.Any() ? CategoryList.FirstOrDefault(y => y.Identifier == vesselCrewSummary.RankCategoryId) : null;
                // Maps the row's rule ids to descriptions in the order of _allActiveMasterRules.
                // For example, row ids ["R1","R3"] against active rules R1 and R2 give [R1's
                // description]. The result is null when the rules are not loaded, the row has no
                // ids, or nothing matches.
                response.CrewRulesAppliedList = (_allActiveMasterRules == null || response.CrewRulesAppliedIdsList == null || !response.CrewRulesAppliedIdsList.Any() ||
                    !_allActiveMasterRules.Select(x => x.HMRId).Any(y => response.CrewRulesAppliedIdsList.Contains(y))) ? null
                    : _allActiveMasterRules.Where(rule => response.CrewRulesAppliedIdsList.Contains(rule.HMRId)).Select(rule => rule.HMRDescriprion).ToList();
                return response;
            }
            return null;
        }

        /// <summary>
        /// Writes through the backing field, so no change notification for the list itself is
        /// raised. Callers ensure the list is non-null.
        /// </summary>
        private void UpdateHOBCrewDetailsListSerialNumbers()
        {
            var sno = 1;
            foreach (var item in _hobCrewDetailsList)
            {
                item.SerialNumber = sno++;
            }
        }
        /// <summary>
        /// Applies the toggle only to rows not excluded from the report. Already excluded rows keep
        /// their confirmed state.
        /// </summary>
        private void OnAllConfirmSelected()
        {
            if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any())
            {
                HOBCrewDetailsList.Where(y => !y.ExcludeInReport).ToList().ForEach(x => x.IsCrewConfirmed = IsAllConfirmSelected);
            }
        }
        /// <summary>
        /// Applies the toggle only to unconfirmed rows. With both toggles on, a row confirmed by
        /// the first toggle is not also excluded by the second.
        /// </summary>
        private void OnAllExcludeSelected()
        {
            if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any())
            {
                HOBCrewDetailsList.Where(y => !y.IsCrewConfirmed).ToList().ForEach(x => x.ExcludeInReport = IsAllExcludeSelected);
            }
        }
        /// <summary>
        /// Enabled when the selected report has status id "GLAS00000002" or the context is dirty,
        /// and only when at least one crew row exists.
        /// </summary>
        private bool CanSave()
        {
            return ((GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null && GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId == "GLAS00000002") ||
                (NavigationContext != null && NavigationContext.IsDirty))
                && HOBCrewDetailsList != null && HOBCrewDetailsList.Any();
        }
        /// <summary>
        /// Plain save: sent with isCrewConfirmed false, so the status moves only by the
        /// "GLAS00000002" rule in GetSaveRequestForHOBCrewDetails.
        /// </summary>
        private async void Save()
        {
            await SaveHOBReportVesselCrewDetails(false);
        }
        /// <summary>
        /// Valid when every row is either excluded or confirmed. A null or empty list also counts
        /// as valid.
        /// </summary>
        private bool ValidateCrewDetailsforConfirmSave()
        {
            bool isValid = true;
            if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any(x => !x.ExcludeInReport && !x.IsCrewConfirmed))
            {
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Sends the request, clears dirty state on success, then reports the result and reloads
        /// the selected report. Cancellation is treated the same as a failed save, with no alert.
        /// </summary>
        private async Task SaveHOBReportVesselCrewDetails(bool isCrewConfirmed)
        {
            bool result = false;
            // The request is built before the busy indicator is raised. The budget check below
            // counts this same snapshot, not the rows as they are after the await.
            SaveHobReportCrewDetailsRequest request = GetSaveRequestForHOBCrewDetails(isCrewConfirmed);
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewHOBService.SaveHobReportVesselCrewDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                result = false;
            }
            finally
            {
                RemoveIsBusy();
            }
            // Dirty flags on the context and on each crew row are cleared only after the save
            // succeeds. A failed or cancelled save leaves the screen marked dirty.
            if (result)
            {
                RemoveIsDirty();
                if (HOBCrewDetailsList != null && HOBCrewDetailsList.Any(x => x.IsDirty))
                {
                    HOBCrewDetailsList.Where(x=>x.IsDirty).ForEach(y=>y.ClearIsDirty());
                }
            }
            if (result && GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null)
            {
                var vesselHobReport = GroupReportVesselDetailsList.SelectedItem;
                // This budget check runs only after a plain save. For example, with
                // OnboardCrewCount 20 and VesselBudgetCount 15 the expected count is 5, and the
                // error is shown unless both the confirmed count and the excluded count equal 5.
                if (!isCrewConfirmed &&
                    vesselHobReport.VesselInvoiceTypeId == ManagementInvoiceType.Budget.GetKeyValue() &&
                    vesselHobReport.VesselBudgetCount.HasValue && vesselHobReport.VesselBudgetCount.GetValueOrDefault() < vesselHobReport.OnboardCrewCount.GetValueOrDefault())
                {
                    int expectedCrewCountForReport = vesselHobReport.OnboardCrewCount.GetValueOrDefault() - vesselHobReport.VesselBudgetCount.GetValueOrDefault();
                    if ((request.VesselCrewDetails != null && request.VesselCrewDetails.Count(x => x.IsCrewConfirmed) != expectedCrewCountForReport) ||
                        (request.VesselCrewDetails != null && request.VesselCrewDetails.Count(x => x.ExcludeInReport) != expectedCrewCountForReport))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error,
                             $"The vessel is under Fixed Invoice. Please note you can only confirm {expectedCrewCountForReport} berths for this vessel");
                    }
                }
                // The success alert follows even when the budget alert above was shown.
                VMService.DialogService.AlertOnUI(MessageType.Success, "HOB report details updated successfully");
                if (GroupReportVesselDetailsList != null)
                {
                    // Reloads the selected report so its status and the rows reflect what was
                    // saved.
                    GroupReportVesselDetailsList.RefreshSelectedItem();
                }
            }
        }
        /// <summary>
        /// Decides the status change. A current status of "GLAS00000002" becomes "GLAS00000003",
        /// and a confirm save always sets "GLAS00000006". Any other case sends a null status and
        /// IsHOBVesselStatusChanged false.
        /// </summary>
        private SaveHobReportCrewDetailsRequest GetSaveRequestForHOBCrewDetails(bool isCrewConfirmed)
        {
            string currentReportStatus = null;
            string updatedCrewReportStatus = null;
            bool isVesselStatusChanged = false;
            if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null)
            {
                currentReportStatus = GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId;
            }
            if(currentReportStatus == "GLAS00000002")
            {
                updatedCrewReportStatus = "GLAS00000003";
                isVesselStatusChanged =true;
            }

            if (isCrewConfirmed)
            {
                updatedCrewReportStatus = "GLAS00000006";
                isVesselStatusChanged = true;
            }
            // HvsId is sent only on a confirm save that has a selected report. Otherwise it is
            // null.
            SaveHobReportCrewDetailsRequest request = new()
            {
                HrpId = _hrpId,
                IsConfirmedSave = isCrewConfirmed,
                VesselId = _vesselId,
                HOBreportStatusId = updatedCrewReportStatus,
                IsHOBVesselStatusChanged = isVesselStatusChanged,
                VesselCrewDetails = new List<VesselCrewDetails>(),
                HvsId = isCrewConfirmed && GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null ? GroupReportVesselDetailsList.SelectedItem.HvsId : null,
            };
            // HOBCrewDetailsList must be non-null here. A row is flagged dirty when it was edited
            // or when the save is a confirm, so a confirm sends every row as changed.
            request.VesselCrewDetails.AddRange([.. HOBCrewDetailsList.Select(x => new VesselCrewDetails()
            {
                CrewDueRelief = x.Entity.CrewDueRelief,
                CrewId = x.Entity.CrewId,
                CrewPCN = x.Entity.CrewPCN,
                CrewReportComment = x.Entity.CrewReportComment,
                CrewSignOn = x.Entity.CrewSignOn,
                ExcludeInReport = x.Entity.ExcludeInReport,
                HrdId = x.Entity.HrdId,
                IsCrewConfirmed = x.Entity.IsCrewConfirmed,
                RankId = x.Entity.RankId,
                ValidRuleIds = x.CrewRulesAppliedIdsList,
                BerthTypeId = x.BerthTypeId,
                RankCategoryId = x.RankCategoryId,
                ServiceId = x.ServiceId,
                RemoveCrewFromReport = x.RemoveCrewFromReport,
                IsCommentsEdited = x.IsCommentEdited,
                IsDirty = x.IsEdited || isCrewConfirmed,
                CrewReportCommentId = x.CrewReportCommentId,
                IsCrewOnsigner = x.IsCrewOnsigner,
            })]);
            // Coming from status "GLAS00000002", every row is marked dirty, so the whole crew set
            // is sent regardless of edits.
            if (currentReportStatus == "GLAS00000002")
            {
                request.VesselCrewDetails.ForEach(x => x.IsDirty = true);
            }
            return request;
        }

        /// <summary>
        /// Enabled for a selected report whose status id is not "GLAS00000006", and only when crew
        /// rows exist.
        /// </summary>
        private bool CanConfirmCrewDetails()
        {
            return GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null
                    && GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId != "GLAS00000006"
                    && HOBCrewDetailsList != null && HOBCrewDetailsList.Any();
        }
        /// <summary>
        /// Confirm flow: every row must be decided, then the invoicing ids and the server check
        /// must pass, then the budget check may ask the user before the confirm save.
        /// </summary>
        private async void Confirm()
        {
            if (ValidateCrewDetailsforConfirmSave())
            {
                if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null)
                {
                    var vesselHobReport = GroupReportVesselDetailsList.SelectedItem;
                    // Confirming stops with an alert when the selected report has no invoicing
                    // company id or no WelnerenId. When a WelnerenId exists, the server check is run and any
                    // message it returns blocks the confirm.
                    if (string.IsNullOrEmpty(vesselHobReport.InvoicingCompanyId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "HOB Report cannot be confirmed as Vessel Invoicing Company is missing.");
                        return;
                    }
                    if(string.IsNullOrEmpty(vesselHobReport.WelnerenId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "HOB Report cannot be confirmed as Vessel Invoicing Company is missing.");
                        return;
                    }
                    else
                    {
                        // The server returns an error text. A cancelled check returns null, which
                        // lets the confirm continue.
                        string errorMessage = await ValidateVesselManagementDetailsForInvoicingAsync(vesselHobReport.WelnerenId);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, errorMessage);
                            return;
                        }
                    }
                    
                    // Same budget arithmetic as in SaveHOBReportVesselCrewDetails. Here the result
                    // is a question to the user rather than an error after saving.
                    if (vesselHobReport.VesselInvoiceTypeId == ManagementInvoiceType.Budget.GetKeyValue() &&
                    vesselHobReport.VesselBudgetCount.HasValue && vesselHobReport.VesselBudgetCount.GetValueOrDefault() < vesselHobReport.OnboardCrewCount.GetValueOrDefault())
                    {
                        // This request is built only to count confirmed and excluded rows. The
                        // save below builds its own request.
                        SaveHobReportCrewDetailsRequest request = GetSaveRequestForHOBCrewDetails(true);
                        string vesselBudgetCrewMissmatchCountMessage = string.Empty;
                        int expectedCrewCountForReport = vesselHobReport.OnboardCrewCount.GetValueOrDefault() - vesselHobReport.VesselBudgetCount.GetValueOrDefault();
                        if ((request.VesselCrewDetails != null && request.VesselCrewDetails.Count(x => x.IsCrewConfirmed) != expectedCrewCountForReport) ||
                                        (request.VesselCrewDetails != null && request.VesselCrewDetails.Count(x => x.ExcludeInReport) != expectedCrewCountForReport))
                        {
                            vesselBudgetCrewMissmatchCountMessage = $"The vessel is under Fixed Invoice. You can only confirm {expectedCrewCountForReport} berths for this vessel. Do you still want to proceed?";
                        }
                        
                        if (!String.IsNullOrWhiteSpace(vesselBudgetCrewMissmatchCountMessage))
                        {
                            // The confirm save runs only when the dialog returns true. A false or
                            // null result leaves the report unchanged.
                            VMService.DialogService.Confirm(vesselBudgetCrewMissmatchCountMessage, async x =>
                            {
                                if (x.HasValue && x.Value)
                                {
                                    await SaveHOBReportVesselCrewDetails(true);
                                }else return;
                            });
                        }
                        else
                        {
                            await SaveHOBReportVesselCrewDetails(true);
                        }
                    }
                    else
                    {
                        await SaveHOBReportVesselCrewDetails(true);
                    }

                }
            }
            else
            {
                // Reached when at least one row is neither excluded nor confirmed.
                VMService.DialogService.AlertOnUI(MessageType.Error, "A decision must be made for all crew members prior to confirming the report.");
            }
        }

        /// <summary>
        /// Wraps the server check with the busy indicator. It returns null when the call is
        /// cancelled or when the server returns no message.
        /// </summary>
        private async Task<string> ValidateVesselManagementDetailsForInvoicingAsync(string welnerenId)
        {
            string errorMessage = null;
            AddIsBusy();
            try
            {
                errorMessage = await VMService.DataService.CrewHOBService.ValidateVesselManagementDetailsForInvoicing(welnerenId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return errorMessage;
        }

        /// <summary>
        /// Same status or dirty condition as CanSave, but it does not require crew rows.
        /// </summary>
        private bool CanCancel()
        {
            return (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null && GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId == "GLAS00000002") ||
                (NavigationContext != null && NavigationContext.IsDirty);
        }
        /// <summary>
        /// Discards local edits: the dirty flag is cleared first, then the rows are rebuilt from
        /// the server for the selected report's dates.
        /// </summary>
        private async void Cancel()
        {
            RemoveIsDirty();
            if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null )
            {
                await FetchCrewReportData(GroupReportVesselDetailsList.SelectedItem.HobReportStartDate, GroupReportVesselDetailsList.SelectedItem.HobReportEndDate);
            }
        }
        
        /// <summary>
        /// Re-evaluates every command that has a CanExecute predicate. NavigateToCrewListCommand is
        /// left out because it has none.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
            if (_confirmCommand != null)
            {
                _confirmCommand.RaiseCanExecuteChanged();
            }
            if (_resetCommand != null)
            {
                _resetCommand.RaiseCanExecuteChanged();
            }
            if (_refreshUnconfirmedCommand != null)
            {
                _refreshUnconfirmedCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Loads berth types only while the list is null. An empty or cancelled result keeps it
        /// null, so the next Refresh tries again. No busy indicator is shown for this load.
        /// </summary>
        private async Task GetBerthTypeData(CancellationToken token)
        {
            if (BerthTypeList == null)
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> berthTypes = null;

                try
                {
                    berthTypes = await VMService.DataService.CrewingDataserviceAPI.GetCrewBerthTypes(token);
                }
                catch (OperationCanceledException)
                {

                }
                if (berthTypes != null && berthTypes.Any())
                {
                    BerthTypeList = berthTypes;
                }
            }
        }

        /// <summary>
        /// Same load-once-unless-empty rule as GetBerthTypeData, applied to rank categories.
        /// </summary>
        public async Task GetCategories(CancellationToken token)
        {
            if (CategoryList == null)
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> categories = null;

                try
                {
                    categories = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
                }
                catch (OperationCanceledException)
                {
                }

                if (categories != null && categories.Any())
                {
                    CategoryList = categories;
                }
            }
        }

        /// <summary>
        /// Enabled only for a selected report with status id "GLAS00000003" and no unsaved changes.
        /// A null NavigationContext also disables it.
        /// </summary>
        private bool CanReset()
        {
            return (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null && GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId == "GLAS00000003"
                && NavigationContext != null && !NavigationContext.IsDirty);
        }

        /// <summary>
        /// Asks for confirmation before resetting. The dates are captured now, from the report
        /// selected when Reset is invoked, while the ids are read when the reset request is built.
        /// </summary>
        private void Reset()
        {
            if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null)
            {
                DateTime startDate = GroupReportVesselDetailsList.SelectedItem.HobReportStartDate.HasValue ? GroupReportVesselDetailsList.SelectedItem.HobReportStartDate.Value.Date : DateTime.Now.Date;
                DateTime endDate = GroupReportVesselDetailsList.SelectedItem.HobReportEndDate.HasValue ? GroupReportVesselDetailsList.SelectedItem.HobReportEndDate.Value.Date : DateTime.Now.Date;
                var resetConfirmDialogParams = new DialogParameters()
                {
                    Content = "Resetting will cancel all existing report data for the selected vessel. Do you still want to continue?",
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Closed = async returnValue =>
                    {
                        // Equals handles a boxed bool or null result, so only an explicit true
                        // proceeds.
                        if (Equals(returnValue, true))
                        {
                            await ResetHOBReport(startDate, endDate, GetCurrentCancellationToken());
                        }
                    }
                };
                VMService.DialogService.Confirm(resetConfirmDialogParams);
            }
        }
        /// <summary>
        /// Asks the server to reset this report's crew details. On success it reloads the selected
        /// report. It shows no message on either outcome.
        /// </summary>
        private async Task ResetHOBReport(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            bool result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewHOBService.ResetHobReportCrewDetails(new VesselCrewSummaryRequest
                {
                    HrpId = _hrpId,
                    CplId = _hobGroupId,
                    VesselId = _vesselId,
                    ResetCrewDetailsForHobReport = true,
                    HobReportStartDate = startDate,
                    HobReportEndDate = endDate
                }, token);
            }
            catch (OperationCanceledException)
            {
                result = false;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result)
            {
                if (GroupReportVesselDetailsList != null)
                {
                    GroupReportVesselDetailsList.RefreshSelectedItem();
                }
            }
        }

        /// <summary>
        /// Same enabling rule as CanReset: status id "GLAS00000003" and a clean context.
        /// </summary>
        private bool CanRefreshUnconfirmed()
        {
            return (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null && GroupReportVesselDetailsList.SelectedItem.VesselReportStatusId == "GLAS00000003"
                && NavigationContext != null && !NavigationContext.IsDirty);
        }

        /// <summary>
        /// Uses the selected report's dates, falling back to today without a time part, as Reset
        /// does.
        /// </summary>
        private async void RefreshUnconfirmed()
        {
            if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.SelectedItem != null)
            {
                DateTime startDate = GroupReportVesselDetailsList.SelectedItem.HobReportStartDate.HasValue ? GroupReportVesselDetailsList.SelectedItem.HobReportStartDate.Value.Date : DateTime.Now.Date;
                DateTime endDate = GroupReportVesselDetailsList.SelectedItem.HobReportEndDate.HasValue ? GroupReportVesselDetailsList.SelectedItem.HobReportEndDate.Value.Date : DateTime.Now.Date;
                await RefreshUnconfirmedHOBReport(startDate, endDate, GetCurrentCancellationToken());
                
            }
        }

        /// <summary>
        /// Asks the server to refresh unconfirmed crew details. It reloads the selected report and
        /// shows success on a true result, and shows a warning on false or cancellation.
        /// </summary>
        private async Task RefreshUnconfirmedHOBReport(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            bool result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewHOBService.RefreshUnconfirmedCrewDetails(new VesselCrewSummaryRequest
                {
                    HrpId = _hrpId,
                    CplId = _hobGroupId,
                    VesselId = _vesselId,
                    RefreshUnconfirmedCrew = true,
                    HobReportStartDate = startDate,
                    HobReportEndDate = endDate
                }, token);
            }
            catch (OperationCanceledException)
            {
                result = false;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success,"Unconfirmed Crew details refreshed successfully.");
                if (GroupReportVesselDetailsList != null)
                {
                    GroupReportVesselDetailsList.RefreshSelectedItem();
                }

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to refresh Unconfirmed Crew Details.");
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases rows, the report collection, commands and the per-instance lookup lists. The
        /// static master rules stay loaded for other instances.
        /// </summary>
        public override void Cleanup()
        {
            if (HOBCrewDetailsList != null)
            {
                HOBCrewDetailsList.ToList().ForEach(x => x.Cleanup());
                HOBCrewDetailsList.Clear();
                HOBCrewDetailsList = null;
            }

            if (GroupReportVesselDetailsList != null)
            {
                GroupReportVesselDetailsList.Cleanup();
                GroupReportVesselDetailsList = null;
            }
            _navigateToCrewListCommand = null;
            _cancelCommand = null;
            _confirmCommand = null;
            _refreshUnconfirmedCommand = null;
            _resetCommand = null;
            _saveCommand = null;

            // Nulling _menus lets CheckCrewListAccess fetch the menu again if this instance is
            // refreshed after cleanup.
            if (_menus != null)
            {
                _menus.Clear();
                _menus = null;
            }
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }
            if (BerthTypeList != null)
            {
                BerthTypeList.Clear();
                BerthTypeList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Clears the shared master rules, so the next InitialiseStaticActiveMasterRulesListAsync
        /// call on any instance fetches them again.
        /// </summary>
        public static void CleanupStaticData()
        {
            _allActiveMasterRules = null;
        }
        #endregion
    }
}
