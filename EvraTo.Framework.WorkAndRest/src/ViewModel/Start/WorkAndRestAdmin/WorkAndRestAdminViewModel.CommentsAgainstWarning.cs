/*
 * Applies a list of transaction comments to the selected crew member's day cells for the selected
 * month, and refreshes the vessel's regime name and the crew timesheet.
 * RefreshCommentsAgainstWarning checks each comment against Day1 to Day31 of _selectedCrew and
 * passes the matching cell to UpdateCommentsAgainstWarning. That method edits the cell in place,
 * clears it when a deleted comment sits on a zero-hour day, or builds a new cell when none exists.
 * GetCrewMonthlyDetailForBlankHours supplies a zero-hour CrewMonthlyDetail entry whenever a cell
 * is filled by date, and both methods edit the day cells and the CrewMonthlyDetail list of
 * _selectedCrew. GetCurrentRegime fetches the vessel's regime, copies its name and id onto every
 * timesheet row, and when asked to refresh clears dirty flags before reloading crew hours through
 * GetCrewHourDetails.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using Enums = EvraTo.DataServices.Shared.Enumerations;

#endregion Using Directives

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Custom base view model for all the work and rest admin start views view model
    /// </summary>
    /// <seealso cref="BaseNavigationViewModel" />
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Methods to make chagnes to set daay saving changes selected crew month daily details
        /// </summary>
        /// <param name="commentList">The comment list.</param>
        private void RefreshCommentsAgainstWarning(List<TransactionComments> commentList)
        {
            // Nothing happens unless there is a comment list, a non-empty CrewTimeSheet and a
            // selected crew. An empty commentList still passes this guard: the loop then does
            // nothing, but the crew's dirty state is still cleared and its timesheet row still
            // gets IsCommentAdded set.
            if (commentList != null && CrewTimeSheet != null && CrewTimeSheet.Any() && _selectedCrew != null)
            {
                // Each comment is tested against all 31 day cells in turn, and each test is
                // independent. So one comment can touch more than one cell: one whose WktId it
                // shares and another whose date it falls on.
                commentList.ForEach(x =>
                {
                    // First case: the cell already holds this transaction (same WktId), so it is
                    // edited in place. The return value is not needed because
                    // UpdateCommentsAgainstWarning mutates a non-null cell and returns that same
                    // object.
                    if (_selectedCrew.Day1 != null && _selectedCrew.Day1.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day1, x);
                    }
                    else
                    {
                        // Second case: the comment's date, with the time dropped, is the 1st of
                        // SelectedMonth. Example: with SelectedMonth in March 2024, a comment
                        // dated 2024-03-01 14:30 equals new DateTime(2024, 3, 1), so Day1 is
                        // filled even though it was null or held another WktId.
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1))
                        {
                            // The result is assigned back because, when Day1 is null,
                            // UpdateCommentsAgainstWarning creates a new cell and only the
                            // returned reference carries it.
                            _selectedCrew.Day1 = UpdateCommentsAgainstWarning(_selectedCrew.Day1, x);
                            // A zero-hour CrewMonthlyDetail entry for the comment's WktId is
                            // appended alongside the filled cell. The in-place branch above
                            // appends none.
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    // Day2 through Day28 repeat the Day1 pattern with only the day number
                    // changing. Days 1 to 28 exist in every month, so building their dates needs
                    // no guard.
                    if (_selectedCrew.Day2 != null && _selectedCrew.Day2.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day2, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 2))
                        {
                            _selectedCrew.Day2 = UpdateCommentsAgainstWarning(_selectedCrew.Day2, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day3 != null && _selectedCrew.Day3.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day3, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 3))
                        {
                            _selectedCrew.Day3 = UpdateCommentsAgainstWarning(_selectedCrew.Day3, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day4 != null && _selectedCrew.Day4.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day4, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 4))
                        {
                            _selectedCrew.Day4 = UpdateCommentsAgainstWarning(_selectedCrew.Day4, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day5 != null && _selectedCrew.Day5.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day5, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 5))
                        {
                            _selectedCrew.Day5 = UpdateCommentsAgainstWarning(_selectedCrew.Day5, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day6 != null && _selectedCrew.Day6.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day6, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 6))
                        {
                            _selectedCrew.Day6 = UpdateCommentsAgainstWarning(_selectedCrew.Day6, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day7 != null && _selectedCrew.Day7.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day7, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 7))
                        {
                            _selectedCrew.Day7 = UpdateCommentsAgainstWarning(_selectedCrew.Day7, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day8 != null && _selectedCrew.Day8.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day8, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 8))
                        {
                            _selectedCrew.Day8 = UpdateCommentsAgainstWarning(_selectedCrew.Day8, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day9 != null && _selectedCrew.Day9.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day9, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 9))
                        {
                            _selectedCrew.Day9 = UpdateCommentsAgainstWarning(_selectedCrew.Day9, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day10 != null && _selectedCrew.Day10.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day10, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 10))
                        {
                            _selectedCrew.Day10 = UpdateCommentsAgainstWarning(_selectedCrew.Day10, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day11 != null && _selectedCrew.Day11.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day11, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 11))
                        {
                            _selectedCrew.Day11 = UpdateCommentsAgainstWarning(_selectedCrew.Day11, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day12 != null && _selectedCrew.Day12.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day12, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 12))
                        {
                            _selectedCrew.Day12 = UpdateCommentsAgainstWarning(_selectedCrew.Day12, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day13 != null && _selectedCrew.Day13.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day13, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 13))
                        {
                            _selectedCrew.Day13 = UpdateCommentsAgainstWarning(_selectedCrew.Day13, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day14 != null && _selectedCrew.Day14.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day14, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 14))
                        {
                            _selectedCrew.Day14 = UpdateCommentsAgainstWarning(_selectedCrew.Day14, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day15 != null && _selectedCrew.Day15.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day15, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 15))
                        {
                            _selectedCrew.Day15 = UpdateCommentsAgainstWarning(_selectedCrew.Day15, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day16 != null && _selectedCrew.Day16.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day16, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 16))
                        {
                            _selectedCrew.Day16 = UpdateCommentsAgainstWarning(_selectedCrew.Day16, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day17 != null && _selectedCrew.Day17.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day17, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 17))
                        {
                            _selectedCrew.Day17 = UpdateCommentsAgainstWarning(_selectedCrew.Day17, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day18 != null && _selectedCrew.Day18.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day18, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 18))
                        {
                            _selectedCrew.Day18 = UpdateCommentsAgainstWarning(_selectedCrew.Day18, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day19 != null && _selectedCrew.Day19.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day19, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 19))
                        {
                            _selectedCrew.Day19 = UpdateCommentsAgainstWarning(_selectedCrew.Day19, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day20 != null && _selectedCrew.Day20.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day20, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 20))
                        {
                            _selectedCrew.Day20 = UpdateCommentsAgainstWarning(_selectedCrew.Day20, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day21 != null && _selectedCrew.Day21.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day21, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 21))
                        {
                            _selectedCrew.Day21 = UpdateCommentsAgainstWarning(_selectedCrew.Day21, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day22 != null && _selectedCrew.Day22.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day22, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 22))
                        {
                            _selectedCrew.Day22 = UpdateCommentsAgainstWarning(_selectedCrew.Day22, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day23 != null && _selectedCrew.Day23.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day23, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 23))
                        {
                            _selectedCrew.Day23 = UpdateCommentsAgainstWarning(_selectedCrew.Day23, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day24 != null && _selectedCrew.Day24.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day24, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 24))
                        {
                            _selectedCrew.Day24 = UpdateCommentsAgainstWarning(_selectedCrew.Day24, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day25 != null && _selectedCrew.Day25.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day25, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 25))
                        {
                            _selectedCrew.Day25 = UpdateCommentsAgainstWarning(_selectedCrew.Day25, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day26 != null && _selectedCrew.Day26.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day26, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 26))
                        {
                            _selectedCrew.Day26 = UpdateCommentsAgainstWarning(_selectedCrew.Day26, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day27 != null && _selectedCrew.Day27.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day27, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 27))
                        {
                            _selectedCrew.Day27 = UpdateCommentsAgainstWarning(_selectedCrew.Day27, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day28 != null && _selectedCrew.Day28.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day28, x);
                    }
                    else
                    {
                        if (x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 28))
                        {
                            _selectedCrew.Day28 = UpdateCommentsAgainstWarning(_selectedCrew.Day28, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    // The WktId match for Day29 is not gated by IsDay29, since editing an existing
                    // cell builds no date.
                    if (_selectedCrew.Day29 != null && _selectedCrew.Day29.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day29, x);
                    }
                    else
                    {
                        // For days 29 to 31, an IsDay flag is tested before the date, and &&
                        // evaluates it first. new DateTime throws ArgumentOutOfRangeException for
                        // a day past the month's end (29 February 2023, for instance), so when the
                        // flag is false that date is never built.
                        if (IsDay29 && x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 29))
                        {
                            _selectedCrew.Day29 = UpdateCommentsAgainstWarning(_selectedCrew.Day29, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day30 != null && _selectedCrew.Day30.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day30, x);
                    }
                    else
                    {
                        // IsDay30 gates the day-30 date the same way. With a February
                        // SelectedMonth, reaching new DateTime(year, 2, 30) would throw.
                        if (IsDay30 && x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 30))
                        {
                            _selectedCrew.Day30 = UpdateCommentsAgainstWarning(_selectedCrew.Day30, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }

                    if (_selectedCrew.Day31 != null && _selectedCrew.Day31.WktId == x.WktId)
                    {
                        UpdateCommentsAgainstWarning(_selectedCrew.Day31, x);
                    }
                    else
                    {
                        // IsDay31 gates day 31. In a 30-day month such as April, building day 31
                        // would throw, so the flag has to be false for such months before this
                        // date is built.
                        if (IsDay31 && x.TransactionDate.Date == new DateTime(SelectedMonth.Year, SelectedMonth.Month, 31))
                        {
                            _selectedCrew.Day31 = UpdateCommentsAgainstWarning(_selectedCrew.Day31, x);
                            _selectedCrew.CrewMonthlyDetail.AddRange(GetCrewMonthlyDetailForBlankHours(x));
                        }
                    }
                });

                // The cell edits and AddRange calls above are followed by clearing the crew's
                // dirty state, so applying comments does not itself leave the crew marked as
                // changed.
                _selectedCrew.ClearIsDirty();

                // The timesheet row is matched by WrkId and only the first match is flagged. If no
                // row matches, nothing is set.
                var warningCrew = CrewTimeSheet.FirstOrDefault(x => x.WrkId == _selectedCrew.WrkId);
                if (warningCrew != null)
                {
                    warningCrew.IsCommentAdded = true;
                }
            }
        }

        /// <summary>
        /// Gets the crew monthly detail for blank hours.
        /// </summary>
        /// <param name="comment">The comment.</param>
        /// <returns>Crew monthly detail for the day with normal and over time hours as zero</returns>
        private List<CrewMonthlyDetail> GetCrewMonthlyDetailForBlankHours(TransactionComments comment)
        {
            // Builds a one-element list so the result can go straight into AddRange. The entry has
            // zero normal and overtime hours, CommentCount 1 and status UnauthorisedNormal, the
            // same status given to new cells in UpdateCommentsAgainstWarning.
            return new List<CrewMonthlyDetail>
            {
                new CrewMonthlyDetail
                {
                    // The comment text, WktId and WrkId come from the comment, and TransactionDate
                    // keeps only its date part.
                    Comment = comment.TransactionComment,
                    CommentCount = 1,
                    NormalHoursCount = 0,
                    OvertimeHoursCount = 0,
                    Status = Enums.Vessel.WorkAndRestStatus.UnauthorisedNormal,
                    TransactionDate = comment.TransactionDate.Date,
                    WktId = comment.WktId,
                    WrkId = comment.WrkId
                }
            };
        }

        /// <summary>
        /// Updates the comments against warning.
        /// </summary>
        /// <param name="selectedDay">The world activities warning.</param>
        /// <param name="comment">The comment.</param>
        /// <returns>The updated day detail.</returns>
        private CrewMonthlyDetailViewModel UpdateCommentsAgainstWarning(CrewMonthlyDetailViewModel selectedDay, TransactionComments comment)
        {
            // A non-null cell is edited and the same reference returned. A null cell is replaced
            // by a new one built from the comment.
            if (selectedDay != null)
            {
                // Any comment that reaches an existing cell clears its no-comment error flag,
                // whether or not the cell is then emptied below.
                selectedDay.IsErrorWithNoComment = false;
                // Removal needs all of these: IsDeleted set and true, a non-null Status, a loaded
                // Entity, and zero normal and zero overtime hours; a null IsDeleted gives false.
                // Example: a deleted comment on a day with 0 and 0 hours empties the cell, while
                // the same comment on a day with 2 normal hours leaves its status untouched.
                var isRemoveTransaction = comment.IsDeleted.HasValue ?
                                          comment.IsDeleted.Value && selectedDay != null && selectedDay.Status != null
                                                                  && selectedDay.Entity != null
                                                                  && selectedDay.Entity.NormalHoursCount == decimal.Zero
                                                                  && selectedDay.Entity.OvertimeHoursCount == decimal.Zero :
                                          false;

                // The cell is emptied: its status is cleared, its short code blanked, and its
                // dirty state reset afterwards, so the reset is not itself seen as a change.
                if (isRemoveTransaction)
                {
                    selectedDay.Status = null;
                    selectedDay.WorkAndRestStatusShortCode = string.Empty;
                    selectedDay.ClearIsDirty();

                    // The matching entry is also dropped from the selected crew's
                    // CrewMonthlyDetail list, after checks for null and for a match. Only the
                    // first entry with that WktId is removed.
                    if (_selectedCrew != null && _selectedCrew.CrewMonthlyDetail != null && _selectedCrew.CrewMonthlyDetail.Any(x => x.WktId == comment.WktId))
                    {
                        _selectedCrew.CrewMonthlyDetail.Remove(_selectedCrew.CrewMonthlyDetail.FirstOrDefault(x => x.WktId == comment.WktId));
                    }
                }
            }
            else
            {
                // If both the cell and the comment are null, selectedDay stays null and null is
                // returned.
                if (comment != null)
                {
                    // When the day has no cell, a new view model is built over a fresh
                    // CrewMonthlyDetail taken from the comment, with status UnauthorisedNormal.
                    // Here TransactionDate keeps its time part, unlike the entry from
                    // GetCrewMonthlyDetailForBlankHours.
                    selectedDay = new CrewMonthlyDetailViewModel(new CrewMonthlyDetail
                    {
                        Comment = comment.TransactionComment,
                        TransactionDate = comment.TransactionDate,
                        Status = Enums.Vessel.WorkAndRestStatus.UnauthorisedNormal,
                        WktId = comment.WktId,
                        WrkId = comment.WrkId
                    }, NavigationContext, false)
                    {
                        // The short code comes from the enum through EnumsHelper.GetKeyValue and
                        // the colour is set to KPI.Blue, so the display values match the Status
                        // given above.
                        WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(Enums.Vessel.WorkAndRestStatus.UnauthorisedNormal),
                        WorkAndRestStatusColour = KPI.Blue
                    };
                }
            }

            // Returns the instance passed in, the newly built one, or null.
            return selectedDay;
        }

        /// <summary>
        /// Refresh the Regime associated with the vessel
        /// </summary>
        private void UpdateRegime(RegimeDetail newRegimeDetails)
        {
            // A null regime detail is ignored. Otherwise the fetch runs with canRefresh true, so
            // crew hours are reloaded whatever the fetch returns, unless it throws something other
            // than cancellation.
            if (newRegimeDetails != null)
            {
                // The task is held in a local and not awaited, so UpdateRegime returns once
                // GetCurrentRegime reaches its first await. The rest of that method runs when the
                // fetch completes.
                var task = GetCurrentRegime(newRegimeDetails, true);
            }
        }


        /// <summary>
        /// Loads the vessel's regime by newRegimeDetails.VesselId and pushes its name and id onto
        /// the timesheet rows and the RegimeName and IsRegimeVisible properties. With canRefresh
        /// true it also clears dirty state and reloads crew hours. newRegimeDetails is dereferenced
        /// without a check; UpdateRegime tests it for null before calling.
        /// </summary>
        private async Task GetCurrentRegime(RegimeDetail newRegimeDetails, bool canRefresh)
        {
            // Starts as an empty instance rather than null. If the call is cancelled this instance
            // survives, so the non-null branch below runs with its default values instead of
            // hiding the regime.
            RegimeDetail CurrentRegime = new RegimeDetail();
            // The busy indicator is raised here and lowered in the finally block, so it is lowered
            // even if the call throws.
            AddIsBusy();
            // The current cancellation token is released before the call obtains one through
            // GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();

            // Only OperationCanceledException is caught. Any other exception leaves the method
            // after the finally block, skipping the regime update, the refresh and
            // RaiseCommandChanges.
            try
            {
                // The fetched value replaces the empty instance and may be null, which the
                // branches below handle.
                CurrentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(newRegimeDetails.VesselId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (CurrentRegime != null)
            {
                // checks there is exisiting crew timesheet for the month thenupdating the ,
                // Regime name when user made a change to regime so they do not have to wait for save and refresh page.

                if (CrewTimeSheet != null && CrewTimeSheet.Any())
                {
                    // ToList yields a List so ForEach is available. Every row gets the regime's
                    // name and id, overwriting what it held.
                    CrewTimeSheet.ToList().ForEach(x =>
                    {
                        x.RegimeName = CurrentRegime.RegimeName;
                        x.RgmId = CurrentRegime.RegimeId;
                    });

                    // After the loop every row holds CurrentRegime.RegimeName, so the first row
                    // gives that same name. The Any check above guarantees there is a first row.
                    RegimeName = CrewTimeSheet.ToList().FirstOrDefault().RegimeName;
                }
                // else if no crew exisitng timesheet showing the default crew timesheet anf no existing regime update, just updating the vairnat UI so the  new regime save will sucessfully referesh the page.
                else
                {
                    // With no timesheet rows, the name is taken straight from the fetched regime.
                    RegimeName = CurrentRegime.RegimeName;
                }

                IsRegimeVisible = true;
            }
            else
            {
                // A null result blanks the name and hides the regime display.
                RegimeName = string.Empty;
                IsRegimeVisible = false;
            }

            // Only with canRefresh true are the dirty flags cleared, on this view model and on the
            // navigation context if present, before GetCrewHourDetails reloads. The regime change
            // alone therefore does not leave the page marked as changed.
            if (canRefresh)
            {
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                GetCrewHourDetails();
            }


            // Runs whether or not a refresh happened, so command state is re-evaluated after the
            // regime properties change.
            RaiseCommandChanges();
        }

        // This method gets called when IsCrewWorkHistoryResponseUpdated updated.
        // This is being handled to resolve false dirty issues.
        private void OnIsCrewWorkHistoryResponseUpdated()
        {
            // Only re-evaluates command state; no data is reloaded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reloads the timesheet by calling GetCrewHourDetails, the same reload GetCurrentRegime
        /// performs when canRefresh is true.
        /// </summary>
        private void RefreshCrewTimeSheet(bool refreshObject)
        {
            GetCrewHourDetails();
        }

        /// <summary>
        /// Called when [selected team change].
        /// </summary>
        private void OnSelectedTeamChange()
        {
            // A team change triggers the same crew-hour reload through GetCrewHourDetails.
            GetCrewHourDetails();
        }

        #endregion Private Methods
    }
}
