/*
 * Builds the crew member's month grid by requesting the month history for the selected month and
 * creating one row per calendar day, using an empty placeholder row for any day the response
 * lacks. Each row then gets its per-hour error flags and states, hour column labels, edit windows
 * based on whether the crew member is active, comment flags, a status code and colour, and an
 * error count. Last, it sums the month totals and resets the entry-mode flags. CrewDetails,
 * SelectedMonth and _totalDayInMonth must be set before the call.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Threading;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Gets the crew member's work and rest records of the selected month, one row per day, the
        /// same way the admin's monthly hours screen does.
        /// </summary>
        private async Task GetWorkAndRestRecords(CancellationToken token)
        {
            CrewMonthHistory data = new CrewMonthHistory();
            List<CrewMonthHistoryResponseViewModel> workAndRestMissingdata = new List<CrewMonthHistoryResponseViewModel>();

            // The busy count is paired with RemoveIsBusy in the finally block, so it is released
            // on success, on cancellation and on any other exception. Exceptions other than
            // OperationCanceledException still propagate once finally has run.
            base.AddIsBusy();
            try
            {
                // The request covers the first through the last day of the selected month. For
                // February 2024 with _totalDayInMonth at 29, EndDate is 2024-02-29. A day count
                // larger than the month has makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                CrewMonthHistoryRequest request = new CrewMonthHistoryRequest()
                {
                    WrkId = this.CrewDetails.WrkId,
                    StartDate = new DateTime(this.SelectedMonth.Year, this.SelectedMonth.Month, 1),
                    EndDate = new DateTime(this.SelectedMonth.Year, this.SelectedMonth.Month, this._totalDayInMonth)
                };

                // If this call throws OperationCanceledException, the catch below swallows it.
                // WorkAndRestDetailsList is then never replaced and keeps the previous month's
                // rows.
                data = await VMService.DataService.VesselServiceCoreAPI.GetCrewMonthHistory(request, token);
                // A fresh collection is assigned before any rows are added, so the old month's
                // rows are never mixed with the new ones.
                WorkAndRestDetailsList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>();


                // Days run from 1 to _totalDayInMonth, so the grid always has one row per day,
                // however many records came back.
                for (int record = 1; record <= this._totalDayInMonth; record++)
                {
                    if (data.CrewMonthHistoryDetail != null && data.CrewMonthHistoryDetail.Any())
                    {
                        DateTime workAndRestDate = new DateTime(this.SelectedMonth.Year, this.SelectedMonth.Month, record);
                        // Dates are matched by exact DateTime equality, so a TransactionDate
                        // carrying a time part finds no match and that day gets a placeholder.
                        // When several entries share a date, only the first is used.
                        var workDetail = data.CrewMonthHistoryDetail.Where(x => x.TransactionDate == workAndRestDate).FirstOrDefault();
                        if (workDetail == null)
                        {
                            // The placeholder is an empty response with an empty CrewErrors list.
                            // Its date is passed to the constructor explicitly because the
                            // response has none.
                            WorkAndRestDetailsList.Add(new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { CrewErrors = new List<CrewErrors>() }, base.NavigationContext, workAndRestDate, OnIsWorkAndRestRecordUpdated, false));
                        }
                        else
                        {
                            WorkAndRestDetailsList.Add(new CrewMonthHistoryResponseViewModel(workDetail, base.NavigationContext, OnIsWorkAndRestRecordUpdated, false));
                        }
                    }
                    else
                    {
                        // When the response has no detail entries at all (null or empty), every
                        // day of the month becomes a placeholder row.
                        DateTime workAndRestDate = new DateTime(this.SelectedMonth.Year, this.SelectedMonth.Month, record);
                        WorkAndRestDetailsList.Add(new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { CrewErrors = new List<CrewErrors>() }, base.NavigationContext, workAndRestDate, OnIsWorkAndRestRecordUpdated, false));
                    }
                }

                // This setting is the number of days before the start date, or counted back from
                // the end date, during which hours stay editable. The enable rules below use it.
                int allowEditHoursDays = VMService.ModuleService.GlobalSettings.CrewHoursOutsidePeriodAllowedInDays;

                // ToList takes a snapshot of the rows, and ForEach decorates each one in place.
                WorkAndRestDetailsList.ToList().ForEach(x =>
                {
                    // Error flags are assigned only when the row has errors. Otherwise each
                    // IsHourError keeps the value the row was built with. The null checks inside
                    // this branch are therefore always true.
                    if (x.Entity.CrewErrors != null && x.Entity.CrewErrors.Any())
                    {
                        // GetHoursErrors receives the hour index, 0 to 23, together with the row's
                        // error list.
                        x.Hour00.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(0, x.Entity.CrewErrors) : false;
                        x.Hour01.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(1, x.Entity.CrewErrors) : false;
                        x.Hour02.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(2, x.Entity.CrewErrors) : false;
                        x.Hour03.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(3, x.Entity.CrewErrors) : false;
                        x.Hour04.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(4, x.Entity.CrewErrors) : false;
                        x.Hour05.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(5, x.Entity.CrewErrors) : false;
                        x.Hour06.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(6, x.Entity.CrewErrors) : false;
                        x.Hour07.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(7, x.Entity.CrewErrors) : false;
                        x.Hour08.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(8, x.Entity.CrewErrors) : false;
                        x.Hour09.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(9, x.Entity.CrewErrors) : false;
                        x.Hour10.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(10, x.Entity.CrewErrors) : false;
                        x.Hour11.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(11, x.Entity.CrewErrors) : false;
                        x.Hour12.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(12, x.Entity.CrewErrors) : false;
                        x.Hour13.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(13, x.Entity.CrewErrors) : false;
                        x.Hour14.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(14, x.Entity.CrewErrors) : false;
                        x.Hour15.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(15, x.Entity.CrewErrors) : false;
                        x.Hour16.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(16, x.Entity.CrewErrors) : false;
                        x.Hour17.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(17, x.Entity.CrewErrors) : false;
                        x.Hour18.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(18, x.Entity.CrewErrors) : false;
                        x.Hour19.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(19, x.Entity.CrewErrors) : false;
                        x.Hour20.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(20, x.Entity.CrewErrors) : false;
                        x.Hour21.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(21, x.Entity.CrewErrors) : false;
                        x.Hour22.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(22, x.Entity.CrewErrors) : false;
                        x.Hour23.IsHourError = x.Entity.CrewErrors != null ? GetHoursErrors(23, x.Entity.CrewErrors) : false;
                    }

                    // Each hour reads two consecutive counts out of 48: hour h uses
                    // HourCount(2h+1) and HourCount(2h+2). For example, hour 05 uses HourCount11
                    // and HourCount12. The error flag set above feeds in as well, so the flags
                    // must be assigned before the states.
                    x.Hour00.HourStat = GetHourState(x.HourCount1, x.HourCount2, x.Hour00.IsHourError);
                    x.Hour01.HourStat = GetHourState(x.HourCount3, x.HourCount4, x.Hour01.IsHourError);
                    x.Hour02.HourStat = GetHourState(x.HourCount5, x.HourCount6, x.Hour02.IsHourError);
                    x.Hour03.HourStat = GetHourState(x.HourCount7, x.HourCount8, x.Hour03.IsHourError);
                    x.Hour04.HourStat = GetHourState(x.HourCount9, x.HourCount10, x.Hour04.IsHourError);
                    x.Hour05.HourStat = GetHourState(x.HourCount11, x.HourCount12, x.Hour05.IsHourError);
                    x.Hour06.HourStat = GetHourState(x.HourCount13, x.HourCount14, x.Hour06.IsHourError);
                    x.Hour07.HourStat = GetHourState(x.HourCount15, x.HourCount16, x.Hour07.IsHourError);
                    x.Hour08.HourStat = GetHourState(x.HourCount17, x.HourCount18, x.Hour08.IsHourError);
                    x.Hour09.HourStat = GetHourState(x.HourCount19, x.HourCount20, x.Hour09.IsHourError);
                    x.Hour10.HourStat = GetHourState(x.HourCount21, x.HourCount22, x.Hour10.IsHourError);
                    x.Hour11.HourStat = GetHourState(x.HourCount23, x.HourCount24, x.Hour11.IsHourError);
                    x.Hour12.HourStat = GetHourState(x.HourCount25, x.HourCount26, x.Hour12.IsHourError);
                    x.Hour13.HourStat = GetHourState(x.HourCount27, x.HourCount28, x.Hour13.IsHourError);
                    x.Hour14.HourStat = GetHourState(x.HourCount29, x.HourCount30, x.Hour14.IsHourError);
                    x.Hour15.HourStat = GetHourState(x.HourCount31, x.HourCount32, x.Hour15.IsHourError);
                    x.Hour16.HourStat = GetHourState(x.HourCount33, x.HourCount34, x.Hour16.IsHourError);
                    x.Hour17.HourStat = GetHourState(x.HourCount35, x.HourCount36, x.Hour17.IsHourError);
                    x.Hour18.HourStat = GetHourState(x.HourCount37, x.HourCount38, x.Hour18.IsHourError);
                    x.Hour19.HourStat = GetHourState(x.HourCount39, x.HourCount40, x.Hour19.IsHourError);
                    x.Hour20.HourStat = GetHourState(x.HourCount41, x.HourCount42, x.Hour20.IsHourError);
                    x.Hour21.HourStat = GetHourState(x.HourCount43, x.HourCount44, x.Hour21.IsHourError);
                    x.Hour22.HourStat = GetHourState(x.HourCount45, x.HourCount46, x.Hour22.IsHourError);
                    x.Hour23.HourStat = GetHourState(x.HourCount47, x.HourCount48, x.Hour23.IsHourError);

                    // Column labels are fixed two-digit hour names matching the Hour00 to Hour23
                    // cells.
                    x.Hour00.HourColumnName = "00";
                    x.Hour01.HourColumnName = "01";
                    x.Hour02.HourColumnName = "02";
                    x.Hour03.HourColumnName = "03";
                    x.Hour04.HourColumnName = "04";
                    x.Hour05.HourColumnName = "05";
                    x.Hour06.HourColumnName = "06";
                    x.Hour07.HourColumnName = "07";
                    x.Hour08.HourColumnName = "08";
                    x.Hour09.HourColumnName = "09";
                    x.Hour10.HourColumnName = "10";
                    x.Hour11.HourColumnName = "11";
                    x.Hour12.HourColumnName = "12";
                    x.Hour13.HourColumnName = "13";
                    x.Hour14.HourColumnName = "14";
                    x.Hour15.HourColumnName = "15";
                    x.Hour16.HourColumnName = "16";
                    x.Hour17.HourColumnName = "17";
                    x.Hour18.HourColumnName = "18";
                    x.Hour19.HourColumnName = "19";
                    x.Hour20.HourColumnName = "20";
                    x.Hour21.HourColumnName = "21";
                    x.Hour22.HourColumnName = "22";
                    x.Hour23.HourColumnName = "23";
                    if (CrewDetails != null)
                    {
                        // For an active crew member, rows are editable from allowEditHoursDays
                        // before the start date onward, with no upper limit, unless the row is
                        // Published. With a start of 10 March and an allowance of 3, rows from 7
                        // March on are editable. The checkbox follows the same date rule but
                        // ignores status.
                        if (CrewDetails.IsActive)
                        {
                            x.IsRowEnable = x.TransactionDate >= CrewDetails.StartDate.Value.Date.AddDays(allowEditHoursDays * -1) && (x.Status != WorkAndRestStatus.Published);
                            x.IsCheckBoxEnable = x.TransactionDate >= CrewDetails.StartDate.Value.Date.AddDays(allowEditHoursDays * -1) ? true : false;
                        }
                        else
                        {
                            // For an inactive crew member whose service is longer than the
                            // allowance, only the last allowEditHoursDays days up to and including
                            // the end date are editable. With a start of 1 January, an end of 20
                            // March and an allowance of 5, that is 15 to 20 March. A shorter
                            // service keeps its whole start-to-end range editable.
                            if ((CrewDetails.EndDate.Value.Date - CrewDetails.StartDate.Value.Date).Days > allowEditHoursDays)
                            {
                                x.IsRowEnable = ((x.TransactionDate >= CrewDetails.EndDate.Value.Date.AddDays(allowEditHoursDays * -1) && x.TransactionDate <= CrewDetails.EndDate.Value.Date) && (x.Status != WorkAndRestStatus.Published));
                                x.IsCheckBoxEnable = (x.TransactionDate >= CrewDetails.EndDate.Value.Date.AddDays(allowEditHoursDays * -1) && x.TransactionDate <= CrewDetails.EndDate.Value.Date) ? true : false;
                            }
                            else
                            {
                                x.IsRowEnable = ((x.TransactionDate >= CrewDetails.StartDate.Value.Date && x.TransactionDate <= CrewDetails.EndDate.Value.Date) && (x.Status != WorkAndRestStatus.Published));
                                x.IsCheckBoxEnable = (x.TransactionDate >= CrewDetails.StartDate.Value.Date && x.TransactionDate <= CrewDetails.EndDate.Value.Date) ? true : false;
                            }
                        }
                    }
                    // Each row copies the crew member's rank, regime, work id and active flag so
                    // it can be handled on its own.
                    x.RankDescription = CrewDetails.Designation;
                    x.RegimeName = CrewDetails.RegimeName;
                    x.RgmId = CrewDetails.RgmId;
                    // The vessel id comes from the header detail first, then from the selected
                    // vessel, and is an empty string when neither is set.
                    x.VesId = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : _selectedVessel != null ? _selectedVessel.VesselId : string.Empty;
                    x.WrkId = CrewDetails.WrkId;
                    x.IsActive = CrewDetails.IsActive;
                    if (x.Entity != null)
                    {
                        // A comment is required when the day has errors and no comments yet. It
                        // counts as ignored whenever the entity carries any status.
                        x.IsCommentRequired = x.Entity.CommentCount == 0 && x.Entity.CrewErrors != null && x.Entity.CrewErrors.Any();
                        x.IsCommentIgnored = x.Entity.Status != null;
                        x.IsCommentAvailable = x.Entity.CommentCount != 0;
                    }
                    // Published maps to red, Date to amber and Draft to green. Any other status
                    // leaves the short code, colour and description unset.
                    if (x.Status == WorkAndRestStatus.Published)
                    {
                        x.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Published);
                        x.WorkAndRestStatusColour = KPI.Red;
                        x.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Published);
                    }
                    else if (x.Status == WorkAndRestStatus.Date)
                    {
                        x.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Date);
                        x.WorkAndRestStatusColour = KPI.Amber;
                        x.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Date);
                    }
                    else if (x.Status == WorkAndRestStatus.Draft)
                    {
                        x.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Draft);
                        x.WorkAndRestStatusColour = KPI.Green;
                        x.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Draft);
                    }
                    // The error count sums HourCount over all errors, halves it, and rounds half
                    // away from zero. For example, a total of 5 gives 2.5, which becomes 3. A row
                    // without errors gets 0.
                    x.CrewErrorsCount = x.Entity != null && x.Entity.CrewErrors != null ? Convert.ToInt32(Math.Round((decimal)(x.Entity.CrewErrors.Select(y => y.HourCount).Sum() / 2.0), MidpointRounding.AwayFromZero)) : 0;
                    // This is called only after every field of the row above has been filled in.
                    // Moving an assignment below this call changes which values it sees.
                    x.SetStartMarkDirty();
                });

                // The month totals include placeholder rows, so days without records add whatever
                // totals those empty rows report.
                this.TotalOverTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalOverTimeHours);
                this.TotalNormalTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalNormalHours);
                this.TotalTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalHours);
                this.TotalRestTimeHours = this.WorkAndRestDetailsList.Sum(x => x.TotalRestHours);

                // The thirty-minute, overtime and mixed entry modes are reset after each load.
                // _isInitialLoad is set only when the load completes, not when it is cancelled.
                IsThirtyMinutes = false;
                IsOverTime = false;
                IsMixedHours = false;
                _isInitialLoad = true;
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }


    }
}
