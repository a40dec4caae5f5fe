/*
 * Drives the users tab of a crew pool configuration. Refresh receives the selected pool summary
 * and prepares the shared user-role lookup for a table chosen by pool type. It then builds a
 * detail view model from the summary's cloned detail and a user collection from that detail. Last,
 * it decides whether planning-cell details are shown and whether edit access comes from a service
 * call or is granted locally. The user collection's change handler marks every user dirty on the
 * first change after loading, and Refresh clears that dirty state again when the navigation
 * context was dirty. Cleanup releases the detail, the summary, the user list and the static role
 * lookup in turn.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Extensions;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

    internal class CrewPoolVesselConfigurationUsersTabViewModel : TabItemViewModel<CrewPoolSummaryViewModel>
    {
        /// <summary>
        /// Pool passed to the last Refresh; Cleanup also calls Cleanup on it and drops it, so this
        /// tab ends the summary's use.
        /// </summary>
        private CrewPoolSummaryViewModel _crewPoolDetailSummary;
        /// <summary>
        /// Wraps the result of GetClone on the summary's detail rather than the summary's own
        /// CrewPoolDetail object.
        /// </summary>
        private CrewPoolDetailViewModel _crewPoolDetails;
        private bool _isShowPlanningCellDetails;
        private CrewPoolUserCollection _crewPoolUserList;
        /// <summary>
        /// Reset to a default instance on each Refresh before the outcome for the pool type is
        /// known.
        /// </summary>
        public UserEditAccessResponse _cellEditPermission;

        public bool IsShowPlanningCellDetails
        {
            get
            {
                return _isShowPlanningCellDetails;
            }

            set
            {
                Set(() => IsShowPlanningCellDetails, ref _isShowPlanningCellDetails, value);
            }
        }

        public CrewPoolUserCollection CrewPoolUserList
        {
            get
            {
                return _crewPoolUserList;
            }

            set
            {
                Set(() => CrewPoolUserList, ref _crewPoolUserList, value);
            }
        }
        public UserEditAccessResponse CellEditPermission
        {
            get
            {
                return _cellEditPermission;
            }
            set
            {
                Set(() => CellEditPermission, ref _cellEditPermission, value);
            }
        }

        /// <summary>
        /// Fixed hint text for the view; it does not depend on the loaded pool.
        /// </summary>
        public string CrewCellMaintainerUserInfoMessage
        {
            get
            {
                return "Only one manager can be assigned to one cell. \"Display As Contact\" can be selected if user has a valid email address.";
            }
        }

        public CrewPoolVesselConfigurationUsersTabViewModel(INavigationContext navigationContext) :
         base(navigationContext, "USERS", false)
        {
            IsShowPlanningCellDetails = false;
            CellEditPermission = new UserEditAccessResponse();
        }
        /// <summary>
        /// With no summary or no detail this sets null, and GetAssignUserTabDetails then leaves the
        /// previous user list as it was.
        /// </summary>
        private void SetCrewPoolDetails()
        {
            if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolDetail != null)
            {
                _crewPoolDetails = new CrewPoolDetailViewModel(_crewPoolDetailSummary.CrewPoolDetail.GetClone(), NavigationContext);
            }
            else
            {
                _crewPoolDetails = null;
            }
        }

        private void GetAssignUserTabDetails()
        {
            if (_crewPoolDetails != null && _crewPoolDetails.Entity != null)
            {
                if (CrewPoolUserList != null)
                {
                    // The handler is detached before Clear so emptying the old list does not mark
                    // its users dirty.
                    CrewPoolUserList.CollectionChanged -= CrewPoolUserList_CollectionChanged;
                    CrewPoolUserList.Clear();
                }
                    
                CrewPoolUserList = new CrewPoolUserCollection(NavigationContext,
                _crewPoolDetails.Entity.CrewPoolUsers.Select(y => new CrewPoolUserDetailViewModel(y, NavigationContext)).ToList());
                CrewPoolUserList.AddIsBusy();
                CrewPoolUserList.Refresh();
                CrewPoolUserList.RemoveIsBusy();
                // Attached only after the load and Refresh, so filling the list does not count as
                // a user edit.
                CrewPoolUserList.CollectionChanged += CrewPoolUserList_CollectionChanged;
                CrewPoolUserList.UserDetailsList.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        private void CrewPoolUserList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the first change marks users, because once any item is dirty this check fails.
            // Example: three clean users and one added gives four items, all marked with
            // AddIsDirty; a later removal finds dirty items and does nothing.
            if (CrewPoolUserList != null && !CrewPoolUserList.ToList().Any(x => x.IsDirty))
            {
                CrewPoolUserList.ToList().ForEach(x => x.AddIsDirty());
            }
        }

        private async Task CheckUserHasPermission()
        {
            // With a blank pool id no call is made and CellEditPermission stays the default
            // instance set in Refresh.
            if (_crewPoolDetailSummary != null && !string.IsNullOrWhiteSpace(_crewPoolDetailSummary.CrewPoolId))
            {
                AddIsBusy();
                try
                {
                    // A cancelled request leaves CellEditPermission at the fresh default set in
                    // Refresh. RemoveIsBusy sits in a finally, so the busy count is always
                    // lowered.
                    CellEditPermission = await VMService.DataService.CrewingDataserviceAPI.CheckUserHasEditAccess(null, _crewPoolDetailSummary.CrewPoolId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    /* Do Nothing */
                }
                finally
                {
                    RemoveIsBusy();
                }

            }
        }

        private async Task InitUserRolesPersistanceAsyncAsync(CancellationToken token)
        {
            // Hidden recruitment cells use the CrewRecruitmentCell table and every other pool type
            // uses the LicenceManagement key. The enum key goes through Convert.ToInt32, so it
            // must parse as a number or FormatException is thrown.
            string tableName = _crewPoolDetailSummary.CrewPoolType ==
            Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPoolType.HiddenRecruitmentCell)) ? "CrewRecruitmentCell" : EnumsHelper.GetKeyValue(CrewMasterDataTables.LicenceManagement);
            AddIsBusy();
            try
            {
                // Static call: the role lookup is shared by the user detail view models and is
                // released in Cleanup through CleanupUserRolesPersistance.
                await CrewPoolUserDetailViewModel.InitUserRolesPersistanceAsync(tableName, VMService, token);
            }
            catch (OperationCanceledException)
            {
                /* Do Nothing */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// async void, so callers cannot await it. The role lookup is awaited before any user
        /// detail view model is created, and the detail is built before the user list is read from
        /// it.
        /// </summary>
        public override async void Refresh(CrewPoolSummaryViewModel parameter)
        {
            _crewPoolDetailSummary = parameter;
            // Reset first so a permission from the previous pool never carries over, even when the
            // new parameter is null.
            CellEditPermission = new UserEditAccessResponse();
            if (_crewPoolDetailSummary != null)
            {
                if (_crewPoolDetailSummary != null)
                {
                    var token = GetCurrentCancellationToken();
                    await InitUserRolesPersistanceAsyncAsync(token);
                    SetCrewPoolDetails();
                    GetAssignUserTabDetails();
                    // A pool whose type text equals the PlanningCell or RecruitmentCell key shows
                    // planning details and awaits the service check. Any other type hides them and
                    // sets HasEditAccess to true on the local instance without a call.
                    if (_crewPoolDetailSummary != null && (_crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.PlanningCell) || _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.RecruitmentCell)))
                    {
                        IsShowPlanningCellDetails = true;
                        await CheckUserHasPermission();
                    }
                    else
                    {
                        IsShowPlanningCellDetails = false;
                        if (CellEditPermission != null)
                        {
                            CellEditPermission.HasEditAccess = true;
                        }
                    }
                }            
                // When the context is dirty after loading, each user's and the context's dirty
                // flags are cleared, so a freshly refreshed tab reports no pending changes.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    if (CrewPoolUserList != null)
                    {
                        CrewPoolUserList.ToList().ForEach(x => x.ClearIsDirty());
                    }
                    NavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Releases the detail, summary, user list and permission, then the static role lookup, and
        /// calls the base class last.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewPoolDetails != null)
            {
                _crewPoolDetails.Cleanup();
                _crewPoolDetails = null;
            }
            if (_crewPoolDetailSummary != null)
            {
                _crewPoolDetailSummary.Cleanup();
                _crewPoolDetailSummary = null;
            }
            if (CrewPoolUserList != null)
            {
                CrewPoolUserList.Cleanup();
                CrewPoolUserList = null;
            }
            if (CellEditPermission != null)
            {
                CellEditPermission = null;
            }

            CrewPoolUserDetailViewModel.CleanupUserRolesPersistance();

            base.Cleanup();
        }
    }
}
