/*
 * Decides whether the crew comment list may be saved, using a single predicate over the dialog's
 * state. It requires two things together: pending text (either a typed comment or a dirty
 * navigation context) and at least one changed day cell on the first monthly comment row. It reads
 * state that the rest of the partial class holds (NewComment, NavigationContext,
 * _crewWorkAndRestDetails, MonthlyComments) and changes none of it.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    #region CrewAddDeleteCommentDialogViewModel
    public partial class CrewAddDeleteCommentDialogViewModel : BaseNavigationViewModel
    {
        #region Commands
        /// <summary>
        /// Returns true only when all three gates pass, evaluated left to right with
        /// short-circuiting. First, NewComment must hold non-whitespace text, or NavigationContext
        /// must be non-null and IsDirty. Second, _crewWorkAndRestDetails must be set. Third,
        /// MonthlyComments must be non-empty, and one of Day1 through Day31 on its first row must
        /// be IsDirty. The Any() check comes before the FirstOrDefault() calls, so an empty list
        /// yields false instead of reaching a default row. Only the first row is inspected. For
        /// example, NewComment "x" with details loaded and only Day15 dirty gives true, while
        /// NewComment "  " with a null context gives false whatever the days hold.
        /// </summary>
        private bool CanSaveCommentList() => (!string.IsNullOrWhiteSpace(this.NewComment) || (this.NavigationContext != null && this.NavigationContext.IsDirty))
                                          && _crewWorkAndRestDetails != null
                                          && MonthlyComments.Any()
                                          && (MonthlyComments.FirstOrDefault().Day1.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day11.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day21.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day2.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day12.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day22.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day3.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day13.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day23.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day4.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day14.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day24.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day5.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day15.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day25.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day6.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day16.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day26.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day7.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day17.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day27.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day8.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day18.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day28.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day9.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day19.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day29.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day10.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day20.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day30.IsDirty
                                              || MonthlyComments.FirstOrDefault().Day31.IsDirty);
        #endregion
    }
    #endregion
}
