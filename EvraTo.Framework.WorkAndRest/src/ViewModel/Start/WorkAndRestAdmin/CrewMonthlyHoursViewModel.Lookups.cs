/*
 * Loads the lookups and permission data behind a crew monthly hours screen: the vessel's
 * departments, the onboard crew list for one department and month, the current user, and a vessel
 * attribute that switches on team-structure checks. The loaders bracket their calls with
 * AddIsBusy/RemoveIsBusy and quietly ignore OperationCanceledException. GetOnBoardCrewList starts
 * a refresh, and its completion runs GetData, which picks SelectedCrew and releases the busy count
 * the refresh added. GetConfigurationDetails fills _crewAppraiseeList only when the team flag is
 * on, and that fetch is skipped unless CurrentUser is already loaded. The Can* predicates combine
 * security keys, that flag and that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Compares only TimeSpan.Hours, so an error at 1 day 3 hours 40 minutes matches hour 3,
        /// and the minutes and days are ignored.
        /// </summary>
        private bool GetHoursErrors(int hour, List<CrewErrors> crewErrorList)
        {
            var errors = crewErrorList.Where(x => x.TimeSpan.Hours == hour);
            return errors.Any();
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            // Fetches once, and only after the initial load, when Departments exists and is still
            // empty; a null Departments skips the fetch entirely.
            if (!_isInitialLoad)
            {
                if (Departments != null)
                {
                    if (!Departments.Any())
                    {
                        var data = new List<Lookup>();
                        AddIsBusy();

                        try
                        {
                            // The caller's token is passed through, so a cancelled load just
                            // leaves Departments empty, and a later call fetches again.
                            data = await this.VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_selectedVessel.VesselId, cancelToken);

                            // A null or empty reply keeps the empty list, so the next call
                            // retries; otherwise items are sorted by Identifier.
                            if (data != null && data.Any())
                            {
                                this.Departments = data.OrderBy(x => x.Identifier).ToList();
                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }
                    }
                }
            }
        }

        private void GetOnBoardCrewList()
        {
            // The collection is created and GetData subscribed only when it is missing, so
            // repeated calls do not attach GetData more than once.
            if (OnBoardCrewList == null)
            {
                OnBoardCrewList = new OnboardCrewDetailCollectionViewModel(this.NavigationContext);
                OnBoardCrewList.OnRefreshComplete = OnBoardCrewList.OnRefreshComplete + GetData;
            }
            // Old rows are cleared before the new request so stale crew from another department or
            // month are not shown during the refresh.
            if (OnBoardCrewList != null && OnBoardCrewList.Any())
            {
                OnBoardCrewList.Clear();
            }

            // The range spans the whole selected month, from day 1 to _totalDayInMonth; for
            // February 2024 with _totalDayInMonth at 29 it runs 1 to 29 February. A day count
            // beyond the month's length makes the DateTime constructor throw, and
            // SelectedDepartment must be set.
            OnBoardCrewList.RequestParameter = new CrewWorkHistoryResquest
            {
                VesId = _selectedVessel.VesselId,
                DepId = this.SelectedDepartment.Identifier,
                FromDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1),
                ToDate = new DateTime(SelectedMonth.Year, SelectedMonth.Month, _totalDayInMonth)
            };
            // This busy count is released by GetData's finally when OnRefreshComplete fires, not
            // here.
            this.AddIsBusy();
            OnBoardCrewList.Refresh();
        }

        private void GetData()
        {
            try
            {
                try
                {
                    // Takes the first loaded crew whose WrkId matches CrewDetails, or null if none
                    // match; any exception, such as a NullReferenceException when CrewDetails is
                    // null, is swallowed and leaves SelectedCrew unchanged.
                    SelectedCrew = OnBoardCrewList.Where(x => x.WrkId == CrewDetails.WrkId).FirstOrDefault();
                }
                catch (Exception)
                {

                }
            }
            finally
            {
                // Balances the AddIsBusy made just before OnBoardCrewList.Refresh.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called when the crew monthly hours record is UPDATED
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            //Checks if the record is UPDATE.
            if (WorkAndRestDetailsList != null)
            {
                // True only when at least one enabled row exists and every enabled row is checked;
                // with no enabled rows it is false. The backing field is assigned directly, so the
                // change notification is raised explicitly on the next line.
                _isSelectAllRecords = WorkAndRestDetailsList.Where(x => x.IsRowEnable).Any() && WorkAndRestDetailsList.Where(x => x.IsRowEnable).ToList().All(x => x.IsChecked);
                RaisePropertyChanged(() => IsSelectAllRecords);
                // Commands depending on checked rows, such as drill-hour removal, need
                // re-evaluation after a row changes.
                RaiseCommandChanges();

                //The total values is been reset
                this.TotalOverTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalOverTimeHours);
                this.TotalNormalTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalNormalHours);
                this.TotalTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalHours);
                this.TotalRestTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalRestHours);
            }
        }

        #region CLEAR HOURS AFTER SIGN OFF

        private bool CanClearHoursAfterSignOff()
        {
            // Because && binds tighter than ||, this reads as: crew present and either a team
            // approver with team structure on, or the security key granted when the user is not an
            // office view or team structure is off. With team structure on and an office view,
            // only the approver path can allow it.
            return CrewDetails != null &&
                ((this.IsCrewTeamsStructureAccessible && this.CanTeamApproverResponsibilityDetail()) ||
                (!this.IsVesselOfficeUserView || !this.IsCrewTeamsStructureAccessible)
                    && this.VMService.ModuleService.GetSecurityKey("WorkAndRest", "A75FAA34-D8D7-46B9-9047-F6977FEE4025").Permission);
        }

        private void ClearHoursAfterSignOff()
        {
            // Active crew are stopped with a warning; only crew who are no longer active reach
            // navigation.
            if (CrewDetails != null && CrewDetails.IsActive)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Clear hours functionality is applicable for signed off crew only.");
                return;
            }
            // The sign-off date is passed both on the parameters and inside the
            // ClearCrewHoursRequest given as SharedObject.
            this.VMService.ModuleNavigationService.WorkAndRest.NavigateToCrewClearHoursAfterSignOff(this.NavigationContext, new RestAndWorkStartParameters
            {
                CrewSignOffDate = CrewDetails.EndDate,
                CrewMemberDetail = CrewDetails,
                SharedObject = new ClearCrewHoursRequest
                {
                    CrewId = CrewDetails.CrewId,
                    CrewIdTemp = CrewDetails.CrwIdTp,
                    SignOffDate = CrewDetails.EndDate,
                    WrkId = CrewDetails.WrkId,
                    VesselId = _selectedVessel?.VesselId
                }
            });
        }

        #endregion


        #region CURRENT USER
        private async Task GetCurrentUserAsync()
        {
            // Cancels any earlier pending load before creating the token for this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Cleared first, so after a cancelled or failed call CurrentUser stays null, and
            // GetCrewAppraiseList then skips fetching.
            CurrentUser = null;
            this.AddIsBusy();

            try
            {
                CurrentUser = await this.VMService.DataService.SSSharedAPI.GetUserDetail(token);
            }
            catch (OperationCanceledException)
            {
                // Its because user has moved to different page, we can safely ignore or log it
            }
            finally
            {
                this.RemoveIsBusy();
            }



        }
        #endregion

        #region CHECK CREW SPECIFIC SECURITY
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            List<VesselSpecificAttribute> result = null;

            // Only the ManageCrewTeamsStructure attribute is requested.
            List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> request = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType>();
            request.Add(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ManageCrewTeamsStructure);

            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                {
                    VesselId = _selectedVessel.VesselId,
                    AttributeType = request

                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // When the reply is empty or lacks the attribute, IsCrewTeamsStructureAccessible keeps
            // whatever value it had before.
            if (result != null && result.Any())
            {
                if (result.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ManageCrewTeamsStructure)))
                {
                    var manageCrew = result.Where(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.ManageCrewTeamsStructure)).FirstOrDefault();
                    // Parsed as (manageCrew != null && ValueBit.HasValue) ? Value : false, so a
                    // missing ValueBit counts as off.
                    IsCrewTeamsStructureAccessible = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                }
            }

            // Responsibility data is loaded only when team structure is on, reusing the same
            // token.
            if (IsCrewTeamsStructureAccessible)
            {
                await GetCrewAppraiseList(token);
            }

        }

        #endregion


        #region GET CREW RESPONSIBILITY DETAILS BASED ON SVLID
        private async Task GetCrewAppraiseList(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // Without a current user or vessel id nothing is fetched and _crewAppraiseeList
                // keeps its previous contents.
                if (CurrentUser != null && _selectedVessel.VesselId != null)
                {
                    VesselCrewTeamHierarchyRequest request = new VesselCrewTeamHierarchyRequest()
                    {
                        VesselId = _selectedVessel.VesselId,
                        SvlId = CurrentUser.SvlId,
                        CrewId = CurrentUser.CrewId,
                        SetId = CurrentUser.SetId,
                        CrewIdTp = CurrentUser.CrwIdTp,
                        IsUnsyncCrewRequired = true
                    };

                    // The request is keyed by the current user's SvlId, CrewId, SetId and CrwIdTp,
                    // with IsUnsyncCrewRequired set to true.
                    _crewAppraiseeList = await this.VMService.DataService.VesselOnboardCrewService.GetResponsibilityDetailsBasedOnSvlId(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        private bool CanTeamApproverResponsibilityDetail()
        {
            // Requires team structure on, a non-empty list with at least one entry having a CthId,
            // and CrewDetails; then any approver entry covering the crew by temporary id (only
            // when CrwIdTp is non-blank), by the SetId and CrewId pair, or by berth SvlId.
            return IsCrewTeamsStructureAccessible
                   && _crewAppraiseeList != null
                   && _crewAppraiseeList.Any()
                   && _crewAppraiseeList.Any(x => !string.IsNullOrWhiteSpace(x.CthId))
                   && CrewDetails != null
                   && ((!string.IsNullOrWhiteSpace(CrewDetails.CrwIdTp) && _crewAppraiseeList.Any(x => x.IsWKRApprover
                                                                                                              && x.TeamCrewDetail != null
                                                                                                                  && x.TeamCrewDetail.Any(y => y.CrewIdTemp == CrewDetails.CrwIdTp)))
                   || _crewAppraiseeList.Any(x => x.IsWKRApprover && x.TeamCrewDetail != null
                                                                      && x.TeamCrewDetail.Any(y => y.SetId == CrewDetails.SetId && y.CrewId == CrewDetails.CrewId))
                        || _crewAppraiseeList.Any(x => x.IsWKRApprover && x.TeamBerthDetail != null
                                                                      && x.TeamBerthDetail.Any(y => y.SvlId == CrewDetails.SvlId)));
        }
        private bool CanTeamResponsibilityDetail()
        {
            // Same matching as CanTeamApproverResponsibilityDetail, but the covering entry must
            // have IsWKRDataAdmin instead of IsWKRApprover.
            return IsCrewTeamsStructureAccessible
                && _crewAppraiseeList != null
                && _crewAppraiseeList.Any()
                && _crewAppraiseeList.Any(x => !string.IsNullOrWhiteSpace(x.CthId))
                && CrewDetails != null
                && ((!string.IsNullOrWhiteSpace(CrewDetails.CrwIdTp) && _crewAppraiseeList.Any(x => x.IsWKRDataAdmin
                                                                                                           && x.TeamCrewDetail != null
                                                                                                               && x.TeamCrewDetail.Any(y => y.CrewIdTemp == CrewDetails.CrwIdTp)))
                   || _crewAppraiseeList.Any(x => x.IsWKRDataAdmin && x.TeamCrewDetail != null
                                                                       && x.TeamCrewDetail.Any(y => y.SetId == CrewDetails.SetId && y.CrewId == CrewDetails.CrewId))
                   || _crewAppraiseeList.Any(x => x.IsWKRDataAdmin && x.TeamBerthDetail != null
                                                                      && x.TeamBerthDetail.Any(y => y.SvlId == CrewDetails.SvlId)));
        }
        #endregion

        #region REMOVE DRILL HOURS
        private bool CanRemoveDrillHours()
        {
            // Needs the security key, a selected crew, exactly one checked row, and drill hours on
            // that row; the count check keeps the FirstOrDefault below non-null.
            return this.VMService.ModuleService.GetSecurityKey("WorkAndRest", "8EEBACCB-22E5-4A94-BC19-9ABCB9EBA553").Permission
                && SelectedCrew != null && WorkAndRestDetailsList != null && WorkAndRestDetailsList.Count(x => x.IsChecked) == 1
                && WorkAndRestDetailsList.FirstOrDefault(x => x.IsChecked).TotalDrillHours > 0;
        }

        private void RemoveDrillHours()
        {
            // The date comes from the single checked row that CanRemoveDrillHours required.
            var restAndWorkStartParameters = new RestAndWorkStartParameters
            {
                WrkId = SelectedCrew.WrkId,
                SelectedDate = WorkAndRestDetailsList.FirstOrDefault(x => x.IsChecked).TransactionDate,
                VesselId = _selectedVessel?.VesselId,
                CrewMemberDetail = CrewDetails
            };
            this.VMService.ModuleNavigationService.WorkAndRest.NavigateToRemoveDrillHoursDialogView(this.NavigationContext, restAndWorkStartParameters);
        }
        #endregion
        #endregion

        #region Implemented Abstract Methods
        protected override void Initialise()
        {
            // Starting with an empty list lets GetDepartments pass its emptiness check and fetch
            // on first use.
            Departments = new List<Lookup>();
            OnBoardCrewList = new OnboardCrewDetailCollectionViewModel(this.NavigationContext);
            // GetData is subscribed here at creation, matching the lazy path in
            // GetOnBoardCrewList, so the handler is attached once per collection.
            OnBoardCrewList.OnRefreshComplete = OnBoardCrewList.OnRefreshComplete + GetData;
            WorkAndRestFilterView = new SideFilterViewModel(this.NavigationContext);
            WorkAndRestDetailsList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>();
            // The month defaults to the current local date; only its year and month are used in
            // requests.
            SelectedMonth = System.DateTime.Now;
        }

        protected override void Refresh(object parameter)
        {
            // With unsaved changes the user must confirm; RefreshDetails runs only on an explicit
            // true, so a null or false answer leaves the screen as it is.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                this.VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", (confirmed) =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        RefreshDetails(parameter);
                    }
                });
            }
            else
            {
                RefreshDetails(parameter);
            }
        }

        #endregion
    }
}
