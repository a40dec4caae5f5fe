/*
 * Implements the crew-level commands of the daily hours screen and the loading path that fills it.
 * Each command pairs a Can* predicate over the checked rows of CrewDailyHoursList with an action.
 * The action refuses to run while any row has unsaved edits, then either navigates to another Work
 * and Rest view or asks for confirmation and calls the vessel service. Approve and unapprove
 * collect WktId values from the checked rows, swap in a fresh cancellation token, hold the busy
 * indicator around the service call, and refresh the grid on success. RefreshDetails reads the
 * vessel and month from either a serialized string or a dictionary, loads lookups in parallel,
 * loads the crew records and publishes the page URL.
 */
#region Common Namespace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using Newtonsoft.Json;
#endregion Common Namespace

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Command Methods

        private bool CanViewVesselRegime()
        {
            // The regime can be viewed only once a vessel position is chosen and its regime name
            // is non-blank.
            return SelectedVesselPosition != null && !string.IsNullOrWhiteSpace(this.RegimeName);
        }

        private void ViewVesselRegime()
        {
            if (SelectedVesselPosition != null)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestViewRegimes(base.NavigationContext, SelectedVesselPosition.VesselId);
        }

        private void ChangeVesselRegime()
        {
            // The null guard stops navigation when no vessel position is selected.
            if (SelectedVesselPosition != null)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestChangeRegime(base.NavigationContext, SelectedVesselPosition.VesselId);
        }

        private bool CanEditCrew()
        {
            // The first count requires exactly one checked row, and the second requires that same
            // row to be active, so two checked rows or one checked inactive row both give false.
            return CrewDailyHoursList != null && CrewDailyHoursList.Count(x => x.CrewHoursStatHistory.IsChecked) == 1 && CrewDailyHoursList.Count(x => x.CrewHoursStatHistory.IsChecked && x.IsActive) == 1;
        }

        private void EditCrew()
        {
            // Pending unsaved edits block the command so they are not left behind by navigating
            // away.
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            else
            {
                if (CrewDailyHoursList != null && CrewDailyHoursList.Any())
                    VMService.ModuleNavigationService.WorkAndRest.WorkAndRestEditCrew(base.NavigationContext, CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).FirstOrDefault().WrkId);
            }
        }

        private bool CanApproveCrew()
        {
            // Every checked row must be Committed, and at least one must be dated today or earlier
            // and need no comment; with nothing checked, All is true but Any is false, so the
            // result is false. Permission then comes either from the team structure check or,
            // outside office-user view or without team structure, from the security key.
            return CrewDailyHoursList != null && CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).All(x => x.CrewHoursStatHistory.Status == WorkAndRestStatus.Committed) && CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).Any(x => x.CrewHoursStatHistory.TransactionDate.Date <= DateTime.Now.Date && x.CrewHoursStatHistory.Status == WorkAndRestStatus.Committed && !x.CrewHoursStatHistory.IsCommentRequired) && ((IsCrewTeamsStructureAccessible && CanTeamApproveResponsibilityDetail()) || ((!IsVesselOfficeUserView || !IsCrewTeamsStructureAccessible) && VMService.ModuleService.GetSecurityKey("WorkAndRest", "B92B861F-EA84-49ED-8B8C-6B8DD2493431").Permission));
        }

        private void ApproveCrew()
        {
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            else
            {
                // The approval only starts inside the Closed callback, and only when the user
                // answers Yes (value is true).
                var dialogSettings = new DialogParameters
                {
                    Content = "Do you want to approve hours ?",
                    CancelButtonContent = "No",
                    Header = "Approve Hours",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        if (value == true)
                        {
                            if (CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsChecked))
                                _ = ApproveHours();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogSettings);
            }
        }

        private async Task ApproveHours()
        {
            List<string> approveHours = new List<string>();
            // The inner check also drops rows that need a comment, which is why the success
            // message says such hours stay unapproved; no transaction-date filter is applied here.
            foreach (var items in CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.Status == WorkAndRestStatus.Committed))
            {
                if (items.CrewHoursStatHistory.Status == WorkAndRestStatus.Committed && !items.CrewHoursStatHistory.IsCommentRequired)
                {
                    approveHours.Add(items.CrewHoursStatHistory.WktId);
                }
            }

            // The previous token is released before a current one is taken, so this call gets its
            // own cancellation scope.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // If the call is canceled, this fresh instance stays in place, and its
            // OperationSuccess decides which alert appears below.
            UpdateResponse<List<string>> approveHoursStatus = new UpdateResponse<List<string>>();
            AddIsBusy();
            try
            {
                approveHoursStatus = await VMService.DataService.VesselServiceCoreAPI.ApproveCrewMemberDetail(approveHours, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so each AddIsBusy is matched by a RemoveIsBusy even when the
                // call throws.
                RemoveIsBusy();
            }
            // A null response or OperationSuccess false, including after cancellation, shows the
            // error alert instead.
            if (approveHoursStatus != null && approveHoursStatus.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Committed hours have been approved. Hours without mandatory comments have not been approved.");
                ReleaseCurrentCancelationToken();
                // Reloads the grid so rows show their new status after approval.
                RefreshGrid();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Approve Hours failed.");
            }
        }

        private bool CanCombineCrew()
        {
            // Same single-selection rule as editing, but the checked row must also not be a synced
            // crew member.
            return CrewDailyHoursList != null && CrewDailyHoursList.Count(x => x.CrewHoursStatHistory.IsChecked) == 1 && CrewDailyHoursList.Count(x => x.CrewHoursStatHistory.IsChecked && !x.IsSyncedCrewMember && x.IsActive) == 1;
        }

        private void CombineCrew()
        {
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            else
            {
                if (CrewDailyHoursList != null && SelectedVesselPosition != null && CrewDailyHoursList.Any())
                {
                    // Today must fall inside the row's sign-on to sign-off range, both ends
                    // inclusive; for example, StartDate the 1st and EndDate the 10th allow the
                    // 10th but alert on the 11th.
                    if (CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).FirstOrDefault().StartDate <= DateTime.Now.Date &&
                        CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).FirstOrDefault().EndDate >= DateTime.Now.Date)
                    {
                        VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewCombine(base.NavigationContext, SelectedVesselPosition.VesselId,
                            CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).FirstOrDefault().WrkId);
                    }
                    else
                    {
                        VMService.DialogService.Alert("Crew cannot be combined after sign off or before sign on date.");
                    }
                }
            }
        }

        private bool CanUnApproveCrew()
        {
            // Every checked row must be Approved and active, dated no later than today, and dated
            // strictly after the first day of last month. For example, on 15 March the cutoff is 1
            // February, so 2 February through 15 March pass while 1 February fails. The permission
            // rule matches approval but checks a different security key.
            return CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsChecked) && CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).All(x => x.CrewHoursStatHistory.TransactionDate.Date <= DateTime.Now.Date
                && x.CrewHoursStatHistory.TransactionDate.Date > new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1)
                && x.CrewHoursStatHistory.Status == WorkAndRestStatus.Approved
                && x.IsActive) && ((IsCrewTeamsStructureAccessible && CanTeamApproveResponsibilityDetail()) || ((!IsVesselOfficeUserView || !IsCrewTeamsStructureAccessible) && VMService.ModuleService.GetSecurityKey("WorkAndRest", "430BD8EB-0F04-4460-B361-BD55C3AA5134").Permission));
        }

        private void UnApproveCrew()
        {
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            else
            {
                var dialogSettings = new DialogParameters
                {
                    Content = "Do you want to unapprove hours ?",
                    CancelButtonContent = "No",
                    Header = "Unapprove Hours",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Unapproval only starts when the user confirms with Yes.
                        if (value == true)
                        {
                            if (CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsChecked))
                                _ = UnApproveHours();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogSettings);
            }
        }

        private async Task UnApproveHours()
        {
            List<string> UnapproveHours = new List<string>();
            // Collects every checked Approved row; the date and active rules were already enforced
            // by CanUnApproveCrew.
            foreach (var items in CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.Status == WorkAndRestStatus.Approved))
            {
                if (items.CrewHoursStatHistory.Status == WorkAndRestStatus.Approved)
                {
                    UnapproveHours.Add(items.CrewHoursStatHistory.WktId);
                }
            }

            // The token is refreshed the same way as in ApproveHours.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // On cancellation this fresh instance remains, and its OperationSuccess selects the
            // alert below.
            UpdateResponse<List<string>> UnapproveHoursStatus = new UpdateResponse<List<string>>();
            AddIsBusy();
            try
            {
                UnapproveHoursStatus = await VMService.DataService.VesselServiceCoreAPI.UnapproveCrewMemberDetail(UnapproveHours, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (UnapproveHoursStatus != null && UnapproveHoursStatus.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Unapprove Hours successfully.");
                ReleaseCurrentCancelationToken();
                // Reloads the grid so the unapproved rows show their new status.
                RefreshGrid();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unapprove Hours failed.");
            }
        }
        #endregion Command Methods

        #region Generic - BaseViewModel methods

        /// <summary>
        /// Refreshes the details for the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private async Task RefreshDetails(object parameter)
        {
            // Dirty flags on both the view model and the navigation context are cleared first, so
            // the unsaved-edit guards do not block commands after a reload.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            var parameters = new Dictionary<string, object>();
            // A string parameter is parsed into source parameters, with the vessel carried as JSON
            // and the month as text; otherwise the parameter is expected to be a dictionary
            // holding the typed vessel object.
            if (parameter != null && parameter is string)
            {
                parameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), parameter as string) as Dictionary<string, object>;
                string selectedVesselJson = parameters["SelectedVessel"].ToString();
                SelectedVesselPosition = JsonConvert.DeserializeObject<ManagementVesselDetail>(selectedVesselJson);
                string fromDateJson = parameters["FromDate"].ToString();
                SelectedMonth = Convert.ToDateTime(fromDateJson);
            }
            else
            {
                parameters = parameter as Dictionary<string, object>;
                SelectedMonth = Convert.ToDateTime(parameters["FromDate"]);
                SelectedVesselPosition = (ManagementVesselDetail)parameters["SelectedVessel"];
            }

            if (parameters != null)
            {
                // A vessel menu item is built from the position only when none exists yet; its
                // DisplayText feeds the page title below.
                if (SelectedVessel == null && SelectedVesselPosition != null)
                {
                    SelectedVessel = new UserMenuItem { Identifier = SelectedVesselPosition.VesselId, DisplayText = SelectedVesselPosition.VesselName };
                }

                ReleaseCurrentCancelationToken();
                // One new token is shared by the parallel loads; GetVesselHeaderDetail is called
                // without it.
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The loads run concurrently, and a cancellation of any of them is swallowed,
                    // so loading continues with whatever data arrived.
                    await Task.WhenAll(GetCurrentUserAsync(token), GetVesselPosition(token), GetVesAttributeLookup(token), GetConfigurationDetails(token),
                        GetDepartments(token), GetVesselHeaderDetail(SelectedVesselPosition.VesselId));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Called only after the parallel loads have finished or been canceled.
                GetCrewDailyHoursRecords();
                _isInitialLoad = true;
                // Tags carry the vessel id, or an empty string when no position is set, plus the
                // regime name.
                var pageTags = new
                {
                    VesselId = SelectedVesselPosition != null ? SelectedVesselPosition.VesselId : string.Empty,
                    Regime = RegimeName,
                };

                // The original parameters are stored in the navigation details so the page can be
                // reopened with the same vessel and month.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(pageTags, null, null, true),
                    Title = $"Crew Daily Hours - {_selectedVessel?.DisplayText} ",
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "WorkAndRest",
                        ViewName = "CrewDailyHoursView",
                        Param = parameters
                    }
                });
            }
        }

        private async Task GetVesAttributeLookup(CancellationToken token)
        {
            // Paired with RemoveIsBusy in finally, nested inside the busy state that
            // RefreshDetails already holds.
            AddIsBusy();
            try
            {
                // Requests a single attribute lookup by its id.
                var vesGlobalAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(new VesAttributeLookupDetailRequest
                {
                    VlkIds = new List<string>
                    {
                        "MRAA00000174"
                    }
                }, token);

                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {
                    var item = vesGlobalAttributes.FirstOrDefault();
                    // VlkName is parsed as the save chunk size, with 20 used when it is blank; for
                    // example, "50" gives 50. An empty lookup result leaves saveChunkSize
                    // unchanged.
                    saveChunkSize = item != null && !string.IsNullOrWhiteSpace(item.VlkName) ? Convert.ToInt32(item.VlkName) : 20;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion Generic - BaseViewModel methods
    }
}
