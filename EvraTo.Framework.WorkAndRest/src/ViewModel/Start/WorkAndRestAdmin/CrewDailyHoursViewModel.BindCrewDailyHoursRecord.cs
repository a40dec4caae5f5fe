/*
 * Prepares the crew daily hours grid rows for display after the list has been loaded. For each row
 * it copies the active flag, marks which hours carry errors, works out an hour state from two
 * count fields per hour, and fills in labels, comment flags and status code, colour and
 * description. After that it adds up the row totals into view model properties and clears the hour
 * entry mode flags. Any exception is discarded, and the busy state is removed in every case when
 * the method exits.
 */
using System;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Crew daily hours view model
    /// </summary>
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Must run after CrewDailyHoursList is set, because it only mutates the existing row
        /// objects and the view model totals. It does not fetch data. When the list is null or
        /// empty, only ShowFilter is updated and then the busy state is cleared.
        /// </summary>
        private void BindCrewDailyHoursRecord()
        {
            // An exception at any step ends the binding where it occurred. Rows already processed
            // keep their new values, later rows and the totals keep their old ones, and the empty
            // catch hides the failure from the caller.
            try
            {
                // The filter is shown only when all of these hold: the team structure is
                // accessible, a team is selected, that team is not the entry named after the
                // selected vessel, and it has at least one child. A selected team whose TeamName
                // equals the vessel's DisplayText hides the filter. So does a team with an empty
                // ChildDetail.
                if (!(IsCrewTeamsStructureAccessible && SelectedTeam != null && SelectedTeam.TeamName != _selectedVessel.DisplayText && SelectedTeam.ChildDetail != null && SelectedTeam.ChildDetail.Any()))
                {
                    ShowFilter = false;
                }
                else if ((IsCrewTeamsStructureAccessible && SelectedTeam != null))
                {
                    // This branch is reached only when the full condition above failed with
                    // accessibility and a selected team both true. Whenever the else-if is tested
                    // it is therefore true, so ShowFilter ends up true exactly when every part of
                    // the first condition holds.
                    ShowFilter = true;
                }

                // The whole row binding and the totals are skipped for a null or empty list. In
                // that case the previous totals and mode flags are left untouched.
                if (CrewDailyHoursList != null && CrewDailyHoursList.Any())
                {
                    // The regime name is taken from the first row only, so the list is treated as
                    // sharing one regime.
                    RegimeName = CrewDailyHoursList.FirstOrDefault().RegimeName;
                    // ToList materialises the rows so that List.ForEach can visit each one. The
                    // lambda assigns properties on each row object and does not change the
                    // collection.
                    CrewDailyHoursList.ToList().ForEach(x =>
                    {
                        // The row's own IsActive is copied down to its hour statistics object, so
                        // the two stay in step on each bind.
                        if (x != null && x.CrewHoursStatHistory != null)
                        {
                            x.CrewHoursStatHistory.IsActive = x.IsActive;
                        }
                        // Hour error flags and the error count are recomputed only when the row
                        // has hour statistics and a non-empty CrewErrors collection on its month
                        // history. Otherwise those properties are left as they were.
                        if (x.CrewHoursStatHistory != null && x.Entity.CrewMonthHistory != null && x.Entity.CrewMonthHistory.CrewErrors != null && x.Entity.CrewMonthHistory.CrewErrors.Any())
                        {
                            // Each hour column 00 to 23 asks GetHoursErrors whether that hour
                            // index appears in the month errors. The null test inside each line is
                            // already guaranteed by the enclosing condition, so the false branch
                            // is not taken here.
                            x.CrewHoursStatHistory.Hour00.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(0, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour01.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(1, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour02.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(2, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour03.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(3, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour04.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(4, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour05.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(5, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour06.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(6, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour07.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(7, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour08.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(8, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour09.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(9, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour10.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(10, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour11.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(11, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour12.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(12, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour13.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(13, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour14.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(14, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour15.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(15, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour16.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(16, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour17.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(17, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour18.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(18, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour19.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(19, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour20.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(20, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour21.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(21, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour22.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(22, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            x.CrewHoursStatHistory.Hour23.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(23, x.Entity.CrewMonthHistory.CrewErrors) : false;
                            // The error count is half the summed HourCount across all errors,
                            // rounded away from zero. For example, summed counts of 5 give 2.5,
                            // which becomes 3. A sum of 4 gives exactly 2.
                            x.CrewHoursStatHistory.CrewErrorsCount = Convert.ToInt32(Math.Round((decimal)(x.Entity.CrewMonthHistory.CrewErrors.Select(y => y.HourCount).Sum() / 2.00), MidpointRounding.AwayFromZero));
                        }

                        // Hour states, labels and comment flags need the underlying Entity, so
                        // rows without it keep only what the earlier steps set.
                        if (x.CrewHoursStatHistory != null && x.CrewHoursStatHistory.Entity != null)
                        {
                            // Each displayed hour is built from two consecutive count fields: hour
                            // 00 uses HourCount1 and HourCount2, and hour n uses HourCount(2n+1)
                            // and HourCount(2n+2), up to 47 and 48 for hour 23. The IsHourError
                            // value read here is the one set in the error step above, so that step
                            // must stay before this one.
                            x.CrewHoursStatHistory.Hour00.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount1, x.CrewHoursStatHistory.Entity.HourCount2, x.CrewHoursStatHistory.Hour00.IsHourError);
                            x.CrewHoursStatHistory.Hour01.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount3, x.CrewHoursStatHistory.Entity.HourCount4, x.CrewHoursStatHistory.Hour01.IsHourError);
                            x.CrewHoursStatHistory.Hour02.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount5, x.CrewHoursStatHistory.Entity.HourCount6, x.CrewHoursStatHistory.Hour02.IsHourError);
                            x.CrewHoursStatHistory.Hour03.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount7, x.CrewHoursStatHistory.Entity.HourCount8, x.CrewHoursStatHistory.Hour03.IsHourError);
                            x.CrewHoursStatHistory.Hour04.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount9, x.CrewHoursStatHistory.Entity.HourCount10, x.CrewHoursStatHistory.Hour04.IsHourError);
                            x.CrewHoursStatHistory.Hour05.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount11, x.CrewHoursStatHistory.Entity.HourCount12, x.CrewHoursStatHistory.Hour05.IsHourError);
                            x.CrewHoursStatHistory.Hour06.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount13, x.CrewHoursStatHistory.Entity.HourCount14, x.CrewHoursStatHistory.Hour06.IsHourError);
                            x.CrewHoursStatHistory.Hour07.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount15, x.CrewHoursStatHistory.Entity.HourCount16, x.CrewHoursStatHistory.Hour07.IsHourError);
                            x.CrewHoursStatHistory.Hour08.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount17, x.CrewHoursStatHistory.Entity.HourCount18, x.CrewHoursStatHistory.Hour08.IsHourError);
                            x.CrewHoursStatHistory.Hour09.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount19, x.CrewHoursStatHistory.Entity.HourCount20, x.CrewHoursStatHistory.Hour09.IsHourError);
                            x.CrewHoursStatHistory.Hour10.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount21, x.CrewHoursStatHistory.Entity.HourCount22, x.CrewHoursStatHistory.Hour10.IsHourError);
                            x.CrewHoursStatHistory.Hour11.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount23, x.CrewHoursStatHistory.Entity.HourCount24, x.CrewHoursStatHistory.Hour11.IsHourError);
                            x.CrewHoursStatHistory.Hour12.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount25, x.CrewHoursStatHistory.Entity.HourCount26, x.CrewHoursStatHistory.Hour12.IsHourError);
                            x.CrewHoursStatHistory.Hour13.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount27, x.CrewHoursStatHistory.Entity.HourCount28, x.CrewHoursStatHistory.Hour13.IsHourError);
                            x.CrewHoursStatHistory.Hour14.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount29, x.CrewHoursStatHistory.Entity.HourCount30, x.CrewHoursStatHistory.Hour14.IsHourError);
                            x.CrewHoursStatHistory.Hour15.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount31, x.CrewHoursStatHistory.Entity.HourCount32, x.CrewHoursStatHistory.Hour15.IsHourError);
                            x.CrewHoursStatHistory.Hour16.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount33, x.CrewHoursStatHistory.Entity.HourCount34, x.CrewHoursStatHistory.Hour16.IsHourError);
                            x.CrewHoursStatHistory.Hour17.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount35, x.CrewHoursStatHistory.Entity.HourCount36, x.CrewHoursStatHistory.Hour17.IsHourError);
                            x.CrewHoursStatHistory.Hour18.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount37, x.CrewHoursStatHistory.Entity.HourCount38, x.CrewHoursStatHistory.Hour18.IsHourError);
                            x.CrewHoursStatHistory.Hour19.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount39, x.CrewHoursStatHistory.Entity.HourCount40, x.CrewHoursStatHistory.Hour19.IsHourError);
                            x.CrewHoursStatHistory.Hour20.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount41, x.CrewHoursStatHistory.Entity.HourCount42, x.CrewHoursStatHistory.Hour20.IsHourError);
                            x.CrewHoursStatHistory.Hour21.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount43, x.CrewHoursStatHistory.Entity.HourCount44, x.CrewHoursStatHistory.Hour21.IsHourError);
                            x.CrewHoursStatHistory.Hour22.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount45, x.CrewHoursStatHistory.Entity.HourCount46, x.CrewHoursStatHistory.Hour22.IsHourError);
                            x.CrewHoursStatHistory.Hour23.HourStat = this.GetHourState(x.CrewHoursStatHistory.Entity.HourCount47, x.CrewHoursStatHistory.Entity.HourCount48, x.CrewHoursStatHistory.Hour23.IsHourError);
                            // A submitted row is made read-only in the grid, and every other
                            // status, including none, leaves it editable.
                            x.CrewHoursStatHistory.IsRowEnable = x.CrewHoursStatHistory.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Submitted ? false : true;
                            // The vessel id comes from VesselHeaderDetail when present. Otherwise
                            // it falls back to the selected vessel's Identifier, and then to an
                            // empty string when neither is available.
                            x.CrewHoursStatHistory.VesId = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : _selectedVessel != null ? _selectedVessel.Identifier : string.Empty;
                            // Each hour cell is labelled with its two-digit column name, matching
                            // the hour index used for its error flag and state above.
                            x.CrewHoursStatHistory.Hour00.HourColumnName = "00";
                            x.CrewHoursStatHistory.Hour01.HourColumnName = "01";
                            x.CrewHoursStatHistory.Hour02.HourColumnName = "02";
                            x.CrewHoursStatHistory.Hour03.HourColumnName = "03";
                            x.CrewHoursStatHistory.Hour04.HourColumnName = "04";
                            x.CrewHoursStatHistory.Hour05.HourColumnName = "05";
                            x.CrewHoursStatHistory.Hour06.HourColumnName = "06";
                            x.CrewHoursStatHistory.Hour07.HourColumnName = "07";
                            x.CrewHoursStatHistory.Hour08.HourColumnName = "08";
                            x.CrewHoursStatHistory.Hour09.HourColumnName = "09";
                            x.CrewHoursStatHistory.Hour10.HourColumnName = "10";
                            x.CrewHoursStatHistory.Hour11.HourColumnName = "11";
                            x.CrewHoursStatHistory.Hour12.HourColumnName = "12";
                            x.CrewHoursStatHistory.Hour13.HourColumnName = "13";
                            x.CrewHoursStatHistory.Hour14.HourColumnName = "14";
                            x.CrewHoursStatHistory.Hour15.HourColumnName = "15";
                            x.CrewHoursStatHistory.Hour16.HourColumnName = "16";
                            x.CrewHoursStatHistory.Hour17.HourColumnName = "17";
                            x.CrewHoursStatHistory.Hour18.HourColumnName = "18";
                            x.CrewHoursStatHistory.Hour19.HourColumnName = "19";
                            x.CrewHoursStatHistory.Hour20.HourColumnName = "20";
                            x.CrewHoursStatHistory.Hour21.HourColumnName = "21";
                            x.CrewHoursStatHistory.Hour22.HourColumnName = "22";
                            x.CrewHoursStatHistory.Hour23.HourColumnName = "23";
                            // A comment is required only when the record has errors and no
                            // comments yet. For example, a CommentCount of 0 with one CrewErrors
                            // entry requires a comment, while a CommentCount of 1 does not.
                            x.CrewHoursStatHistory.IsCommentRequired = x.CrewHoursStatHistory.Entity.CommentCount == 0 && x.CrewHoursStatHistory.Entity.CrewErrors != null && x.CrewHoursStatHistory.Entity.CrewErrors.Any();
                            // Any non-null Status on the entity marks the comment as ignored,
                            // whatever the specific status value is.
                            x.CrewHoursStatHistory.IsCommentIgnored = x.CrewHoursStatHistory.Entity.Status != null;
                            // Comment availability follows the count alone, so it is true for any
                            // non-zero CommentCount.
                            x.CrewHoursStatHistory.IsCommentAvailable = x.CrewHoursStatHistory.Entity.CommentCount != 0;
                            // Called last, after every display property on the row has been
                            // assigned in this pass.
                            x.CrewHoursStatHistory.SetStartMarkDirty();
                        }

                        // The status presentation is set only for rows with a status. A null
                        // status keeps the existing short code, colour and description.
                        if (x.CrewHoursStatHistory != null && x.CrewHoursStatHistory.Status != null)
                        {

                            // Each handled status sets three properties together from the same
                            // enum member: the key value as the short code, a KPI colour, and the
                            // description.
                            switch (x.CrewHoursStatHistory.Status)
                            {
                                case DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Submitted:
                                    {
                                        x.CrewHoursStatHistory.WorkAndRestStatusShortCode = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Submitted.GetKeyValue();

                                        x.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Blue;
                                        x.CrewHoursStatHistory.WorkAndRestStatusDescription = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Submitted.GetDescription();
                                    }
                                    break;
                                case DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Approved:
                                    x.CrewHoursStatHistory.WorkAndRestStatusShortCode = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Approved.GetKeyValue();
                                    x.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Green;
                                    x.CrewHoursStatHistory.WorkAndRestStatusDescription = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Approved.GetDescription();
                                    break;
                                case DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.SavedAsDraft:
                                    x.CrewHoursStatHistory.WorkAndRestStatusShortCode = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.SavedAsDraft.GetKeyValue();
                                    x.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.None;
                                    x.CrewHoursStatHistory.WorkAndRestStatusDescription = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.SavedAsDraft.GetDescription();
                                    break;
                                // Statuses other than Submitted, Approved and SavedAsDraft leave
                                // the short code, colour and description unchanged.
                                default:
                                    break;
                            }
                        }
                    });
                    // The totals sum over every row and read CrewHoursStatHistory directly. A row
                    // without hour statistics raises an exception here, which the catch swallows,
                    // so the four totals and the mode flags below keep their previous values.
                    TotalOverTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalOverTimeHours);
                    TotalNormalTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalNormalHours);
                    TotalTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalHours);
                    TotalRestTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalRestHours);
                    // The hour entry mode flags are all cleared after a successful bind of a
                    // non-empty list, so no mode carries over to the freshly loaded rows.
                    IsThirtyMinutes = false;
                    IsOverTime = false;
                    IsDrillTime = false;
                    IsMedicalTime = false;
                    IsMixedHours = false;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit from the method: a normal finish, the empty-list path, or a
                // swallowed exception. The busy state is therefore always cleared once binding
                // ends.
                this.RemoveIsBusy();
            }
        }
    }
}
