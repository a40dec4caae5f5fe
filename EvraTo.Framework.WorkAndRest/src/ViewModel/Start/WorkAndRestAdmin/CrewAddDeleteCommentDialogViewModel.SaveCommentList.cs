/*
 * Collects the edited day cells of a monthly comment grid and hands them to one save call.
 * SaveCommentList first runs Validate and CheckAreAllCommentsValid, stopping early if either
 * fails, the second with a warning alert. It then switches the view from the default message to
 * the comment history list. Next it reads the fixed Day1 to Day31 properties of the first
 * MonthlyComments row and turns each non-null, dirty day into a TransactionComments through
 * GetCommentForDay. The collected list, which may be empty, goes to SaveComment with success and
 * failure texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewAddDeleteCommentDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Private and parameterless, this method works only through the view model's properties
        /// and can only be called from inside CrewAddDeleteCommentDialogViewModel. Control runs as
        /// guard checks, a view switch, collection of dirty day cells into transactionCommentList,
        /// then one SaveComment call. Either early return leaves the visibility properties
        /// untouched and never reaches SaveComment.
        /// </summary>
        private void SaveCommentList()
        {
            // Validate runs first, so a failure there ends the method before the comment-length
            // check and before any visible state changes. No alert is raised here for this case.
            if (!Validate())
            {
                // Returning here leaves IsCommentHistoryList and IsDefaultMessage as they were and
                // sends nothing to SaveComment.
                return;
            }

            // This check is reached only after Validate returned true. A false result blocks the
            // whole save, not just the offending comments.
            if (!CheckAreAllCommentsValid())
            {
                // string.Format puts "Comment" into {0}, so the warning sentence starts with
                // "Comment should be" and goes on to name a four-character minimum. It is shown
                // with MessageType.Warning.
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} should be of atleast 4 characters.", "Comment"));
                // Nothing has been collected or saved yet at this point, so returning discards no
                // work and leaves every day cell's state as it was.
                return;
            }

            // The list starts empty and only grows inside the MonthlyComments branch. If
            // MonthlyComments is null, it reaches SaveComment with zero entries.
            var transactionCommentList = new List<TransactionComments>();

            // The switch to the history list happens before collection and save, whatever the list
            // ends up holding. Once the list is visible, later calls skip this block.
            if (IsCommentHistoryList == Visibility.Collapsed)
            {
                // The two properties are set as a pair, so after this block the default message is
                // hidden and the history list is shown.
                IsDefaultMessage = Visibility.Collapsed;
                IsCommentHistoryList = Visibility.Visible;
            }

            // This null guard is needed because ToList throws ArgumentNullException on a null
            // source.
            if (MonthlyComments != null)
            {
                // ToList copies the sequence into a List<T> so that List<T>.ForEach can be used.
                // The lambda appends to transactionCommentList, which it captures from the
                // enclosing method.
                MonthlyComments.ToList().ForEach(x =>
                {
                    // Each day block follows one pattern: skip a null cell, skip a cell whose
                    // IsDirty is false, otherwise add the result of GetCommentForDay. That call is
                    // built from the trimmed Comment, WktId, an optional WrcId, the literal day
                    // number and Status.
                    if (MonthlyComments.FirstOrDefault().Day1 != null)
                        if (MonthlyComments.FirstOrDefault().Day1.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day1.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day1.WktId,
                                MonthlyComments.FirstOrDefault().Day1.Comments == null || MonthlyComments.FirstOrDefault().Day1.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day1.Comments.FirstOrDefault().WrcId, 1, MonthlyComments.FirstOrDefault().Day1.Status));
                    // The WrcId argument is null when Comments is null or its first element is
                    // null; otherwise it is that first element's WrcId. Example: Comments holding
                    // one entry with WrcId 7 passes 7, and Comments being null passes null.
                    if (MonthlyComments.FirstOrDefault().Day2 != null)
                        if (MonthlyComments.FirstOrDefault().Day2.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day2.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day2.WktId,
                                MonthlyComments.FirstOrDefault().Day2.Comments == null || MonthlyComments.FirstOrDefault().Day2.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day2.Comments.FirstOrDefault().WrcId, 2, MonthlyComments.FirstOrDefault().Day2.Status));
                    // Comment is trimmed before it is passed on, so a cell holding "  late start "
                    // is sent as "late start".
                    if (MonthlyComments.FirstOrDefault().Day3 != null)
                        if (MonthlyComments.FirstOrDefault().Day3.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day3.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day3.WktId,
                                MonthlyComments.FirstOrDefault().Day3.Comments == null || MonthlyComments.FirstOrDefault().Day3.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day3.Comments.FirstOrDefault().WrcId, 3, MonthlyComments.FirstOrDefault().Day3.Status));
                    // The literal 4 here, like the matching literal in every block, is the day
                    // number handed to GetCommentForDay. It is tied to the DayN property only by
                    // position, so a block copied for another day needs both changed together.
                    if (MonthlyComments.FirstOrDefault().Day4 != null)
                        if (MonthlyComments.FirstOrDefault().Day4.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day4.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day4.WktId,
                                MonthlyComments.FirstOrDefault().Day4.Comments == null || MonthlyComments.FirstOrDefault().Day4.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day4.Comments.FirstOrDefault().WrcId,4, MonthlyComments.FirstOrDefault().Day4.Status));
                    // The null check and the IsDirty check are nested ifs, so IsDirty is read only
                    // on a non-null cell. A dirty Day5 with no Comments collection still yields an
                    // entry, with a null WrcId.
                    if (MonthlyComments.FirstOrDefault().Day5 != null)
                        if (MonthlyComments.FirstOrDefault().Day5.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day5.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day5.WktId,
                                MonthlyComments.FirstOrDefault().Day5.Comments == null || MonthlyComments.FirstOrDefault().Day5.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day5.Comments.FirstOrDefault().WrcId,5, MonthlyComments.FirstOrDefault().Day5.Status));
                    // Entries are appended in day order. Example: a save with dirty days 2, 6 and
                    // 20 produces a list ordered 2, 6, 20.
                    if (MonthlyComments.FirstOrDefault().Day6 != null)
                        if (MonthlyComments.FirstOrDefault().Day6.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day6.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day6.WktId,
                                MonthlyComments.FirstOrDefault().Day6.Comments == null || MonthlyComments.FirstOrDefault().Day6.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day6.Comments.FirstOrDefault().WrcId, 6, MonthlyComments.FirstOrDefault().Day6.Status));
                    // Status is passed through from the cell as it is; this block neither checks
                    // nor changes it.
                    if (MonthlyComments.FirstOrDefault().Day7 != null)
                        if (MonthlyComments.FirstOrDefault().Day7.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day7.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day7.WktId,
                                MonthlyComments.FirstOrDefault().Day7.Comments == null || MonthlyComments.FirstOrDefault().Day7.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day7.Comments.FirstOrDefault().WrcId, 7, MonthlyComments.FirstOrDefault().Day7.Status));
                    // WktId is taken from the day cell itself, while WrcId comes from the cell's
                    // Comments collection. The two values come from different objects and are
                    // passed as separate arguments.
                    if (MonthlyComments.FirstOrDefault().Day8 != null)
                        if (MonthlyComments.FirstOrDefault().Day8.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day8.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day8.WktId,
                                MonthlyComments.FirstOrDefault().Day8.Comments == null || MonthlyComments.FirstOrDefault().Day8.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day8.Comments.FirstOrDefault().WrcId, 8, MonthlyComments.FirstOrDefault().Day8.Status));
                    // Only the first element of Comments is consulted. If Day9 holds several
                    // earlier comments, the later ones do not affect the WrcId passed.
                    if (MonthlyComments.FirstOrDefault().Day9 != null)
                        if (MonthlyComments.FirstOrDefault().Day9.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day9.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day9.WktId,
                                MonthlyComments.FirstOrDefault().Day9.Comments == null || MonthlyComments.FirstOrDefault().Day9.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day9.Comments.FirstOrDefault().WrcId, 9, MonthlyComments.FirstOrDefault().Day9.Status));
                    // A clean Day10 (IsDirty false) contributes nothing even if its Comment text
                    // is non-empty, which keeps unchanged days out of the save.
                    if (MonthlyComments.FirstOrDefault().Day10 != null)
                        if (MonthlyComments.FirstOrDefault().Day10.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day10.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day10.WktId,
                                MonthlyComments.FirstOrDefault().Day10.Comments == null || MonthlyComments.FirstOrDefault().Day10.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day10.Comments.FirstOrDefault().WrcId, 10, MonthlyComments.FirstOrDefault().Day10.Status));
                    // Example: with Day11 non-null, dirty, Comment "ok " and Comments null, the
                    // call made is GetCommentForDay("ok", Day11.WktId, null, 11, Day11.Status).
                    if (MonthlyComments.FirstOrDefault().Day11 != null)
                        if (MonthlyComments.FirstOrDefault().Day11.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day11.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day11.WktId,
                                MonthlyComments.FirstOrDefault().Day11.Comments == null || MonthlyComments.FirstOrDefault().Day11.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day11.Comments.FirstOrDefault().WrcId, 11, MonthlyComments.FirstOrDefault().Day11.Status));
                    // If GetCommentForDay throws in any block, the exception leaves the ForEach
                    // and SaveComment is not reached, so entries already collected for earlier
                    // days are not saved.
                    if (MonthlyComments.FirstOrDefault().Day12 != null)
                        if (MonthlyComments.FirstOrDefault().Day12.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day12.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day12.WktId,
                                MonthlyComments.FirstOrDefault().Day12.Comments == null || MonthlyComments.FirstOrDefault().Day12.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day12.Comments.FirstOrDefault().WrcId, 12, MonthlyComments.FirstOrDefault().Day12.Status));
                    // The || short-circuits, so Comments.FirstOrDefault() is evaluated only when
                    // Comments is non-null. This keeps a null collection from throwing inside the
                    // ternary.
                    if (MonthlyComments.FirstOrDefault().Day13 != null)
                        if (MonthlyComments.FirstOrDefault().Day13.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day13.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day13.WktId,
                                MonthlyComments.FirstOrDefault().Day13.Comments == null || MonthlyComments.FirstOrDefault().Day13.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day13.Comments.FirstOrDefault().WrcId, 13, MonthlyComments.FirstOrDefault().Day13.Status));
                    // The value returned by GetCommentForDay is appended as it is, with no check
                    // on it before Add.
                    if (MonthlyComments.FirstOrDefault().Day14 != null)
                        if (MonthlyComments.FirstOrDefault().Day14.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day14.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day14.WktId,
                                MonthlyComments.FirstOrDefault().Day14.Comments == null || MonthlyComments.FirstOrDefault().Day14.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day14.Comments.FirstOrDefault().WrcId, 14, MonthlyComments.FirstOrDefault().Day14.Status));
                    // A non-null, dirty Day15 leads to exactly one GetCommentForDay call in this
                    // block, and so to one Add.
                    if (MonthlyComments.FirstOrDefault().Day15 != null)
                        if (MonthlyComments.FirstOrDefault().Day15.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day15.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day15.WktId,
                                MonthlyComments.FirstOrDefault().Day15.Comments == null || MonthlyComments.FirstOrDefault().Day15.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day15.Comments.FirstOrDefault().WrcId, 15, MonthlyComments.FirstOrDefault().Day15.Status));
                    // This method leaves IsDirty as it was after adding the entry. Reading the
                    // flag is the only way the block decides whether Day16 is sent.
                    if (MonthlyComments.FirstOrDefault().Day16 != null)
                        if (MonthlyComments.FirstOrDefault().Day16.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day16.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day16.WktId,
                                MonthlyComments.FirstOrDefault().Day16.Comments == null || MonthlyComments.FirstOrDefault().Day16.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day16.Comments.FirstOrDefault().WrcId, 16, MonthlyComments.FirstOrDefault().Day16.Status));
                    // Trim removes only leading and trailing whitespace. Spaces inside Day17's
                    // Comment are sent as typed.
                    if (MonthlyComments.FirstOrDefault().Day17 != null)
                        if (MonthlyComments.FirstOrDefault().Day17.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day17.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day17.WktId,
                                MonthlyComments.FirstOrDefault().Day17.Comments == null || MonthlyComments.FirstOrDefault().Day17.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day17.Comments.FirstOrDefault().WrcId, 17, MonthlyComments.FirstOrDefault().Day17.Status));
                    // A dirty cell whose Comment is only whitespace trims to an empty string and
                    // is still added. This block does no length check of its own.
                    if (MonthlyComments.FirstOrDefault().Day18 != null)
                        if (MonthlyComments.FirstOrDefault().Day18.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day18.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day18.WktId,
                                MonthlyComments.FirstOrDefault().Day18.Comments == null || MonthlyComments.FirstOrDefault().Day18.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day18.Comments.FirstOrDefault().WrcId, 18, MonthlyComments.FirstOrDefault().Day18.Status));
                    // Day19 to Day28 repeat the same five arguments, and only the property name
                    // and the day literal differ. A change to the argument list must be made in
                    // all 31 blocks.
                    if (MonthlyComments.FirstOrDefault().Day19 != null)
                        if (MonthlyComments.FirstOrDefault().Day19.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day19.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day19.WktId,
                                MonthlyComments.FirstOrDefault().Day19.Comments == null || MonthlyComments.FirstOrDefault().Day19.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day19.Comments.FirstOrDefault().WrcId, 19, MonthlyComments.FirstOrDefault().Day19.Status));
                    if (MonthlyComments.FirstOrDefault().Day20 != null)
                        if (MonthlyComments.FirstOrDefault().Day20.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day20.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day20.WktId,
                                MonthlyComments.FirstOrDefault().Day20.Comments == null || MonthlyComments.FirstOrDefault().Day20.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day20.Comments.FirstOrDefault().WrcId, 20, MonthlyComments.FirstOrDefault().Day20.Status));
                    // The day number passed is the literal 21, not a value computed from a date.
                    if (MonthlyComments.FirstOrDefault().Day21 != null)
                        if (MonthlyComments.FirstOrDefault().Day21.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day21.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day21.WktId,
                                MonthlyComments.FirstOrDefault().Day21.Comments == null || MonthlyComments.FirstOrDefault().Day21.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day21.Comments.FirstOrDefault().WrcId, 21, MonthlyComments.FirstOrDefault().Day21.Status));
                    if (MonthlyComments.FirstOrDefault().Day22 != null)
                        if (MonthlyComments.FirstOrDefault().Day22.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day22.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day22.WktId,
                                MonthlyComments.FirstOrDefault().Day22.Comments == null || MonthlyComments.FirstOrDefault().Day22.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day22.Comments.FirstOrDefault().WrcId, 22, MonthlyComments.FirstOrDefault().Day22.Status));
                    if (MonthlyComments.FirstOrDefault().Day23 != null)
                        if (MonthlyComments.FirstOrDefault().Day23.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day23.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day23.WktId,
                                MonthlyComments.FirstOrDefault().Day23.Comments == null || MonthlyComments.FirstOrDefault().Day23.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day23.Comments.FirstOrDefault().WrcId, 23, MonthlyComments.FirstOrDefault().Day23.Status));
                    if (MonthlyComments.FirstOrDefault().Day24 != null)
                        if (MonthlyComments.FirstOrDefault().Day24.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day24.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day24.WktId,
                                MonthlyComments.FirstOrDefault().Day24.Comments == null || MonthlyComments.FirstOrDefault().Day24.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day24.Comments.FirstOrDefault().WrcId, 24, MonthlyComments.FirstOrDefault().Day24.Status));
                    // Example: a dirty Day25 whose Comments has a null first element passes null
                    // as WrcId, the same as when Comments itself is null.
                    if (MonthlyComments.FirstOrDefault().Day25 != null)
                        if (MonthlyComments.FirstOrDefault().Day25.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day25.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day25.WktId,
                                MonthlyComments.FirstOrDefault().Day25.Comments == null || MonthlyComments.FirstOrDefault().Day25.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day25.Comments.FirstOrDefault().WrcId, 25, MonthlyComments.FirstOrDefault().Day25.Status));
                    if (MonthlyComments.FirstOrDefault().Day26 != null)
                        if (MonthlyComments.FirstOrDefault().Day26.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day26.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day26.WktId,
                                MonthlyComments.FirstOrDefault().Day26.Comments == null || MonthlyComments.FirstOrDefault().Day26.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day26.Comments.FirstOrDefault().WrcId, 26, MonthlyComments.FirstOrDefault().Day26.Status));
                    // Day27 is only read here; the block changes neither the cell nor
                    // MonthlyComments.
                    if (MonthlyComments.FirstOrDefault().Day27 != null)
                        if (MonthlyComments.FirstOrDefault().Day27.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day27.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day27.WktId,
                                MonthlyComments.FirstOrDefault().Day27.Comments == null || MonthlyComments.FirstOrDefault().Day27.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day27.Comments.FirstOrDefault().WrcId, 27, MonthlyComments.FirstOrDefault().Day27.Status));
                    if (MonthlyComments.FirstOrDefault().Day28 != null)
                        if (MonthlyComments.FirstOrDefault().Day28.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day28.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day28.WktId,
                                MonthlyComments.FirstOrDefault().Day28.Comments == null || MonthlyComments.FirstOrDefault().Day28.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day28.Comments.FirstOrDefault().WrcId, 28, MonthlyComments.FirstOrDefault().Day28.Status));
                    // Day29 to Day31 are null-checked like every other day, so a row whose later
                    // day cells are null yields no entries for them.
                    if (MonthlyComments.FirstOrDefault().Day29 != null)
                        if (MonthlyComments.FirstOrDefault().Day29.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day29.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day29.WktId,
                                MonthlyComments.FirstOrDefault().Day29.Comments == null || MonthlyComments.FirstOrDefault().Day29.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day29.Comments.FirstOrDefault().WrcId, 29, MonthlyComments.FirstOrDefault().Day29.Status));
                    // Day30's entry, if any, lands after Day29's and before Day31's in
                    // transactionCommentList.
                    if (MonthlyComments.FirstOrDefault().Day30 != null)
                        if (MonthlyComments.FirstOrDefault().Day30.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day30.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day30.WktId,
                                MonthlyComments.FirstOrDefault().Day30.Comments == null || MonthlyComments.FirstOrDefault().Day30.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day30.Comments.FirstOrDefault().WrcId, 30, MonthlyComments.FirstOrDefault().Day30.Status));
                    // Day31 is the last property read. After it the lambda body ends and ForEach
                    // moves to the next element.
                    if (MonthlyComments.FirstOrDefault().Day31 != null)
                        if (MonthlyComments.FirstOrDefault().Day31.IsDirty)
                            transactionCommentList.Add(GetCommentForDay(
                                MonthlyComments.FirstOrDefault().Day31.Comment.Trim(),
                                MonthlyComments.FirstOrDefault().Day31.WktId,
                                MonthlyComments.FirstOrDefault().Day31.Comments == null || MonthlyComments.FirstOrDefault().Day31.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day31.Comments.FirstOrDefault().WrcId, 31, MonthlyComments.FirstOrDefault().Day31.Status));
                });
            }
            // SaveComment receives the collected list, the success text, the failure text and
            // true. It runs even when the list is empty, and it is the only save call in this
            // method, coming after the visibility switch.
            var saveComment = SaveComment(transactionCommentList, "Comments saved successfully.", "Comments saved failed.", true);
        }
    }
}
