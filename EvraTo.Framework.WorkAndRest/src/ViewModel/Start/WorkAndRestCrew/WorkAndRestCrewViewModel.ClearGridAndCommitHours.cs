/*
 * Implements the crew work-and-rest grid's row selection, its running totals, and the Clear and
 * Commit actions. SelectAllAction pushes the header select-all flag down to the enabled rows.
 * OnIsWorkAndRestRecordUpdated works the other way: it derives that flag from the rows and
 * recomputes the four grid totals. CanClearGrid and CanCommitHours decide when each action is
 * allowed from the checked rows. ClearGrid and CommitHours refuse to run while any row has unsaved
 * edits, ask for confirmation, build a SaveHoursDetail from the checked rows and pass it to
 * ClearAndSaveWorkAndRest. Clearing resets the rows in the grid first and builds the request from
 * those reset rows, while committing leaves the rows as they are and sets COMMITTED only in the
 * request.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Contracts;
using EvraTo.Framework.WorkAndRest.View.Start;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using CommonServiceLocator;
using System.Windows;
using EvraTo.Framework.Resource.Implementation;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Reports whether any crew error falls in the given hour by comparing TimeSpan.Hours,
        /// which is only the hours component from 0 to 23. For example, an error at 1 day 02:30
        /// matches hour 2. A null list makes Any throw ArgumentNullException.
        /// </summary>
        private bool GetHoursErrors(int hour, System.Collections.Generic.List<CrewErrors> crewErrorList)
        {
            return crewErrorList.Any(x => x.TimeSpan.Hours == hour);
        }

        private void SelectAllAction()
        {
            if (WorkAndRestDetailsList != null)
            {
                // The header flag is read once into a local, so every row receives the same value
                // for the whole loop.
                bool isSelectAll = IsSelectAllRecords;

                // Only enabled rows are changed. Disabled rows keep whatever check state they
                // already had.
                WorkAndRestDetailsList.Where(x => x.IsRowEnable).ToList().ForEach(x => x.IsChecked = isSelectAll);
            }
        }

        private void OnIsWorkAndRestRecordUpdated()
        {
            if (WorkAndRestDetailsList != null)
            {
                // Writes the backing field rather than the property, so the change notification
                // for IsSelectAllRecords is raised by hand on the next line. The Any guard is
                // needed because All returns true on an empty sequence, which would tick
                // select-all when there are no enabled rows. For example, with three enabled rows
                // and two checked, the flag is false; once all three are checked, it becomes true.
                _isSelectAllRecords = WorkAndRestDetailsList.Where(x => x.IsRowEnable).Any() &&
                    WorkAndRestDetailsList.Where(x => x.IsRowEnable)
                    .ToList()
                    .All(x => x.IsChecked);

                RaisePropertyChanged(() => IsSelectAllRecords);
                RaiseCommandChanges();

                // The totals add up every row in the grid, whether checked, unchecked or disabled,
                // so they do not follow the selection.
                TotalOverTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalOverTimeHours);
                TotalNormalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalNormalHours);
                TotalTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalHours);
                TotalRestTimeHours = WorkAndRestDetailsList.Sum(x => x.TotalRestHours);
            }
        }

        private bool CanClearGrid()
        {
            // Clear is allowed only when at least one row is checked and no checked row has a null
            // status or is Approved. Clearing also needs either the vessel view or the permission
            // behind the security key. The key is sent only when IsVesselView is false, because ||
            // stops at the first true.
            return WorkAndRestDetailsList != null &&
                WorkAndRestDetailsList.Any(x => x.IsChecked) &&
                !WorkAndRestDetailsList
                .ToList()
                .Where(x => x.IsChecked && (x.Status == null || x.Status == WorkAndRestStatus.Approved))
                .Any() &&
                (IsVesselView || VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission);
        }

        private void ClearGrid()
        {
            // Unsaved edits block the action before any dialog is shown. This keeps a clear from
            // mixing pending grid edits with the reset values.
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please save or cancel before performing any action.");
                return;
            }
            // The request object is created here but filled only inside the Closed callback, which
            // captures it.
            SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail();
            this.VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Are you sure you want to clear all selected crew hours?\n\nApproved hours will not be cleared.",
                CancelButtonContent = "No",
                Header = "Clear Grid",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // The dialog result is a nullable bool, so a closed dialog (null) is treated
                    // the same as No.
                    if (value == true)
                    {
                        if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                        {
                            // Rows are reset in place before the request is built. Only rows that
                            // are both checked and enabled are changed, and CanClearGrid has
                            // already kept out checked rows that are Approved or have a null
                            // status.
                            WorkAndRestDetailsList
                             .ToList()
                             .Where(x => x.IsChecked && x.IsRowEnable)
                              .ToList()
                             .ForEach(x =>
                                         {
                                             // Status, approval and description fields are nulled,
                                             // so the reset row no longer shows any workflow
                                             // state.
                                             x.IsWatch = false;
                                             x.Status = null;
                                             x.ApprovedDate = null;
                                             x.WorkAndRestStatusDescription = null;
                                             x.WorkAndRestStatusShortCode = null;
                                             // Each of the 24 hour cells is reset by hand, one per
                                             // hour from 00 to 23. Adding or removing an hour
                                             // property means changing this list as well.
                                             x.Hour00.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour01.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour02.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour03.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour04.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour05.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour06.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour07.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour08.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour09.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour10.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour11.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour12.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour13.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour14.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour15.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour16.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour17.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour18.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour19.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour20.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour21.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour22.HourStat = WorkAndRestHourState.NONE;
                                             x.Hour23.HourStat = WorkAndRestHourState.NONE;

                                             // Setting rest hours to 0 and the comment to null
                                             // here means the request built below picks up these
                                             // cleared values.
                                             x.TotalRestHours = 0;
                                             x.Comment = null;
                                         });

                            // The same filter as the reset loop is used, so the request holds
                            // exactly the rows that were just reset. Because it reads them after
                            // the reset, ApprovedDate, Comment and Status go out as null and
                            // RestCount as 0. HourCount1 to HourCount48 are copied as the rows
                            // hold them; this method does not reset them. IsClearGrid is set to
                            // true on every entry.
                            saveCrewWorkHours.CrewMonthHistory = WorkAndRestDetailsList
                            .ToList().Where(x => x.IsChecked && x.IsRowEnable)
                            .Select(x =>
                                   new CrewMonthHistoryResponse
                                   {
                                       ApprovedDate = x.ApprovedDate,
                                       Comment = x.Comment,
                                       CommentCount = 0,
                                       Comments = null,
                                       CrewErrors = x.Entity.CrewErrors,
                                       HourCount1 = x.HourCount1,
                                       HourCount2 = x.HourCount2,
                                       HourCount3 = x.HourCount3,
                                       HourCount4 = x.HourCount4,
                                       HourCount5 = x.HourCount5,
                                       HourCount6 = x.HourCount6,
                                       HourCount7 = x.HourCount7,
                                       HourCount8 = x.HourCount8,
                                       HourCount9 = x.HourCount9,
                                       HourCount10 = x.HourCount10,
                                       HourCount11 = x.HourCount11,
                                       HourCount12 = x.HourCount12,
                                       HourCount13 = x.HourCount13,
                                       HourCount14 = x.HourCount14,
                                       HourCount15 = x.HourCount15,
                                       HourCount16 = x.HourCount16,
                                       HourCount17 = x.HourCount17,
                                       HourCount18 = x.HourCount18,
                                       HourCount19 = x.HourCount19,
                                       HourCount20 = x.HourCount20,
                                       HourCount21 = x.HourCount21,
                                       HourCount22 = x.HourCount22,
                                       HourCount23 = x.HourCount23,
                                       HourCount24 = x.HourCount24,
                                       HourCount25 = x.HourCount25,
                                       HourCount26 = x.HourCount26,
                                       HourCount27 = x.HourCount27,
                                       HourCount28 = x.HourCount28,
                                       HourCount29 = x.HourCount29,
                                       HourCount30 = x.HourCount30,
                                       HourCount31 = x.HourCount31,
                                       HourCount32 = x.HourCount32,
                                       HourCount33 = x.HourCount33,
                                       HourCount34 = x.HourCount34,
                                       HourCount35 = x.HourCount35,
                                       HourCount36 = x.HourCount36,
                                       HourCount37 = x.HourCount37,
                                       HourCount38 = x.HourCount38,
                                       HourCount39 = x.HourCount39,
                                       HourCount40 = x.HourCount40,
                                       HourCount41 = x.HourCount41,
                                       HourCount42 = x.HourCount42,
                                       HourCount43 = x.HourCount43,
                                       HourCount44 = x.HourCount44,
                                       HourCount45 = x.HourCount45,
                                       HourCount46 = x.HourCount46,
                                       HourCount47 = x.HourCount47,
                                       HourCount48 = x.HourCount48,
                                       IsWatch = x.IsWatch,
                                       RestCount = Convert.ToByte(x.TotalRestHours),
                                       Status = x.Status,
                                       TransactionDate = x.TransactionDate,
                                       RgmId = (x.RgmId == null) ? _crewDetails.RgmId : x.RgmId,
                                       VesId = (x.VesId == null) ? _selectedVessel.VesselId : x.VesId,
                                       WktId = x.WktId,
                                       WrkId = (x.WrkId == null) ? _crewDetails.WrkId : x.WrkId,
                                       IsClearGrid = true,
                                   }).ToList();

                            // The returned value is discarded and not awaited, so the dialog
                            // callback returns without waiting for the save. The last argument is
                            // false here and true in CommitHours.
                            _ = ClearAndSaveWorkAndRest(saveCrewWorkHours, "Clear Crew Hours successfully.", "Clear Crew Hours failed!.", false);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Commit is allowed only when at least one row is checked and every checked row is PENDING
        /// with a transaction date no later than today on the local clock. For example, checked
        /// PENDING rows dated today and yesterday allow a commit, but one checked row dated
        /// tomorrow blocks it. Unchecked rows are ignored, and unlike clearing, enabled state and
        /// security permission are not checked.
        /// </summary>
        private bool CanCommitHours()
        {

            return this.WorkAndRestDetailsList != null &&
                   this.WorkAndRestDetailsList.Any(x => x.IsChecked) &&
                   this.WorkAndRestDetailsList.Where(x => x.IsChecked).All(x => x.TransactionDate.Date <= DateTime.Now.Date && x.Status == WorkAndRestStatus.PENDING);
        }

        private void CommitHours()
        {
            // Same unsaved-edit guard as ClearGrid. Without it, the IsDirty filter below would
            // quietly leave edited rows out of the commit.
            if (this.WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please save or cancel before performing any action.");
                return;
            }
            SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail();

            this.VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Are you sure you want to commit all selected hours?",
                CancelButtonContent = "No",
                Header = "Commit Hours",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // As in ClearGrid, only an explicit Yes proceeds; No and a null result both do
                    // nothing.
                    if (value == true)
                    {
                        if (this.WorkAndRestDetailsList != null && this.WorkAndRestDetailsList.Any())
                        {
                                // Rows are not changed here. COMMITTED is set only on the outgoing
                                // entries, so the grid keeps showing PENDING until something else
                                // reloads or updates it. The filter keeps only checked, clean,
                                // PENDING rows and does not look at IsRowEnable. CommentCount is
                                // copied from the entity rather than zeroed, and IsClearGrid keeps
                                // its default. Convert.ToByte throws OverflowException if
                                // TotalRestHours is negative or above 255. Null RgmId, VesId and
                                // WrkId fall back to the current crew and vessel, the same as in
                                // ClearGrid.
                                saveCrewWorkHours.CrewMonthHistory = this.WorkAndRestDetailsList
                               .ToList().Where(x => x.IsChecked && x.IsDirty==false && x.Status == WorkAndRestStatus.PENDING)
                               .Select(x =>
                                      new CrewMonthHistoryResponse
                                      {
                                          ApprovedDate = x.ApprovedDate,
                                          Comment = x.Comment,
                                          Comments = null,
                                          CommentCount = x.Entity.CommentCount,
                                          CrewErrors = x.Entity.CrewErrors,
                                          HourCount1 = x.HourCount1,
                                          HourCount2 = x.HourCount2,
                                          HourCount3 = x.HourCount3,
                                          HourCount4 = x.HourCount4,
                                          HourCount5 = x.HourCount5,
                                          HourCount6 = x.HourCount6,
                                          HourCount7 = x.HourCount7,
                                          HourCount8 = x.HourCount8,
                                          HourCount9 = x.HourCount9,
                                          HourCount10 = x.HourCount10,
                                          HourCount11 = x.HourCount11,
                                          HourCount12 = x.HourCount12,
                                          HourCount13 = x.HourCount13,
                                          HourCount14 = x.HourCount14,
                                          HourCount15 = x.HourCount15,
                                          HourCount16 = x.HourCount16,
                                          HourCount17 = x.HourCount17,
                                          HourCount18 = x.HourCount18,
                                          HourCount19 = x.HourCount19,
                                          HourCount20 = x.HourCount20,
                                          HourCount21 = x.HourCount21,
                                          HourCount22 = x.HourCount22,
                                          HourCount23 = x.HourCount23,
                                          HourCount24 = x.HourCount24,
                                          HourCount25 = x.HourCount25,
                                          HourCount26 = x.HourCount26,
                                          HourCount27 = x.HourCount27,
                                          HourCount28 = x.HourCount28,
                                          HourCount29 = x.HourCount29,
                                          HourCount30 = x.HourCount30,
                                          HourCount31 = x.HourCount31,
                                          HourCount32 = x.HourCount32,
                                          HourCount33 = x.HourCount33,
                                          HourCount34 = x.HourCount34,
                                          HourCount35 = x.HourCount35,
                                          HourCount36 = x.HourCount36,
                                          HourCount37 = x.HourCount37,
                                          HourCount38 = x.HourCount38,
                                          HourCount39 = x.HourCount39,
                                          HourCount40 = x.HourCount40,
                                          HourCount41 = x.HourCount41,
                                          HourCount42 = x.HourCount42,
                                          HourCount43 = x.HourCount43,
                                          HourCount44 = x.HourCount44,
                                          HourCount45 = x.HourCount45,
                                          HourCount46 = x.HourCount46,
                                          HourCount47 = x.HourCount47,
                                          HourCount48 = x.HourCount48,
                                          IsWatch = x.IsWatch,
                                          RestCount = Convert.ToByte(x.TotalRestHours),
                                          Status = WorkAndRestStatus.COMMITTED,
                                          TransactionDate = x.TransactionDate,
                                          RgmId = (x.RgmId == null) ? _crewDetails.RgmId : x.RgmId,
                                          VesId = (x.VesId == null) ? _selectedVessel.VesselId : x.VesId,
                                          WktId = x.WktId,
                                          WrkId = (x.WrkId == null) ? _crewDetails.WrkId : x.WrkId
                                      }).ToList();

                            // The result is discarded and not awaited, as in ClearGrid. The final
                            // argument is true for a commit.
                            _ = ClearAndSaveWorkAndRest(saveCrewWorkHours, "Crew hours committed successfully.", "Crew hours committe failed!.", true);
                        }
                    }
                }
            });
        }
    }
}
