/*
 * Backs a dialog that adds a new HOB report or edits an existing one. RefreshAsync reads the
 * caller's parameters and loads the group and status lookups in parallel. It then either loads the
 * report by id (edit) or builds a new one with defaults for the previous calendar month and a
 * generated name. Save validates the details; for a new report it first asks the service whether
 * the period overlaps an existing report, and on overlap it either offers through a confirm dialog
 * to save an overlapping report tied to a parent report or shows an error. A successful save
 * passes the saved ids to the caller's refresh callback and calls CloseAfterSave, while changes on
 * the detail view model re-evaluate whether Save is enabled.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class AddEditHOBReportDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Null in add mode; a non-null value selects edit mode in RefreshAsync and the "updated"
        /// rather than "added" success message.
        /// </summary>
        private string _hobReportId;
        /// <summary>
        /// Group to preselect for a new report; it is applied only when the loaded group list
        /// contains it.
        /// </summary>
        private string _hobGroupId;
        private string _hobGroupName;
        /// <summary>
        /// Holds the server's report count for the chosen group and end date, then that count plus
        /// one, which becomes the suffix of the generated name.
        /// </summary>
        private int _hobCount;
        /// <summary>
        /// Lets CanSave enable Save for a new report whose defaults were fully filled in, even
        /// before anything is marked dirty.
        /// </summary>
        private bool _isHobReportsDetailsAutoAssigned = false;


        /// <summary>
        /// Caller-supplied callback invoked with the saved report id and group id after a
        /// successful save; cleared in Cleanup.
        /// </summary>
        private Action<string, string> _refreshAction;
        /// <summary>
        /// Replaced in RefreshAsync; each new instance gets this class's PropertyChanged handler so
        /// Save availability follows its edits.
        /// </summary>
        public HobReportDetailsViewModel HOBReportDetail
        {
            get => hobReportDetail;
            set => Set(() => HOBReportDetail, ref hobReportDetail, value);
        }
        public List<Lookup> HOBGroupList
        {
            get => hobGroupList;
            set => Set(() => HOBGroupList, ref hobGroupList, value);
        }
        public List<Lookup> StatusList
        {
            get => statusList;
            set => Set(() => StatusList, ref statusList, value);
        }
        /// <summary>
        /// Set to one year before today in add mode and cleared in edit mode.
        /// </summary>
        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }
        /// <summary>
        /// Set to today in add mode and cleared in edit mode.
        /// </summary>
        public DateTime? SelectableEndDate
        {
            get
            {
                return _selectableEndDate;
            }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }
        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        /// <summary>
        /// Created lazily on first access, so code elsewhere raises CanExecuteChanged only when the
        /// backing field is already set.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return saveCommand
                    ?? (saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public RelayCommand CancelCommand
        {
            get
            {
                return cancelCommand
                    ?? (cancelCommand = new RelayCommand(Cancel));
            }
        }
        private bool _isEditMode = false;
        private DateTime? _selectableStartDate = null;
        private DateTime? _selectableEndDate = null;
        private HobReportDetailsViewModel hobReportDetail;
        private List<Lookup> hobGroupList = null;
        private List<Lookup> statusList = null;
        private RelayCommand saveCommand;
        private RelayCommand cancelCommand;


        /// <summary>
        /// Passes empty strings and null to the base navigation view model.
        /// </summary>
        public AddEditHOBReportDialogViewModel() : base("", "", null) { }

        /// <summary>
        /// A cancelled call, or a null or empty result, leaves HOBGroupList unchanged, which keeps
        /// any earlier list.
        /// </summary>
        private async Task GetHOBGroupList()
        {
            List<Lookup> hobGroupList = new List<Lookup>();
            AddIsBusy();
            try
            {
                hobGroupList = await VMService.DataService.CrewingDataserviceAPI.GetUserMappedHobGroupList(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (hobGroupList != null && hobGroupList.Any())
            {
                HOBGroupList = hobGroupList;
            }
        }
        private async Task GetHOBStatusList()
        {
            List<Lookup> hobStatusList = new List<Lookup>();
            AddIsBusy();
            try
            {
                hobStatusList = await VMService.DataService.CrewingDataserviceAPI.GetHobGroupReportStatusList(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (hobStatusList != null && hobStatusList.Any())
            {
                StatusList = hobStatusList;
            }
        }
        /// <summary>
        /// If the lookup is cancelled or returns null, HOBReportDetail stays unset, so CanSave
        /// returns false and Save does nothing.
        /// </summary>
        private async Task GetHOBReport()
        {
            HobReportDetails hobReportDetail = new HobReportDetails();
            AddIsBusy();
            try
            {
                hobReportDetail = await VMService.DataService.CrewingDataserviceAPI.GetHobGroupReportDetailsById(_hobReportId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (hobReportDetail != null)
            {
                HOBReportDetail = new HobReportDetailsViewModel(hobReportDetail, NavigationContext);
                HOBReportDetail.PropertyChanged += HOBReportDetails_PropertyChanged;
            }
        }
        /// <summary>
        /// Runs as the command handler. Edits go straight to saving; only new reports go through
        /// the overlap check first.
        /// </summary>
        private async void Save()
        {
            if (HOBReportDetail != null && HOBReportDetail.Validate())
            {
                if (string.IsNullOrWhiteSpace(HOBReportDetail.HobReportId))
                {
                    // A fresh token is shared by the overlap check and the vessel lookup below.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Starts true, so a cancelled check is treated as no overlap and the report is
                    // saved normally.
                    bool validateOverLappedHobReport = true;
                    AddIsBusy();
                    try
                    {
                        validateOverLappedHobReport = await VMService.DataService.CrewHOBService.ValidateOverlappedHOBGroupReport(new ValidateHOBGroupReportRequest
                        {
                            HobGroupId = HOBReportDetail.HobGroupId,
                            HobReportEndDate = HOBReportDetail.HobReportEndDate,
                            HobReportStartDate = HOBReportDetail.HobReportStartDate
                        }, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // False means the period overlaps an existing report for this group.
                    if (!validateOverLappedHobReport)
                    {
                        OverlapHobReportVesselDetailsResponse result = await GetVesselIdsForOverlapHobReportAsync(token);
                        // The overlapping save is offered only when the server returns a parent
                        // report id and at least one vessel id; anything else gets the plain
                        // error.
                        if (result != null && !string.IsNullOrWhiteSpace(result.ParentHrpId) && result.VesselIds != null && result.VesselIds.Any())
                        {
                            DialogParameters dialogParameters = new DialogParameters
                            {
                                Content = "Extra Crew present for overlapping HOB Report. Do you want to create Overlapping HOB Report for Extra Crew?",
                                CancelButtonContent = "No",
                                OkButtonContent = "Yes",
                                Closed = async value =>
                                {
                                    // Equals handles a boxed or null dialog result; only an
                                    // explicit true saves the overlapping report.
                                    if(Equals(value, true))
                                    {
                                        await SaveHobGroupDetailsDetailsAsync(result.VesselIds,result.ParentHrpId);
                                    }
                                }
                            };

                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "A user cannot create a new report group within the same reporting period.");
                        }
                        // Returns so the ordinary save below does not run; on overlap the save
                        // happens only from the dialog callback.
                        return;
                    }
                }
                await SaveHobGroupDetailsDetailsAsync();
            }
        }

        private async Task<OverlapHobReportVesselDetailsResponse> GetVesselIdsForOverlapHobReportAsync(System.Threading.CancellationToken token)
        {
            OverlapHobReportVesselDetailsResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewHOBService.GetVesselIdsForOverlapHobReport(new ValidateHOBGroupReportRequest
                {
                    HobGroupId = HOBReportDetail.HobGroupId,
                    HobReportEndDate = HOBReportDetail.HobReportEndDate,
                    HobReportStartDate = HOBReportDetail.HobReportStartDate
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// With no arguments this saves the report as edited. The parent id and vessel ids are
        /// written onto the entity only when both are supplied, marking it as an overlapping
        /// report.
        /// </summary>
        private async Task SaveHobGroupDetailsDetailsAsync(List<string> vesselIds = null, string parentHrpId = null)
        {
            UpdateResponse<HobReportDetails> response = new UpdateResponse<HobReportDetails>();
            // With no detail or entity, nothing is sent and the default-constructed response is
            // what the success check sees.
            if (HOBReportDetail != null && HOBReportDetail.Entity != null)
            {
                HobReportDetails hobReportDetails = HOBReportDetail.Entity;
                if (!string.IsNullOrWhiteSpace(parentHrpId) && vesselIds != null && vesselIds.Any())
                {
                    hobReportDetails.ParentHrpId = parentHrpId;
                    hobReportDetails.VesselIds = vesselIds;
                }
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.SaveHobGroupReportDetails(hobReportDetails, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (response != null && response.OperationSuccess)
            {
                // The message is chosen by how the dialog was opened, not by the id on the saved
                // entity.
                if (!string.IsNullOrWhiteSpace(_hobReportId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "HOB report updated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "HOB report added successfully.");
                }
                // The callback is skipped when the response carries no result, though the dialog
                // still closes.
                if (_refreshAction != null && response.Result != null)
                {
                    _refreshAction(response.Result.HobReportId, response.Result.HobGroupId);
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save HOB report.");
            }
        }
        /// <summary>
        /// Enabled when there is a report and it is either dirty or fully auto-filled for a new
        /// report.
        /// </summary>
        private bool CanSave()
        {
            if (HOBReportDetail != null && (HOBReportDetail.IsDirty || _isHobReportsDetailsAutoAssigned))
            {
                return true;
            }
            return false;
        }
        private void Cancel()
        {
            Close();
        }
        /// <summary>
        /// Any property change on the report re-evaluates Save and Cancel availability.
        /// </summary>
        private void HOBReportDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds "group description_month_year_count+1". For example, group description G, an end
        /// date in month 3 of year Y and a server count of 2 give "G_3_Y_3"; the month is not
        /// zero-padded. Nothing happens without a chosen group, an end date and a loaded group
        /// list.
        /// </summary>
        private async Task UpdateNameAsync()
        {
            if (hobReportDetail != null && HOBGroupList != null && !string.IsNullOrWhiteSpace(hobReportDetail.HobGroupId) && hobReportDetail.HobReportEndDate.HasValue)
            {
                await FetchHOBCount();
                // The new report is numbered after the existing ones; if the fetch was cancelled,
                // the previous stored count is incremented instead.
                _hobCount = _hobCount + 1;
                // Gives an empty description part when the group id is not in the list.
                _hobGroupName = HOBGroupList.Where(x => x.Identifier == hobReportDetail.HobGroupId).Select(x => x.Description).FirstOrDefault();
                hobReportDetail.HobReportName = _hobGroupName + "_" + hobReportDetail.HobReportEndDate.GetValueOrDefault().Month.ToString() + "_" + hobReportDetail.HobReportEndDate.GetValueOrDefault().Year.ToString() + "_" + _hobCount.ToString();
            }
        }
        /// <summary>
        /// Adapts the asynchronous name update to the detail view model's OnUpdateName callback.
        /// </summary>
        private async void OnHobNameUpdated()
        {
            await UpdateNameAsync();
        }
        /// <summary>
        /// The group id is sent as CplId, and the end date is read with GetValueOrDefault; callers
        /// check HasValue before calling.
        /// </summary>
        private async Task FetchHOBCount()
        {
           
            HOBReportCountRequest request = new HOBReportCountRequest
            {
                CplId = hobReportDetail.HobGroupId,
                HrpEndDate = hobReportDetail.HobReportEndDate.GetValueOrDefault()
            };
            AddIsBusy();
            try
            {
                
                _hobCount = await VMService.DataService.CrewHOBService.GetHobReportCountByHOBId(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// When a parameter is given, it must be a Dictionary&lt;string, object&gt; with the keys
        /// HOBGroupId, HOBReportId and HOBRefreshAction; without one, the previously stored values
        /// are kept.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> dictParameters = parameter as Dictionary<string, object>;
                _hobGroupId = dictParameters["HOBGroupId"] as string;
                _hobReportId = dictParameters["HOBReportId"] as string;
                _refreshAction = dictParameters["HOBRefreshAction"] as Action<string, string>;
            }
            // Both lookups finish before the mode is chosen because the defaults and the name
            // depend on them.
            await Task.WhenAll(GetHOBGroupList(), GetHOBStatusList());
            // Any non-null id, even an empty one, selects edit mode.
            if (_hobReportId != null)
            {
                Title = "Edit HOB Report";
                IsEditMode = true;
                await GetHOBReport();
                SelectableEndDate = null;
                SelectableStartDate = null;
            }
            else
            {
                Title = "Add HOB Report";
                HOBReportDetail = new HobReportDetailsViewModel(NavigationContext);
                HOBReportDetail.IsHobReportActive = true;
                if (StatusList != null && StatusList.Any())
                {
                    // Picks the default status by a fixed identifier; if the list lacks it, the
                    // status is null.
                    HOBReportDetail.HobReportStatusId = StatusList.FirstOrDefault(x => x.Identifier == "GLAS00000002")?.Identifier;
                }
                if (!string.IsNullOrWhiteSpace(_hobGroupId) && HOBGroupList != null && HOBGroupList.Any(x => x.Identifier == _hobGroupId))
                {
                    HOBReportDetail.HobGroupId = HOBGroupList.FirstOrDefault(x => x.Identifier == _hobGroupId)?.Identifier;
                }
                HOBReportDetail.PropertyChanged += HOBReportDetails_PropertyChanged;
                // Date bounds for a new report: from one year ago up to today.
                SelectableEndDate = DateTime.Now.Date;
                SelectableStartDate = DateTime.Now.Date.AddYears(-1);
                // The default period is the whole previous calendar month. For example, any day in
                // a month M gives a start on the 1st of month M−1 and an end on the day before the
                // 1st of M. In January, AddMonths moves the range into December of the previous
                // year.
                DateTime today = DateTime.Today;

                DateTime firstDayOfMonth = new DateTime(today.Year, today.Month, 1);

                HOBReportDetail.HobReportStartDate = firstDayOfMonth.AddMonths(-1);

                HOBReportDetail.HobReportEndDate = firstDayOfMonth.AddDays(-1);
                await UpdateNameAsync();
                // True only if the name was generated, which requires a preselected group found in
                // the loaded list and the default end date above.
                _isHobReportsDetailsAutoAssigned = HOBReportDetail != null && !string.IsNullOrWhiteSpace(HOBReportDetail.HobGroupId) && !string.IsNullOrWhiteSpace(HOBReportDetail.HobReportName) && HOBReportDetail.HobReportStartDate != null && HOBReportDetail.HobReportEndDate != null;
                // Raised directly because the flag above does not raise PropertyChanged itself.
                if (saveCommand != null)
                {
                    SaveCommand.RaiseCanExecuteChanged();
                }

            }
            if (HOBReportDetail != null)
            {
                // Called for both modes only after the report was loaded or its defaults assigned.
                HOBReportDetail.SetStartMarkDirty();
                // Hooked after the defaults are written, so later edits regenerate the name.
                HOBReportDetail.OnUpdateName = OnHobNameUpdated;
            }
        }
        /// <summary>
        /// Refreshes CanExecute only for commands already created, then lets the base class refresh
        /// its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Drops the callback, empties and releases both lookup lists, and cleans up the report
        /// view model. Resetting the command fields makes the getters build new commands if they
        /// are accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (_refreshAction != null)
                _refreshAction = null;
            if (HOBGroupList != null)
            {
                HOBGroupList.Clear();
                HOBGroupList = null;
            }
            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }
            if (HOBReportDetail != null)
            {
                HOBReportDetail.Cleanup();
                HOBReportDetail = null;
            }
            saveCommand = null;
            cancelCommand = null;
            base.Cleanup();
        }
    }
}
