/*
 * Loads the transaction comments for one crew month-history entry from the vessel service and
 * spreads them across the dialog's state. The awaited service call runs under a freshly created
 * cancellation token and is wrapped by busy-indicator calls and by the _isCommentLoaded flag. When
 * comments come back, the same list is stored on the crew details and in the matching day slot of
 * the first monthly-comments entry, and its first item seeds the new-comment text. Otherwise the
 * visibility properties switch to the default message and the text is emptied. The flag returns to
 * true after success or cancellation, but not when any other exception escapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Comment dialog View-Model
    /// </summary>
    public partial class CrewAddDeleteCommentDialogViewModel : BaseNavigationViewModel
    {
        #region Methods
        #region Loads
        /// <summary>
        /// The entry's WktId keys the service lookup and its TransactionDate.Day chooses which day
        /// slot gets the comments. Nothing is returned; the results land in view-model properties
        /// and fields.
        /// </summary>
        private async Task GetCrewHorsComments(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            // Starts as an empty list but is replaced by the service result, which may be null;
            // the check further down sends both null and empty results to the else branch.
            List<TransactionComments> data = new List<TransactionComments>();
            // Set to false before the first await, so anything reading the flag during the call
            // sees the load as unfinished until the last statement of this method.
            _isCommentLoaded = false;
            // The busy state raised here is dropped in the finally block, so it is released
            // whether the call completes, is cancelled or throws.
            AddIsBusy();
            try
            {
                // The earlier token is released before a new one is made, so this request runs
                // under its own token rather than one left over from a previous load.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Because the token is passed in, the request can end with
                // OperationCanceledException, which the empty catch below absorbs without touching
                // any of the display properties.
                var result = await VMService.DataService.VesselServiceCoreAPI.GetTransactionComments(selectedCrewMonthHistory.WktId, token);
                data = result;

                // Cleared on both branches, and this method adds nothing back, so the history list
                // is empty when the method returns.
                CommentHistoryList.Clear();
                // Any() separates a returned but empty list from real comments; only a non-empty
                // result reaches the branch that shows the history.
                if (selectedCrewMonthHistory != null && data != null && data.Any())
                {
                    // The two visibility properties are always set as a pair with opposite values,
                    // here hiding the default message and showing the history area.
                    IsDefaultMessage = Visibility.Collapsed;
                    IsCommentHistoryList = Visibility.Visible;
                    // The first item in the order the service returned seeds the editable comment
                    // text; the list is known to be non-empty here, so FirstOrDefault yields its
                    // first element.
                    NewComment = data.FirstOrDefault().TransactionComment;

                    // List is a reference type, so the crew details and the day slot set below
                    // share this one list instance; a change made through one is visible through
                    // the other.
                    _crewWorkAndRestDetails.Comments = data;

                    // MonthlyComments is copied with ToList before iterating. The body writes
                    // through MonthlyComments.FirstOrDefault() rather than x, so every pass
                    // targets the first entry and repeats the same assignment once per entry.
                    MonthlyComments.ToList().ForEach(x =>
                    {
                        // The day of the month picks the DayN property to update, for example a
                        // TransactionDate on the 17th runs case 17 and sets Day17.Comments to the
                        // loaded list. DateTime.Day is always between 1 and 31, so every possible
                        // value has a case.
                        switch (selectedCrewMonthHistory.TransactionDate.Day)
                        {
                            case 1:
                                // The null-conditional covers both an empty MonthlyComments and a
                                // missing day slot; in either case nothing is assigned and the
                                // comments are kept only on the crew details. Every case below
                                // follows this same pattern.
                                if (MonthlyComments.FirstOrDefault()?.Day1 != null)
                                {
                                    // Replaces the slot's whole comment list with the loaded one
                                    // rather than appending to it.
                                    MonthlyComments.FirstOrDefault().Day1.Comments = data;
                                }
                                break;
                            case 2:
                                if (MonthlyComments.FirstOrDefault()?.Day2 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day2.Comments = data;
                                }
                                break;
                            case 3:
                                if (MonthlyComments.FirstOrDefault()?.Day3 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day3.Comments = data;
                                }
                                break;
                            case 4:
                                if (MonthlyComments.FirstOrDefault()?.Day4 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day4.Comments = data;
                                }
                                break;
                            case 5:
                                if (MonthlyComments.FirstOrDefault()?.Day5 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day5.Comments = data;
                                }
                                break;
                            case 6:
                                if (MonthlyComments.FirstOrDefault()?.Day6 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day6.Comments = data;
                                }
                                break;
                            case 7:
                                if (MonthlyComments.FirstOrDefault()?.Day7 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day7.Comments = data;
                                }
                                break;
                            case 8:
                                if (MonthlyComments.FirstOrDefault()?.Day8 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day8.Comments = data;
                                }
                                break;
                            case 9:
                                if (MonthlyComments.FirstOrDefault()?.Day9 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day9.Comments = data;
                                }
                                break;
                            case 10:
                                if (MonthlyComments.FirstOrDefault()?.Day10 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day10.Comments = data;
                                }
                                break;
                            case 11:
                                if (MonthlyComments.FirstOrDefault()?.Day11 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day11.Comments = data;
                                }
                                break;
                            case 12:
                                if (MonthlyComments.FirstOrDefault()?.Day12 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day12.Comments = data;
                                }
                                break;
                            case 13:
                                if (MonthlyComments.FirstOrDefault()?.Day13 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day13.Comments = data;
                                }
                                break;
                            case 14:
                                if (MonthlyComments.FirstOrDefault()?.Day14 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day14.Comments = data;
                                }
                                break;
                            case 15:
                                if (MonthlyComments.FirstOrDefault()?.Day15 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day15.Comments = data;
                                }
                                break;
                            case 16:
                                if (MonthlyComments.FirstOrDefault()?.Day16 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day16.Comments = data;
                                }
                                break;
                            case 17:
                                if (MonthlyComments.FirstOrDefault()?.Day17 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day17.Comments = data;
                                }
                                break;
                            case 18:
                                if (MonthlyComments.FirstOrDefault()?.Day18 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day18.Comments = data;
                                }
                                break;
                            case 19:
                                if (MonthlyComments.FirstOrDefault()?.Day19 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day19.Comments = data;
                                }
                                break;
                            case 20:
                                if (MonthlyComments.FirstOrDefault()?.Day20 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day20.Comments = data;
                                }
                                break;
                            case 21:
                                if (MonthlyComments.FirstOrDefault()?.Day21 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day21.Comments = data;
                                }
                                break;
                            case 22:
                                if (MonthlyComments.FirstOrDefault()?.Day22 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day22.Comments = data;
                                }
                                break;
                            case 23:
                                if (MonthlyComments.FirstOrDefault()?.Day23 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day23.Comments = data;
                                }
                                break;
                            case 24:
                                if (MonthlyComments.FirstOrDefault()?.Day24 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day24.Comments = data;
                                }
                                break;
                            case 25:
                                if (MonthlyComments.FirstOrDefault()?.Day25 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day25.Comments = data;
                                }
                                break;
                            case 26:
                                if (MonthlyComments.FirstOrDefault()?.Day26 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day26.Comments = data;
                                }
                                break;
                            case 27:
                                if (MonthlyComments.FirstOrDefault()?.Day27 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day27.Comments = data;
                                }
                                break;
                            case 28:
                                if (MonthlyComments.FirstOrDefault()?.Day28 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day28.Comments = data;
                                }
                                break;
                            case 29:
                                if (MonthlyComments.FirstOrDefault()?.Day29 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day29.Comments = data;
                                }
                                break;
                            case 30:
                                if (MonthlyComments.FirstOrDefault()?.Day30 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day30.Comments = data;
                                }
                                break;
                            // Day 31 only occurs for dates in 31-day months, so for shorter months
                            // the highest cases are never reached.
                            case 31:
                                if (MonthlyComments.FirstOrDefault()?.Day31 != null)
                                {
                                    MonthlyComments.FirstOrDefault().Day31.Comments = data;
                                }
                                break;
                        }
                    });
                }
                else
                {
                    // With no comments, the text is reset so a comment from a previously selected
                    // entry does not stay in the input.
                    NewComment = string.Empty;
                    // Shows the default message and hides the history area, the reverse of the
                    // populated branch.
                    IsDefaultMessage = Visibility.Visible;
                    IsCommentHistoryList = Visibility.Collapsed;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on every exit path, including a swallowed cancellation and an exception
                // that propagates, balancing the busy state raised at the start.
                RemoveIsBusy();
            }

            // Placed after the finally block, so it runs on success and after a swallowed
            // cancellation; any other exception leaves the method before this line and the flag
            // stays false.
            _isCommentLoaded = true;
        }
        #endregion

        #endregion
    }
}
