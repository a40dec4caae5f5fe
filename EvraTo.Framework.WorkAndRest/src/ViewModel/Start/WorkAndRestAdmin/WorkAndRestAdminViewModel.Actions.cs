/*
 * Handlers for the work-and-rest admin screen's commands: they reload crew hour details when a
 * crew member is updated or the month changes, set the department filter, toggle row selection,
 * and open the daily hours, comments, variance report and monthly hours views. They share
 * CrewTimeSheet, SelectedVessel and SelectedMonth, and the comments and warnings handlers also
 * record the clicked row in _selectedCrew. Handlers that open views build a ManagementVesselDetail
 * from SelectedVessel's Identifier and DisplayText.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Action Methods

        /// <summary>
        /// A null crew member does nothing. Otherwise hour details are reloaded first, and
        /// ApplyCommandChanges runs on whatever CrewTimeSheet holds after that reload.
        /// </summary>
        private void RefreshCrewTimeSheet(VesselCrewMember isCrewUpdated)
        {
            if (isCrewUpdated != null)
            {
                GetCrewHourDetails();

                if (CrewTimeSheet != null)
                {
                    CrewTimeSheet.ApplyCommandChanges();
                }
            }
        }

        /// <summary>
        /// A null department is ignored, so the current SelectedDepartment stays in place.
        /// </summary>
        private void FilterListWithDept(Lookup dept)
        {
            if (dept != null)
            {
                SelectedDepartment = dept;
            }
        }

        /// <summary>
        /// Days "29", "30" and "31" need a vessel, a timesheet with at least one row and the
        /// matching IsDay flag. For example, "30" with a vessel and two rows returns IsDay30. Any
        /// other string, null included, returns true when a vessel is selected and the timesheet
        /// has any row.
        /// </summary>
        private bool CanShowDailyHours(string day)
        {
            switch (day)
            {
                case "29":
                    if (SelectedVessel != null && CrewTimeSheet != null && CrewTimeSheet.Any())
                    {
                        return day == "29" ? IsDay29 : false;
                    }
                    else
                    {
                        return false;
                    }
                case "30":
                    if (SelectedVessel != null && CrewTimeSheet != null && CrewTimeSheet.Any())
                    {
                        return day == "30" ? IsDay30 : false;
                    }
                    else
                    {
                        return false;
                    }
                case "31":
                    if (SelectedVessel != null && CrewTimeSheet != null && CrewTimeSheet.Any())
                    {
                        return day == "31" ? IsDay31 : false;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    if (SelectedVessel != null && CrewTimeSheet != null)
                    {
                        return CrewTimeSheet.Any();
                    }
                    else
                    {
                        return false;
                    }
            }

        }

        /// <summary>
        /// SelectedVessel is read without a null check, so a vessel must already be selected. The
        /// day string is parsed with Convert.ToInt32 and used for both the start and end dates. For
        /// example, "15" gives day 15 of SelectedMonth twice. A non-numeric string throws
        /// FormatException, and a day past the month's end throws ArgumentOutOfRangeException.
        /// </summary>
        private void ShowDailyHours(string day)
        {
            ManagementVesselDetail vessel = new ManagementVesselDetail { VesselId = SelectedVessel.Identifier, VesselName = SelectedVessel.DisplayText };
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestDailyHours(NavigationContext, vessel, new DateTime(SelectedMonth.Year, SelectedMonth.Month, Convert.ToInt32(day)), new DateTime(SelectedMonth.Year, SelectedMonth.Month, Convert.ToInt32(day)));
        }

        private void SelectAllAction()
        {
            if (CrewTimeSheet != null && CrewTimeSheet.Any())
            {
                // The flag is read once before the loop. Only rows whose IsCheckEnable is true get
                // IsChecked set, so disabled rows keep their state.
                bool isSelectAll = IsSelectAllRecords;
                CrewTimeSheet.Where(crew => crew.IsCheckEnable).ToList().ForEach(x => x.IsChecked = isSelectAll);
            }
        }

        private void ShowComments(Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel selectedCell)
        {
            if (selectedCell != null && selectedCell.Entity != null && SelectedVessel != null)
            {
                // The clicked row is stored before the comments view opens. An empty string is
                // passed as the final argument.
                _selectedCrew = selectedCell;
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAddDeleteComments(NavigationContext, selectedCell.Entity, SelectedMonth, SelectedVessel.Identifier, string.Empty);
            }
        }

        private void ShowWarnings(Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel selectedCell)
        {
            // Unlike ShowComments, this needs no vessel; a null identifier is passed when none is
            // selected.
            if (selectedCell != null && selectedCell.Entity != null)
            {
                _selectedCrew = selectedCell;
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestVarianceReport(NavigationContext, selectedCell.Entity, SelectedVessel != null ? SelectedVessel.Identifier : null);
            }
        }

        private void NavigateCrewHours(IEnumerable<GridViewCellInfo> selectedCells)
        {
            // Only the first selected cell is used. If its item is not a crew history row, or no
            // vessel is selected, nothing opens.
            if (selectedCells != null && selectedCells.FirstOrDefault() != null)
            {
                Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel selectedCrew = selectedCells.FirstOrDefault().Item as Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel;
                if (selectedCrew == null || SelectedVessel == null)
                {
                    return;
                }
                // The row's fields are copied into a VesselCrewMember. Note that CrwId goes to
                // CrewId and CrewIdTp goes to CrwIdTp.
                VesselCrewMember crewDetail = new VesselCrewMember
                {
                    DepartmentName = selectedCrew.Department,
                    DepId = selectedCrew.DepId,
                    Designation = selectedCrew.RankDescription,
                    EndDate = selectedCrew.EndDate,
                    FirstName = selectedCrew.FirstName,
                    IsSyncedCrewMember = selectedCrew.IsSyncedCrewMember,
                    MiddleName = selectedCrew.MiddleName,
                    RegimeName = selectedCrew.RegimeName,
                    RgmId = selectedCrew.RgmId,
                    RnkId = selectedCrew.RnkId,
                    StartDate = selectedCrew.StartDate,
                    Surname = selectedCrew.Surname,
                    WrkId = selectedCrew.WrkId,
                    IsActive = selectedCrew.IsActive,
                    RankChangeMessage = selectedCrew.RankChangeMessage,
                    CrewId = selectedCrew.CrwId,
                    CrwIdTp = selectedCrew.CrewIdTp,
                    SetId = selectedCrew.SetId,
                    SvlId = selectedCrew.SvlId
                };
                ManagementVesselDetail vessel = new ManagementVesselDetail { VesselId = SelectedVessel.Identifier, VesselName = SelectedVessel.DisplayText };
                // The view also needs a non-blank vessel identifier, and the row's IsActive is
                // passed separately.
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && selectedCrew != null)
                {
                    VMService.ModuleNavigationService.WorkAndRest.WorkAndRestMonthlyHoursView(NavigationContext, crewDetail, vessel, SelectedMonth, selectedCrew.IsActive);
                }
            }
        }

        #endregion
        #region Can execute Methods

        /// <summary>
        /// Always true, so the command is always enabled.
        /// </summary>
        private bool CanGetDepartCrewDetails()
        {
            return true;
        }

        #endregion

        #region Response Methods
        /// <summary>
        /// The body is empty, so this command has no effect.
        /// </summary>
        private void GetDepartCrewDetails()
        {
        }

        /// <summary>
        /// Changing the month reloads hour details for the newly selected month.
        /// </summary>
        private void MonthChanged()
        {
            GetCrewHourDetails();
        }
        #endregion
    }
}
