/*
 * Tears down the admin view model. It first stops listening for the messenger notifications it
 * handles, then cleans up and drops each child view model and collection it holds. It then clears
 * its cached command instances and finally runs the base cleanup.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Override
        /// <summary>
        /// Handlers are removed first, so later messages no longer reach this instance's handlers
        /// such as RefreshCrewTimeSheet, UpdateRegime or RefreshCommentsAgainstWarning.
        /// </summary>
        public override void Cleanup()
        {
            // This overload names no handler, so it removes every string registration this
            // recipient has for the CrewSelectionChanged token. The calls below name the exact
            // handler, each with the token and payload type used for that registration.
            Messenger.Default.Unregister<string>(this,
                NotificationMessage.CrewSelectionChanged.ToString());
            Messenger.Default.Unregister<bool>(this,
                NotificationMessage.CrewAddEdit.ToString(), RefreshCrewTimeSheet);
            Messenger.Default.Unregister<VesselCrewMember>(this,
                NotificationMessage.CrewUpdated.ToString(), RefreshCrewTimeSheet);
            Messenger.Default.Unregister<bool>
                (this, NotificationMessage.CrewCombineSuccessfully.ToString(), UpdateCrewCombineStatus);
            Messenger.Default.Unregister<RegimeDetail>
                    (this, NotificationMessage.ChangeRegimeSuccessfully.ToString(), UpdateRegime);

            Messenger.Default.Unregister<List<TransactionComments>>(this, NotificationMessage.CommentAdded.ToString(),
                RefreshCommentsAgainstWarning);

            _isInitialLoad = false;

            if (CrewTimeSheet != null)
            {
                CrewTimeSheet.Cleanup();
                CrewTimeSheet = null;
            }

            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }

            if (Departments != null)
            {
                Departments.Clear();
                Departments = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (SideListFilter != null)
            {
                // The ApplyFilterAction handler is detached before the filter is cleaned up, so
                // the filter no longer holds a delegate pointing back to GetVesselComponent on
                // this instance.
                SideListFilter.ApplyFilterAction -= GetVesselComponent;
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            if (CurrentDateMarker != null)
            {
                CurrentDateMarker.Cleanup();
                CurrentDateMarker = null;
            }

            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }

            // _vesselHeaderDetail and _selectedCrew are cleaned up and nulled through their fields
            // directly, so no property setter runs for them.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_selectedCrew != null)
            {
                _selectedCrew.Cleanup();
                _selectedCrew = null;
            }

            if (CrewTeamList != null)
            {
                CrewTeamList.Cleanup();
                CrewTeamList = null;
            }

            if (SelectedTeam != null)
            {
                SelectedTeam.Cleanup();
                SelectedTeam = null;
            }

            if (MenuItemGroup != null)
            {
                MenuItemGroup.Cleanup();
                _menuItemGroup = null;
            }


            // The cached command fields are set to null so none of those command objects stays
            // referenced from this view model. Each one is nulled whether or not it was ever
            // created.
            _showDailyHoursCommand = null;
            _navigateCrewHoursCommand = null;
            _showWarningCommand = null;
            _showCommentsCommand = null;
            _refreshCommand = null;
            _viewRegimeCommand = null;
            _changeRegimeCommand = null;
            _printCommand = null;
            _crewMonthlySummaryReportCommand = null;
            _crewDailyHoursReportCommand = null;
            _individualMonthlyHoursReportCommand = null;
            _monthlyBlankTemplateReportCommand = null;
            _crewILORestReportCommand = null;
            _crewILOWorkReportCommand = null;
            _adminReportCommand = null;
            _varianceReportCommand = null;
            _watchHoursCommand = null;
            _showDayCommentsCommand = null;
            _navigateResponsibilityCommand = null;
            _crewMonthlySummaryExcelReportCommand = null;
            _individualMonthlyHoursExcelReportCommand = null;
            _importDrillCommand = null;

            // base.Cleanup runs last, after every child has been released.
            base.Cleanup();
        }
        #endregion



    }
}
