/*
 * Loads and reloads the crew-hours screen of a work-and-rest view model, undoes and redoes cell
 * edits, and gates and launches the default-hours and drill-hour removal dialogs. Refresh checks
 * for unsaved changes and then runs RefreshDetails, which reads the crew member and vessel either
 * from navigation parameters (office view) or from the signed-on user's session (vessel view). It
 * then loads position, records and header in parallel and publishes the page URL. Undo and Redo
 * move cell snapshots between two stacks, each time recording the cells' current state on the
 * opposite stack. RaiseCommandChanges re-evaluates every command so the CanX predicates here take
 * effect after each refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        private async Task RefreshDetails(object parameter)
        {
            // Dirty flags are cleared first, both locally and on the navigation context, so the
            // reload itself is not treated as pending user edits.
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            // Starts as an empty dictionary rather than null, so a null or unrecognised parameter
            // still reaches the branches below with an empty map.
            var parameters = new Dictionary<string, object>();
            if (parameter != null && parameter is string)
            {
                // A string parameter is an encoded source-parameter string; it is decoded into a
                // dictionary whose values are JSON text, so the crew member and vessel are
                // deserialized from those strings. The CrewDetails and SelectedVessel keys must
                // both be present, because the dictionary indexer throws when a key is absent.
                parameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), parameter as string) as Dictionary<string, object>;
                // CrewDetails
                var crewDetailsJson = parameters["CrewDetails"].ToString();
                CrewDetails = JsonConvert.DeserializeObject<VesselCrewMember>(crewDetailsJson);
                var selectedVesselJson = parameters["SelectedVessel"].ToString();
                _selectedVessel = JsonConvert.DeserializeObject<ManagementVesselDetail>(selectedVesselJson);

                // wktDat is optional; when present it selects the month to show and the row to
                // pre-check once records load.
                string wktDateJson = null;
                if (parameters.ContainsKey("wktDat") && parameters["wktDat"] != null)
                {
                    wktDateJson = parameters["wktDat"].ToString();
                }
                if (!string.IsNullOrWhiteSpace(wktDateJson))
                {
                    // Convert.ToDateTime parses the text with the current culture, so the string
                    // must be in a form that culture accepts.
                    SelectedMonth = Convert.ToDateTime(wktDateJson);
                    // _setDefaultDate records whether the month came from the caller (true) or is
                    // left at its existing value (false).
                    _setDefaultDate = true;
                }
                else
                {
                    _setDefaultDate = false;
                }
            }
            else if (parameter != null && parameter is Dictionary<string, object>)
            {
                // A dictionary parameter carries typed objects, so values are cast directly
                // instead of deserialized; unlike the string form, each key is optional and a
                // missing one leaves the existing field unchanged.
                parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("CrewDetails"))
                {
                    CrewDetails = (VesselCrewMember)parameters["CrewDetails"];
                }
                if (parameters.ContainsKey("SelectedVessel"))
                {
                    _selectedVessel = (ManagementVesselDetail)parameters["SelectedVessel"];
                }

                if (parameters.ContainsKey("wktDat") && parameters["wktDat"] != null)
                {
                    // The cast requires the boxed value to be a DateTime; any other type throws
                    // InvalidCastException.
                    SelectedMonth = (DateTime)parameters["wktDat"];
                    _setDefaultDate = true;
                }
                else
                {
                    _setDefaultDate = false;
                }
            }

            // The ashore branch relies on CrewDetails and _selectedVessel having been supplied.
            // CrewName, the StartDate value and _selectedVessel.VesselId are read without a null
            // check; an active crew member without a sign-off date leaves that date empty.
            if (!IsVesselView && parameters != null)
            {
                VesselName = _selectedVessel?.VesselName;
                CrewName = CrewDetails.FirstName + ", " + CrewDetails.Surname;
                RegimeName = CrewDetails.RegimeName;

                if (CrewDetails != null && !string.IsNullOrWhiteSpace(CrewDetails.RnkId))
                {
                    _rankId = CrewDetails.RnkId;
                }

                // The earliest editable date depends on status: an active crew member may edit a
                // configured number of days before sign-on, for example a start on the 10th with
                // an allowance of 3 gives the 7th; an inactive one starts exactly on the sign-on
                // date.
                if (CrewDetails != null && CrewDetails.StartDate.HasValue)
                {
                    var allowEditHoursDays = VMService.ModuleService.GlobalSettings.CrewHoursOutsidePeriodAllowedInDays;
                    if (CrewDetails.IsActive)
                    {
                        SelectStartDate = CrewDetails.StartDate.Value.Date.AddDays(allowEditHoursDays * -1);
                    }
                    else
                    {
                        SelectStartDate = CrewDetails.StartDate.Value.Date;
                    }
                }

                // The old token is released and a new one created before the loads, and the two
                // record loads share it; GetVesselHeaderDetail takes no token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The three loads run concurrently, and the filter and row selection below run
                // only after all of them finish, so they see the loaded list.
                await Task.WhenAll(
                    GetvesselNextPosition(token),
                    GetWorkAndRestRecords(token),
                    GetVesselHeaderDetail(_selectedVessel.VesselId));

                _isInitialLoad = true;
                // The side filter is filled only when a vessel id, a vessel name and the filter
                // view all exist; otherwise it keeps its previous values.
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.VesselId) &&
                                 !string.IsNullOrWhiteSpace(VesselName) && WorkAndRestFilterView != null)
                {

                    WorkAndRestFilterView.VesselName = VesselName;
                    WorkAndRestFilterView.VesselId = _selectedVessel.VesselId;
                    WorkAndRestFilterView.WrkId = CrewDetails.WrkId;
                    WorkAndRestFilterView.CrewSignOnDate = CrewDetails.StartDate.Value.Date;
                    WorkAndRestFilterView.CrewSignOffDate = CrewDetails.EndDate?.Date;

                    // if sent from another page then select the record
                    if (parameters.ContainsKey("wktDat") && parameters["wktDat"] != null && WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                    {
                        // The match compares the full DateTime, so a wktDat with a time of day
                        // selects no row unless a TransactionDate carries the same time; at most
                        // the first match is checked.
                        var selectedWorkAndRestCrew = WorkAndRestDetailsList.Where(x => x.TransactionDate == SelectedMonth)
                            .FirstOrDefault();
                        if (selectedWorkAndRestCrew != null)
                        {
                            selectedWorkAndRestCrew.IsChecked = true;
                        }
                    }
                }
            }
            else if (IsVesselView && VMService.ModuleService.VesselDetails != null && (!string.IsNullOrEmpty(VMService.ModuleService.VesselUserDetail.CrewId) || !string.IsNullOrEmpty(VMService.ModuleService.VesselUserDetail.CrwIdTp)))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // This first wave fetches the header, the logged-in crew record and the current
                // regime; the crew member and vessel are built from their results below.
                await Task.WhenAll(
                    GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId),
                    GetLoggedInCrewDetail(new OnboardCrewMemberDetailRequest { VesselId = VMService.ModuleService.VesselDetails.VesselId, CrewId = VMService.ModuleService.VesselUserDetail.CrewId, CrewIdTp = VMService.ModuleService.VesselUserDetail.CrwIdTp }, token),
                    GetRegimes(VMService.ModuleService.VesselDetails.VesselId, token));

                if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                {
                    // The selected vessel is rebuilt from the freshly loaded header instead of
                    // coming from parameters, as it does in the office view.
                    _selectedVessel = new ManagementVesselDetail
                    {
                        VesselId = VesselHeaderDetail.VesselId,
                        VesselName = VesselHeaderDetail.VesselDetail.Name
                    };
                }

                if (_onBoardCrewDetails != null)
                {
                    // The crew member merges session identity fields (ids, names, department,
                    // rank) with the onboard record (work id, dates, designation, active flag);
                    // nothing is built when the onboard lookup returned no record or was
                    // cancelled.
                    CrewDetails = new VesselCrewMember()
                    {
                        CrewId = VMService.ModuleService.VesselUserDetail.CrewId,
                        CrwIdTp = VMService.ModuleService.VesselUserDetail.CrwIdTp,
                        DepartmentName = VMService.ModuleService.VesselUserDetail.DepartmentName,
                        DepId = VMService.ModuleService.VesselUserDetail.DepId,
                        FirstName = VMService.ModuleService.VesselUserDetail.UsrForename,
                        PCNNumber = VMService.ModuleService.VesselUserDetail.Pcnnumber,
                        RnkId = VMService.ModuleService.VesselUserDetail.RankId,
                        Surname = VMService.ModuleService.VesselUserDetail.UsrSurname,
                        WrkId = _onBoardCrewDetails.WrkId,
                        MiddleName = _onBoardCrewDetails.MiddleName,
                        StartDate = _onBoardCrewDetails.StartDate,
                        EndDate = _onBoardCrewDetails.EndDate,
                        Designation = _onBoardCrewDetails.RankDescription,
                        IsActive = Convert.ToBoolean(_onBoardCrewDetails.IsActive)
                    };

                    VesselName = _selectedVessel.VesselName;
                    CrewName = CrewDetails.FirstName + ", " + CrewDetails.Surname;
                    // A missing regime or blank regime name yields an empty string, and the value
                    // is also written back to CrewDetails so later copies carry it.
                    RegimeName = _currentRegime != null && !string.IsNullOrWhiteSpace(_currentRegime.RegimeName) ?
                        _currentRegime.RegimeName : string.Empty;

                    CrewDetails.RegimeName = RegimeName;

                    // This second wave is separate because it runs only after CrewDetails has been
                    // assembled from the first wave's results.
                    ReleaseCurrentCancelationToken();
                    token = CreateCurrentCancelationToken();
                    await Task.WhenAll(
                        GetvesselNextPosition(token),
                        GetWorkAndRestRecords(token));

                    _isInitialLoad = true;

                    // Unlike the office branch, WrkId is not assigned to the filter here.
                    if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.VesselId) &&
                                     !string.IsNullOrWhiteSpace(VesselName) && WorkAndRestFilterView != null)
                    {

                        WorkAndRestFilterView.VesselName = VesselName;
                        WorkAndRestFilterView.VesselId = _selectedVessel.VesselId;
                        WorkAndRestFilterView.CrewSignOnDate = CrewDetails.StartDate.Value.Date;
                        WorkAndRestFilterView.CrewSignOffDate = CrewDetails.EndDate?.Date;
                    }
                }
            }
            else
            {
                VMService.DialogService.Alert("You need to Sign on crew member in work and rest to add his daily working hours.\r\nKindly contact office to add crew in work & rest.");
            }

            RemoveIsBusy();

            // Self-appraisal is offered only when a crew member was resolved; after the alert path
            // CrewDetails stays at whatever value it held before.
            IsSelfAppraisalVisible = CrewDetails != null;

            // Missing vessel or crew values become empty strings so the generated tags never
            // contain nulls; CrewName and RegimeName are passed as they stand.
            var pageTags = new
            {
                VesselId = _selectedVessel?.VesselId ?? string.Empty,
                CrewMemberDetailWrkId = CrewDetails != null ? CrewDetails.WrkId : string.Empty,
                CrewMemberDetailCrewId = CrewDetails != null ? CrewDetails.CrewId : string.Empty,
                CrewName,
                RegimeName
            };
            // Param is the dictionary built above (the decoded one for string input), so
            // navigating back through this URL repeats the same refresh input.
            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(pageTags),
                Title = string.Format("Crew Hours - {0} ", _selectedVessel?.VesselName),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "WorkAndRest",
                    ViewName = "WorkAndRestCrewView",
                    Param = parameters,
                },
            });
            // Called last so command availability reflects the newly loaded crew, month and
            // records.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets _onBoardCrewDetails for RefreshDetails to read after Task.WhenAll. Cancellation is
        /// swallowed and leaves the previous value in place; other exceptions reach the awaiting
        /// Task.WhenAll. The busy counter is decremented in finally, so it is balanced on every
        /// exit.
        /// </summary>
        private async Task GetLoggedInCrewDetail(OnboardCrewMemberDetailRequest request, CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                _onBoardCrewDetails = await VMService.DataService.VesselServiceCoreAPI.GetLoggedInCrewDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Stores the vessel's current regime in _currentRegime, with the same cancellation and
        /// busy-counter handling as GetLoggedInCrewDetail.
        /// </summary>
        private async Task GetRegimes(string vesselId, CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                _currentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(vesselId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanUndo()
        {
            return _undoList != null && _undoList.Any();
        }

        /// <summary>
        /// Pops the latest snapshot, first records each affected cell's current state onto the redo
        /// stack, then restores the popped states. The current state is read from the dirty row
        /// with the same date, so the recording must happen before the restore or redo would
        /// capture the restored values.
        /// </summary>
        private void Undo()
        {
            if (_undoList != null && _undoList.Any())
            {
                var undoList = _undoList.Pop();
                var redoList = new List<CrewHoursUndoRedoViewModel>(undoList.Select(x => new CrewHoursUndoRedoViewModel
                {
                    TransactionDate = x.TransactionDate,
                    HourStat = new CrewHourStateViewModel
                    {
                        HourColumnName = x.HourStat.HourColumnName,
                        HourStat = GetHourStatByCoulmnName(
                            WorkAndRestDetailsList.Where(y => y.IsDirty && y.TransactionDate == x.TransactionDate)
                                .FirstOrDefault(), x.HourStat.HourColumnName)
                    }
                }).ToList());
                _redoList.Push(redoList);

                if (undoList != null && undoList.Any())
                {
                    // Resetting the first-cell state before re-applying cells keeps a
                    // half-finished drag selection from influencing the restored values.
                    _firstCellHourStat = default(WorkAndRestHourState);
                    undoList.ForEach(x =>
                    {
                        UndoSelectedCellTemplate(x);
                    });
                }
            }
        }

        private bool CanRedo()
        {
            return _redoList != null && _redoList.Any();
        }

        /// <summary>
        /// Mirror of Undo: pops a redo snapshot, records the current cell states onto the undo
        /// stack, then applies the popped states with the same cell routine Undo uses.
        /// </summary>
        private void Redo()
        {
            if (_redoList != null && _redoList.Any())
            {
                var redoList = _redoList.Pop();
                var undoList = new List<CrewHoursUndoRedoViewModel>(redoList.Select(x => new CrewHoursUndoRedoViewModel
                {
                    TransactionDate = x.TransactionDate,
                    HourStat = new CrewHourStateViewModel
                    {
                        HourColumnName = x.HourStat.HourColumnName,
                        HourStat = GetHourStatByCoulmnName(
                            WorkAndRestDetailsList.Where(y => y.IsDirty && y.TransactionDate == x.TransactionDate)
                                .FirstOrDefault(), x.HourStat.HourColumnName)
                    }
                }).ToList());
                _undoList.Push(undoList);

                if (redoList != null && redoList.Any())
                {
                    _firstCellHourStat = default(WorkAndRestHourState);
                    redoList.ForEach(x =>
                    {
                        UndoSelectedCellTemplate(x);
                    });
                }
            }
        }
        /// <summary>
        /// The header view model is created on first use and reused afterwards; only its VesselId
        /// changes before each refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Enabled only when the first day of the selected month lies between sign-on and sign-off
        /// inclusive. For example, signing on mid-month makes that month's first day earlier than
        /// the start, so the command stays disabled until the following month. GetValueOrDefault
        /// turns a missing EndDate into DateTime.MinValue, so a crew member without an EndDate
        /// never passes.
        /// </summary>
        private bool CanSetDefaultHors()
        {
            return CrewDetails != null && new DateTime(_selectedMonth.Year, _selectedMonth.Month, 1).Date >= CrewDetails.StartDate.GetValueOrDefault().Date && new DateTime(_selectedMonth.Year, _selectedMonth.Month, 1).Date <= CrewDetails.EndDate.GetValueOrDefault().Date;
        }

        private void SetDefaultHors()
        {
            // Restores the rank id captured during refresh, in case CrewDetails.RnkId was changed
            // since then.
            if (CrewDetails != null && !string.IsNullOrWhiteSpace(_rankId))
            {
                CrewDetails.RnkId = _rankId;
            }

            // The dialog receives a new VesselCrewMember filled from CrewDetails rather than the
            // instance this view holds.
            var crewDetails = new VesselCrewMember
            {
                Address = CrewDetails.Address,
                CrewId = CrewDetails.CrewId,
                CrwIdTp = CrewDetails.CrwIdTp,
                CrewPersonalDetailId = CrewDetails.CrewPersonalDetailId,
                DateOfBirth = CrewDetails.DateOfBirth,
                DepartmentName = CrewDetails.DepartmentName,
                DepId = CrewDetails.DepId,
                Designation = CrewDetails.Designation,
                EndDate = CrewDetails.EndDate,
                FirstName = CrewDetails.FirstName,
                Gender = CrewDetails.Gender,
                IsActive = CrewDetails.IsActive,
                IsSyncedCrewMember = CrewDetails.IsSyncedCrewMember,
                MiddleName = CrewDetails.MiddleName,
                NatId = CrewDetails.NatId,
                NationDescription = CrewDetails.NationDescription,
                PassPortNo = CrewDetails.PassPortNo,
                PCNNumber = CrewDetails.PCNNumber,
                RegimeName = CrewDetails.RegimeName,
                RgmId = CrewDetails.RgmId,
                RnkId = CrewDetails.RnkId,
                StartDate = CrewDetails.StartDate,
                Surname = CrewDetails.Surname,
                WatchKeeping = CrewDetails.WatchKeeping,
                WrkId = CrewDetails.WrkId
            };
            // _selectedVessel is dereferenced without a check, so a vessel must have been resolved
            // by a refresh before this runs.
            VMService.ModuleNavigationService.WorkAndRest.NavigatToSetDefaultHoursView(NavigationContext, crewDetails, _selectedVessel.VesselId, SelectedMonth.Date);

        }

        /// <summary>
        /// Requires the module permission behind the given security key, exactly one checked row,
        /// and a positive drill-hour total on that row; CanRemoveDrillHours guards
        /// RemoveDrillHours, which relies on that single checked row.
        /// </summary>
        private bool CanRemoveDrillHours()
        {
            return VMService.ModuleService.GetSecurityKey("WorkAndRest", "8EEBACCB-22E5-4A94-BC19-9ABCB9EBA553").Permission
                   && WorkAndRestDetailsList != null && WorkAndRestDetailsList.Count(x => x.IsChecked) == 1 && WorkAndRestDetailsList.FirstOrDefault(x => x.IsChecked).TotalDrillHours > 0;
        }

        private void RemoveDrillHours()
        {
            // Both work id and date come from the single checked row guaranteed by
            // CanRemoveDrillHours.
            var requestParameters = new RestAndWorkStartParameters
            {
                WrkId = WorkAndRestDetailsList.FirstOrDefault(x => x.IsChecked).WrkId,
                SelectedDate = WorkAndRestDetailsList.FirstOrDefault(x => x.IsChecked).TransactionDate,
                VesselId = _selectedVessel?.VesselId,
                CrewMemberDetail = CrewDetails
            };
            VMService.ModuleNavigationService.WorkAndRest.NavigateToRemoveDrillHoursDialogView(NavigationContext, requestParameters);

        }

        protected override void Initialise()
        {
            // Creates the filter view and an empty record list before any refresh, so the null
            // checks in RefreshDetails find them in place; the month defaults to the current date
            // until parameters supply one.
            WorkAndRestFilterView = new SideFilterViewModel(NavigationContext);
            WorkAndRestDetailsList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>();
            SelectedMonth = DateTime.Now;
            // The message is written to the backing field, so the change notification is raised by
            // hand for the bound property.
            _llyordRegisterApprovalMessage = VMService.ModuleService.GlobalSettings.WorkAndRestLRApprovalMessage;
            RaisePropertyChanged(() => LlyordRegisterApprovalMessage);
        }

        /// <summary>
        /// When the navigation context holds unsaved changes, the reload runs only after the user
        /// confirms; declining keeps the current data untouched.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            //Check if current tab is dirty, i.e it has data to be saved like Crew Hours
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                //If yes, ask the user to confirm if he wants to move to another tab and lose any unsaved data
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", confirmed =>
                {
                    //If user confirms to move, unload this tab and load new one
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        // The task returned by RefreshDetails is not awaited, so Refresh returns
                        // before loading completes.
                        RefreshDetails(parameter);
                    }
                });
            }
            else
            {
                //Do this if current page is not dirty
                RefreshDetails(parameter);
            }
        }

        /// <summary>
        /// Each command is checked for null because some may not have been created yet when this
        /// runs; every existing one re-evaluates its CanExecute, after which the base class updates
        /// its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CommitHoursCommand != null)
            {
                CommitHoursCommand.RaiseCanExecuteChanged();
            }

            if (ClearGridCommand != null)
            {
                ClearGridCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (RedoCommand != null)
            {
                RedoCommand.RaiseCanExecuteChanged();
            }

            if (UndoCommand != null)
            {
                UndoCommand.RaiseCanExecuteChanged();
            }

            if (SetDefaultHorsCommand != null)
            {
                SetDefaultHorsCommand.RaiseCanExecuteChanged();
            }

            if (_medicalLeaveCommand != null)
            {
                _medicalLeaveCommand.RaiseCanExecuteChanged();
            }

            if (_dataTemplateMouseUpCommand != null)
            {
                _dataTemplateMouseUpCommand.RaiseCanExecuteChanged();
            }
            if (_removeDrillHoursCommand != null)
            {
                _removeDrillHoursCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The handler is detached before the reference is dropped, so the progress object holds no
        /// callback into this view model afterwards; a second call does nothing because Progress is
        /// then null.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
    }
}
