/*
 * Drives a dialog that shows one crew member's month of work and rest entries as a single row of
 * 31 day slots, lets the user pick a day to see its errors, collects comments per day and commits
 * the month. Refresh reads a parameter dictionary and builds one
 * MonthCrewErrorsCollectionViewModel, placing each entry in the slot for its day of month and
 * flagging days that have errors but no stored comment. It then selects the first entry. Selecting
 * a day marks it on SelectedCell, loads that day's errors from the vessel service and groups them
 * by short code into VarianceReportList. Comment edits arrive as Dictionary messages under the
 * "CommentAdded" token, update the matching slot and re-evaluate SaveCommand. Saving gathers the
 * eligible slots into _dayComments, sends them in one commit call and, on success, closes and
 * releases the constructor's messenger registration through Cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
#pragma warning disable CS0618 // Type or member is obsolete

    /// <summary>
    /// Represents the view model for the commit errors dialog used in the work and rest module.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class CommitErrorsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        //to store the day comments added
        private List<CrewMonthHistoryResponse> _dayComments = null;
        /// <summary>
        /// Last day passed to SelectItemsChanged. Initialise seeds it with an empty view model, and
        /// Cleanup disposes whatever it holds at that point, including that placeholder if no day
        /// was ever selected.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _selectedDay;
        /// <summary>
        /// Copied from the "CanDelete" entry on each Refresh. It reaches
        /// CommitErrorsCommentHistoryViewModel only when that view model is first created, so a
        /// later Refresh with a different value does not change an existing history view model.
        /// </summary>
        private bool _canDeleteComment;
        /// <summary>
        /// Backing fields for the lazily built commands. Cleanup nulls them, so the next read of
        /// either command property builds a fresh instance.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand<CrewMonthHistoryResponseViewModel> _selectedItemChangedCommand;
        private string _seafarerName;
        private string _rank;
        private string _regime;
        private DateTime? _date;
        /// <summary>
        /// Rebuilt by GetCrewHoursErrors with one entry per error short code of the selected day.
        /// It is left unchanged when the service returns no errors or the call is cancelled.
        /// </summary>
        private SpecialisedObservableCollection<CrewErrorParameters> _varianceReportList;
        private CommitErrorsCommentHistoryViewModel _commentHistoryDescriptions;
        /// <summary>
        /// In the code shown this holds at most one row. Refresh adds a single collection, and
        /// UpdateComment, CanSaveComments and SaveComments all read only its first element.
        /// </summary>
        private SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> _monthlyComments;
        private string _workAndRestMonth;
        /// <summary>
        /// The 29th, 30th and 31st flags are raised by Refresh from the length of the first entry's
        /// month. Nothing in this class sets them back to false.
        /// </summary>
        private bool _isDay29Visible;
        private bool _isDay30Visible;
        private bool _isDay31Visible;
        /// <summary>
        /// Grid whose day slots carry the IsSelected flags toggled by SelectItemsChanged.
        /// Initialise creates it as its own instance, separate from the row that Refresh adds to
        /// MonthlyComments.
        /// </summary>
        private MonthCrewErrorsCollectionViewModel _selectedCell;

        #endregion Fields

        #region Commands

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand => this._saveCommand ?? (this._saveCommand =
                   new RelayCommand(SaveComments, CanSaveComments));

        /// <summary>
        /// Gets the selected item changed command.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> SelectedItemChangedCommand => this._selectedItemChangedCommand ?? (this._selectedItemChangedCommand =
                   new RelayCommand<CrewMonthHistoryResponseViewModel>(SelectItemsChanged));

        #endregion Commands

        #region Properties

        /// <summary>
        /// Gets or sets the name of the seafarer.
        /// </summary>
        public string SeafarerName
        {
            get { return _seafarerName; }
            // MvvmLight's Set writes the field and raises PropertyChanged only when the new value
            // differs from the old one. The header properties below follow the same pattern.
            set { Set(() => SeafarerName, ref _seafarerName, value); }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        /// <summary>
        /// Gets or sets the regime.
        /// </summary>
        public string Regime
        {
            get { return _regime; }
            set { Set(() => Regime, ref _regime, value); }
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            // Follows the TransactionDate of the day last passed to SelectItemsChanged. Outside
            // design mode it stays null until a day is selected.
            set { Set(() => Date, ref _date, value); }
        }

        /// <summary>
        /// Gets or sets the variance report list.
        /// </summary>
        public SpecialisedObservableCollection<CrewErrorParameters> VarianceReportList
        {
            get { return _varianceReportList; }
            // The list is replaced as a whole rather than cleared, so bound views receive a
            // property change and Cleanup disposes only the current list.
            set { Set(() => VarianceReportList, ref _varianceReportList, value); }
        }

        /// <summary>
        /// Gets or sets the CommentHistoryDescriptions.
        /// </summary>
        public CommitErrorsCommentHistoryViewModel CommentHistoryDescriptions
        {
            get => _commentHistoryDescriptions;
            // Created on demand by Refresh or SelectItemsChanged with the delete permission
            // current at that moment. Later calls reuse the existing instance.
            set => Set(() => CommentHistoryDescriptions, ref _commentHistoryDescriptions, value);
        }

        /// <summary>
        /// Gets or sets the MonthlyComments.
        /// </summary>
        public SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> MonthlyComments
        {
            get => _monthlyComments;
            set => Set(() => MonthlyComments, ref _monthlyComments, value);
        }

        /// <summary>
        /// Gets or sets the work and rest month.
        /// </summary>
        public string WorkAndRestMonth
        {
            // Month and year of the first entry, formatted with
            // Constants.ApplicationMonthYearDateFormat and upper-cased by Refresh.
            get { return _workAndRestMonth; }
            set { Set(() => WorkAndRestMonth, ref _workAndRestMonth, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether day 29 is visible.
        /// </summary>
        public bool IsDay29Visible
        {
            get { return _isDay29Visible; }
            set { Set(() => IsDay29Visible, ref _isDay29Visible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether day 30 is visible.
        /// </summary>
        public bool IsDay30Visible
        {
            get { return _isDay30Visible; }
            set { Set(() => IsDay30Visible, ref _isDay30Visible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether day 31 is visible.
        /// </summary>
        public bool IsDay31Visible
        {
            get { return _isDay31Visible; }
            set { Set(() => IsDay31Visible, ref _isDay31Visible, value); }
        }

        /// <summary>
        /// Gets or sets the selected cell.
        /// </summary>
        public MonthCrewErrorsCollectionViewModel SelectedCell
        {
            get => _selectedCell;
            // Replaced by Initialise with a new grid bound to the navigation context.
            // SelectItemsChanged does nothing while this is null.
            set => Set(() => SelectedCell, ref _selectedCell, value);
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommitErrorsDialogViewModel"/> class.
        /// </summary>
        public CommitErrorsDialogViewModel()
                    : base("Commit Errors", "Commit Errors", new ResourceIcon("WorkAndRestCrew"))
        {
            // Comment edits reach UpdateComment through this registration. The recipient and token
            // must match the Unregister call in Cleanup, or the messenger keeps delivering to this
            // instance.
            Messenger.Default.Register<Dictionary<string, object>>(this, "CommentAdded", UpdateComment);

            // Sample values exist only so the designer has something to render. At run time the
            // header and collections come from Refresh.
            if (IsInDesignMode)
            {
                SeafarerName = "Doe, Jane";

                Rank = "Chief Engineer";
                Regime = "ILO REST";
                Date = new DateTime(2017, 5, 2);
                // A single empty row mirrors the one row that Refresh builds at run time.
                MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>()
                {
                    new MonthCrewErrorsCollectionViewModel()
                };
                VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>()
                {
                    new CrewErrorParameters()
                };
            }
        }

        #endregion Constructors

        #region BaseNavigationViewModel Methods

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose()
        {
            // Closing is refused while the base class reports busy; the service calls in this
            // class are bracketed by AddIsBusy and RemoveIsBusy.
            return !IsBusy;
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // SelectItemsChanged returns early while SelectedCell is null, so the first-day
            // selection made at the end of Refresh depends on this having run first.
            this._selectedDay = new CrewMonthHistoryResponseViewModel();
            this.SelectedCell = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Stays null unless the dictionary path below builds at least one day. A null value
            // skips both the selection and the header setup.
            CrewMonthHistoryResponseViewModel firstDay = null;
            SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> days = null;
            // Any other kind of parameter skips the header and days entirely. MonthlyComments is
            // then left as it was, and only the comment history view model may be created.
            if (parameter is Dictionary<string, object> parameters)
            {
                // The indexer throws KeyNotFoundException when the key is absent. The as cast
                // yields null for a value that is not a string.
                this.SeafarerName = parameters["SeafarerName"] as string;
                // The unboxing cast throws when the entry is missing, null or not a bool, so
                // callers must always supply "CanDelete".
                this._canDeleteComment = (bool)parameters["CanDelete"];

                // The key must exist, and the value must be a List of CrewMonthHistoryResponse. An
                // empty list or a value of another type leaves days null, so no row is built.
                if (parameters["CommitErrorDescriptions"] is List<CrewMonthHistoryResponse> hours && hours.Any())
                {
                    // Each response is wrapped in its own view model. These wrappers are the
                    // objects later placed in the day slots and edited by UpdateComment.
                    days = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>(hours.Select(x => new CrewMonthHistoryResponseViewModel(x, this.NavigationContext, false)));
                }

                if (days != null && days.Any())
                {
                    // Rank, regime and the month header come from the first entry only. Later
                    // entries are still placed purely by their day number.
                    firstDay = days.FirstOrDefault();
                    this.Rank = firstDay.RankDescription;
                    this.Regime = firstDay.RegimeName;
                    this.WorkAndRestMonth = firstDay.TransactionDate.ToString(Constants.ApplicationMonthYearDateFormat).ToUpper();
                    //29,30,31 days visibility
                    int daysInMonth = DateTime.DaysInMonth(firstDay.TransactionDate.Year, firstDay.TransactionDate.Month);
                    // Worked examples: February 2024 has 29 days and raises only IsDay29Visible.
                    // April has 30 days and raises 29 and 30. A 28-day month matches no case and
                    // raises none.
                    switch (daysInMonth)
                    {
                        case 29:
                            this.IsDay29Visible = true;
                            break;
                        case 30:
                            this.IsDay29Visible = true;
                            this.IsDay30Visible = true;
                            break;
                        case 31:
                            this.IsDay29Visible = true;
                            this.IsDay30Visible = true;
                            this.IsDay31Visible = true;
                            break;
                    }
                }
            }
            // This is checked outside the dictionary block so the row is built only when the parse
            // above produced days.
            if (days != null && days.Any())
            {
                // A new collection replaces any previous one, so each Refresh starts from an empty
                // row instead of merging into the old grid.
                this.MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>();
                // One row holds the whole month. Slots with no matching entry keep whatever the
                // MonthCrewErrorsCollectionViewModel constructor gives them.
                var dayCollection = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);

                foreach (var day in days)
                {
                    // This is the day of the month, 1 to 31, and it picks the slot. For example,
                    // an entry dated 2 May goes to Day2.
                    var monthNumber = day.TransactionDate.Day;
                    // A day needs a comment when it has errors but no stored comments. For
                    // example, CommentCount 0 with three errors gives true, CommentCount 1 gives
                    // false, and zero errors gives false whatever the count.
                    var isCommentRequired = day.Entity.CommentCount == 0 && day.Entity.CrewErrors.Any() ? true : false;
                    // Two entries with the same day number land in the same slot, and the later
                    // one in the list overwrites the earlier.
                    switch (monthNumber)
                    {
                        case 1:
                            // The flag is set on the same object just assigned to the slot, so it
                            // travels with the day into selection, editing and saving.
                            dayCollection.Day1 = day; dayCollection.Day1.IsCommentRequired = isCommentRequired;
                            break;

                        case 2:
                            dayCollection.Day2 = day; dayCollection.Day2.IsCommentRequired = isCommentRequired;
                            break;

                        case 3:
                            dayCollection.Day3 = day; dayCollection.Day3.IsCommentRequired = isCommentRequired;
                            break;

                        case 4:
                            dayCollection.Day4 = day; dayCollection.Day4.IsCommentRequired = isCommentRequired;
                            break;

                        case 5:
                            dayCollection.Day5 = day; dayCollection.Day5.IsCommentRequired = isCommentRequired;
                            break;

                        case 6:
                            dayCollection.Day6 = day; dayCollection.Day6.IsCommentRequired = isCommentRequired;
                            break;

                        case 7:
                            dayCollection.Day7 = day; dayCollection.Day7.IsCommentRequired = isCommentRequired;
                            break;

                        case 8:
                            dayCollection.Day8 = day; dayCollection.Day8.IsCommentRequired = isCommentRequired;
                            break;

                        case 9:
                            dayCollection.Day9 = day; dayCollection.Day9.IsCommentRequired = isCommentRequired;
                            break;

                        case 10:
                            dayCollection.Day10 = day; dayCollection.Day10.IsCommentRequired = isCommentRequired;
                            break;
                        case 11:
                            dayCollection.Day11 = day; dayCollection.Day11.IsCommentRequired = isCommentRequired;
                            break;

                        case 12:
                            dayCollection.Day12 = day; dayCollection.Day12.IsCommentRequired = isCommentRequired;
                            break;

                        case 13:
                            dayCollection.Day13 = day; dayCollection.Day13.IsCommentRequired = isCommentRequired;
                            break;

                        case 14:
                            dayCollection.Day14 = day; dayCollection.Day14.IsCommentRequired = isCommentRequired;
                            break;

                        case 15:
                            dayCollection.Day15 = day; dayCollection.Day15.IsCommentRequired = isCommentRequired;
                            break;

                        case 16:
                            dayCollection.Day16 = day; dayCollection.Day16.IsCommentRequired = isCommentRequired;
                            break;

                        case 17:
                            dayCollection.Day17 = day; dayCollection.Day17.IsCommentRequired = isCommentRequired;
                            break;

                        case 18:
                            dayCollection.Day18 = day; dayCollection.Day18.IsCommentRequired = isCommentRequired;
                            break;

                        case 19:
                            dayCollection.Day19 = day; dayCollection.Day19.IsCommentRequired = isCommentRequired;
                            break;

                        case 20:
                            dayCollection.Day20 = day; dayCollection.Day20.IsCommentRequired = isCommentRequired;
                            break;

                        case 21:
                            dayCollection.Day21 = day; dayCollection.Day21.IsCommentRequired = isCommentRequired;
                            break;

                        case 22:
                            dayCollection.Day22 = day; dayCollection.Day22.IsCommentRequired = isCommentRequired;
                            break;

                        case 23:
                            dayCollection.Day23 = day; dayCollection.Day23.IsCommentRequired = isCommentRequired;
                            break;

                        case 24:
                            dayCollection.Day24 = day; dayCollection.Day24.IsCommentRequired = isCommentRequired;
                            break;

                        case 25:
                            dayCollection.Day25 = day; dayCollection.Day25.IsCommentRequired = isCommentRequired;
                            break;

                        case 26:
                            dayCollection.Day26 = day; dayCollection.Day26.IsCommentRequired = isCommentRequired;
                            break;

                        case 27:
                            dayCollection.Day27 = day; dayCollection.Day27.IsCommentRequired = isCommentRequired;
                            break;

                        case 28:
                            dayCollection.Day28 = day; dayCollection.Day28.IsCommentRequired = isCommentRequired;
                            break;

                        case 29:
                            dayCollection.Day29 = day; dayCollection.Day29.IsCommentRequired = isCommentRequired;
                            break;

                        case 30:
                            dayCollection.Day30 = day; dayCollection.Day30.IsCommentRequired = isCommentRequired;
                            break;

                        case 31:
                            dayCollection.Day31 = day; dayCollection.Day31.IsCommentRequired = isCommentRequired;
                            break;
                    }
                }
                // Added once, after the loop, so the grid gets a single row containing every
                // placed day.
                this.MonthlyComments.Add(dayCollection);
            }
            // An existing history view model is kept across refreshes, including its delete
            // permission.
            if (this.CommentHistoryDescriptions == null)
            {
                CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(this.NavigationContext, true, this._canDeleteComment, false);
            }
            // Select the first day if available
            if (firstDay != null)
            {
                // This runs after MonthlyComments is built, so the selection broadcast and the
                // error lookup see the new row.
                this.SelectItemsChanged(firstDay);
            }

            // Called last, after the slots, their IsCommentRequired flags and the selection have
            // all been written. MonthlyComments may be null here, which the null-conditional
            // skips.
            this.MonthlyComments?.ToList().ForEach(x =>
            {
                x.Day1.SetStartMarkDirty();
                x.Day2.SetStartMarkDirty();
                x.Day3.SetStartMarkDirty();
                x.Day4.SetStartMarkDirty();
                x.Day5.SetStartMarkDirty();
                x.Day6.SetStartMarkDirty();
                x.Day7.SetStartMarkDirty();
                x.Day8.SetStartMarkDirty();
                x.Day9.SetStartMarkDirty();
                x.Day10.SetStartMarkDirty();
                x.Day11.SetStartMarkDirty();
                x.Day12.SetStartMarkDirty();
                x.Day13.SetStartMarkDirty();
                x.Day14.SetStartMarkDirty();
                x.Day15.SetStartMarkDirty();
                x.Day16.SetStartMarkDirty();
                x.Day17.SetStartMarkDirty();
                x.Day18.SetStartMarkDirty();
                x.Day19.SetStartMarkDirty();
                x.Day20.SetStartMarkDirty();
                x.Day21.SetStartMarkDirty();
                x.Day22.SetStartMarkDirty();
                x.Day23.SetStartMarkDirty();
                x.Day24.SetStartMarkDirty();
                x.Day25.SetStartMarkDirty();
                x.Day26.SetStartMarkDirty();
                x.Day27.SetStartMarkDirty();
                x.Day28.SetStartMarkDirty();
                x.Day29.SetStartMarkDirty();
                x.Day30.SetStartMarkDirty();
                x.Day31.SetStartMarkDirty();
            });
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getter creates the command when needed, so this check never finds it null.
            if (this.SaveCommand != null)
            {
                // Makes bound controls query CanSaveComments again, which picks up any NewComment
                // change made by UpdateComment.
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion BaseNavigationViewModel Methods

        #region Methods

        /// <summary>
        /// This applies the rule that decides whether a day may be committed. A day stays flagged
        /// only when it has no stored comments and the new text is blank. Whitespace counts as
        /// blank, and blank text is stored as a null NewComment. The third branch treats a null or
        /// empty Comments list alike, so non-blank text clears the flag in either case.
        /// </summary>
        private void CommentChanged(CrewMonthHistoryResponseViewModel day, string comment)
        {
            // The first two branches differ only in whether NewComment keeps the text or becomes
            // null. In both, the stored comments already satisfy the requirement.
            if (day.Comments != null && day.Comments.Any() && !string.IsNullOrWhiteSpace(comment))
            {
                day.IsCommentRequired = false;
                day.NewComment = comment;
                day.IsCommentIgnored = false;
            }
            else if (day.Comments != null && day.Comments.Any() && string.IsNullOrWhiteSpace(comment))
            {
                day.IsCommentRequired = false;
                day.NewComment = null;
                day.IsCommentIgnored = false;
            }
            else if ((day.Comments is null || !day.Comments.Any()) && !string.IsNullOrWhiteSpace(comment))
            {
                day.IsCommentRequired = false;
                day.NewComment = comment;
                day.IsCommentIgnored = false;
            }
            else
            {
                // This is the only branch that sets IsCommentRequired and IsCommentIgnored to
                // true. Clearing the text on a day without stored comments flags it again, even if
                // Refresh did not flag it at first.
                day.IsCommentRequired = true;
                day.NewComment = null;
                day.IsCommentIgnored = true;
            }
        }

        /// <summary>
        /// Handler for the "CommentAdded" Dictionary messages. It finds the day in the first grid
        /// row by the message day's date, applies CommentChanged to that slot and then re-evaluates
        /// the save command.
        /// </summary>
        private void UpdateComment(Dictionary<string, object> commentParameters)
        {
            // The casts throw when either key is missing or holds another type. A null day value
            // passes the cast and is then stopped by the guard below.
            CrewMonthHistoryResponseViewModel day = (CrewMonthHistoryResponseViewModel)commentParameters["CrewMonthHistoryParameter"];
            string comment = (string)commentParameters["Comment"];
            // With no row or no day there is nothing to update. RaiseCommandChanges still runs
            // after the if.
            if (this.MonthlyComments != null && this.MonthlyComments.Any() && day != null && this.MonthlyComments.FirstOrDefault() != null)
            {
                var monthNumber = day.TransactionDate.Day;
                // The next line replaces this instance with the first row, so edits go to the
                // objects actually shown in the grid.
                var selCollection = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);
                selCollection = this.MonthlyComments.FirstOrDefault();
                // The message day only supplies the date. For example, a message day dated the
                // 14th changes selCollection.Day14, which may be a different object from the one
                // sent.
                switch (monthNumber)
                {
                    case 1:
                        CommentChanged(selCollection.Day1, comment);
                        break;

                    case 2:
                        CommentChanged(selCollection.Day2, comment);
                        break;

                    case 3:
                        CommentChanged(selCollection.Day3, comment);
                        break;

                    case 4:
                        CommentChanged(selCollection.Day4, comment);
                        break;

                    case 5:
                        CommentChanged(selCollection.Day5, comment);
                        break;

                    case 6:
                        CommentChanged(selCollection.Day6, comment);
                        break;

                    case 7:
                        CommentChanged(selCollection.Day7, comment);
                        break;

                    case 8:
                        CommentChanged(selCollection.Day8, comment);
                        break;

                    case 9:
                        CommentChanged(selCollection.Day9, comment);
                        break;

                    case 10:
                        CommentChanged(selCollection.Day10, comment);
                        break;

                    case 11:
                        CommentChanged(selCollection.Day11, comment);
                        break;

                    case 12:
                        CommentChanged(selCollection.Day12, comment);
                        break;

                    case 13:
                        CommentChanged(selCollection.Day13, comment);
                        break;

                    case 14:
                        CommentChanged(selCollection.Day14, comment);
                        break;

                    case 15:
                        CommentChanged(selCollection.Day15, comment);
                        break;

                    case 16:
                        CommentChanged(selCollection.Day16, comment);
                        break;

                    case 17:
                        CommentChanged(selCollection.Day17, comment);
                        break;

                    case 18:
                        CommentChanged(selCollection.Day18, comment);
                        break;

                    case 19:
                        CommentChanged(selCollection.Day19, comment);
                        break;

                    case 20:
                        CommentChanged(selCollection.Day20, comment);
                        break;

                    case 21:
                        CommentChanged(selCollection.Day21, comment);
                        break;

                    case 22:
                        CommentChanged(selCollection.Day22, comment);
                        break;

                    case 23:
                        CommentChanged(selCollection.Day23, comment);
                        break;

                    case 24:
                        CommentChanged(selCollection.Day24, comment);
                        break;

                    case 25:
                        CommentChanged(selCollection.Day25, comment);
                        break;

                    case 26:
                        CommentChanged(selCollection.Day26, comment);
                        break;

                    case 27:
                        CommentChanged(selCollection.Day27, comment);
                        break;

                    case 28:
                        CommentChanged(selCollection.Day28, comment);
                        break;

                    case 29:
                        CommentChanged(selCollection.Day29, comment);
                        break;

                    case 30:
                        CommentChanged(selCollection.Day30, comment);
                        break;

                    case 31:
                        CommentChanged(selCollection.Day31, comment);
                        break;
                }
            }
            // Runs even when the guard fails, so the Save button's enabled state is refreshed
            // after every message.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handler for SelectedItemChangedCommand and for the first-day selection in Refresh. It
        /// marks one slot on SelectedCell, starts the error lookup, sets up the comment history
        /// view model and broadcasts the selection.
        /// </summary>
        private void SelectItemsChanged(CrewMonthHistoryResponseViewModel selectedDay)
        {
            // A null day or a missing grid makes the call do nothing, including no broadcast.
            if (selectedDay != null && this.SelectedCell != null)
            {
                // Date drives the dialog's header for the chosen day, and _selectedDay keeps the
                // instance for Cleanup.
                this.Date = selectedDay.TransactionDate;
                _selectedDay = selectedDay;

                // All 31 flags are cleared before one is set, so at most one day shows as
                // selected.
                this.SelectedCell.Day1.IsSelected = false;
                this.SelectedCell.Day2.IsSelected = false;
                this.SelectedCell.Day3.IsSelected = false;
                this.SelectedCell.Day4.IsSelected = false;
                this.SelectedCell.Day5.IsSelected = false;
                this.SelectedCell.Day6.IsSelected = false;
                this.SelectedCell.Day7.IsSelected = false;
                this.SelectedCell.Day8.IsSelected = false;
                this.SelectedCell.Day9.IsSelected = false;
                this.SelectedCell.Day10.IsSelected = false;
                this.SelectedCell.Day11.IsSelected = false;
                this.SelectedCell.Day12.IsSelected = false;
                this.SelectedCell.Day13.IsSelected = false;
                this.SelectedCell.Day14.IsSelected = false;
                this.SelectedCell.Day15.IsSelected = false;
                this.SelectedCell.Day16.IsSelected = false;
                this.SelectedCell.Day17.IsSelected = false;
                this.SelectedCell.Day18.IsSelected = false;
                this.SelectedCell.Day19.IsSelected = false;
                this.SelectedCell.Day20.IsSelected = false;
                this.SelectedCell.Day21.IsSelected = false;
                this.SelectedCell.Day22.IsSelected = false;
                this.SelectedCell.Day23.IsSelected = false;
                this.SelectedCell.Day24.IsSelected = false;
                this.SelectedCell.Day25.IsSelected = false;
                this.SelectedCell.Day26.IsSelected = false;
                this.SelectedCell.Day27.IsSelected = false;
                this.SelectedCell.Day28.IsSelected = false;
                this.SelectedCell.Day29.IsSelected = false;
                this.SelectedCell.Day30.IsSelected = false;
                this.SelectedCell.Day31.IsSelected = false;

                // The slot comes from the day of the month, as in Refresh. For example, a day
                // dated the 31st selects Day31 on SelectedCell.
                switch (selectedDay.TransactionDate.Day)
                {
                    case 1:
                        this.SelectedCell.Day1.IsSelected = true;
                        break;

                    case 2:
                        this.SelectedCell.Day2.IsSelected = true;
                        break;

                    case 3:
                        this.SelectedCell.Day3.IsSelected = true;
                        break;

                    case 4:
                        this.SelectedCell.Day4.IsSelected = true;
                        break;

                    case 5:
                        this.SelectedCell.Day5.IsSelected = true;
                        break;

                    case 6:
                        this.SelectedCell.Day6.IsSelected = true;
                        break;

                    case 7:
                        this.SelectedCell.Day7.IsSelected = true;
                        break;

                    case 8:
                        this.SelectedCell.Day8.IsSelected = true;
                        break;

                    case 9:
                        this.SelectedCell.Day9.IsSelected = true;
                        break;

                    case 10:
                        this.SelectedCell.Day10.IsSelected = true;
                        break;

                    case 11:
                        this.SelectedCell.Day11.IsSelected = true;
                        break;

                    case 12:
                        this.SelectedCell.Day12.IsSelected = true;
                        break;

                    case 13:
                        this.SelectedCell.Day13.IsSelected = true;
                        break;

                    case 14:
                        this.SelectedCell.Day14.IsSelected = true;
                        break;

                    case 15:
                        this.SelectedCell.Day15.IsSelected = true;
                        break;

                    case 16:
                        this.SelectedCell.Day16.IsSelected = true;
                        break;

                    case 17:
                        this.SelectedCell.Day17.IsSelected = true;
                        break;

                    case 18:
                        this.SelectedCell.Day18.IsSelected = true;
                        break;

                    case 19:
                        this.SelectedCell.Day19.IsSelected = true;
                        break;

                    case 20:
                        this.SelectedCell.Day20.IsSelected = true;
                        break;

                    case 21:
                        this.SelectedCell.Day21.IsSelected = true;
                        break;

                    case 22:
                        this.SelectedCell.Day22.IsSelected = true;
                        break;

                    case 23:
                        this.SelectedCell.Day23.IsSelected = true;
                        break;

                    case 24:
                        this.SelectedCell.Day24.IsSelected = true;
                        break;

                    case 25:
                        this.SelectedCell.Day25.IsSelected = true;
                        break;

                    case 26:
                        this.SelectedCell.Day26.IsSelected = true;
                        break;

                    case 27:
                        this.SelectedCell.Day27.IsSelected = true;
                        break;

                    case 28:
                        this.SelectedCell.Day28.IsSelected = true;
                        break;

                    case 29:
                        this.SelectedCell.Day29.IsSelected = true;
                        break;

                    case 30:
                        this.SelectedCell.Day30.IsSelected = true;
                        break;

                    case 31:
                        this.SelectedCell.Day31.IsSelected = true;
                        break;
                }

                // The returned task is not awaited. The rest of this method runs while the errors
                // load, and VarianceReportList updates when the call completes.
                if (selectedDay.Entity != null)
                {
                    var saveResponse = this.GetCrewHoursErrors(selectedDay.Entity);
                }

                // A flagged day ensures a history view model exists. Otherwise an existing one is
                // switched to its default message instead of the error description.
                if (selectedDay.IsCommentRequired)
                {
                    if (this.CommentHistoryDescriptions == null)
                    {
                        CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(this.NavigationContext, true, this._canDeleteComment, false);
                    }
                }
                else
                {
                    if (this.CommentHistoryDescriptions != null)
                    {
                        this.CommentHistoryDescriptions.IsDefaultMessage = true;
                        this.CommentHistoryDescriptions.IsErrorDescription = false;
                    }
                }

                // Relies on one of the branches above, or Refresh, having created the history view
                // model.
                this.CommentHistoryDescriptions.IsVisible = true;

                //send the selected day when the seafarer selection changed.
                Messenger.Default.Send(new SelectionMessage<CrewMonthHistoryResponseViewModel>(selectedDay, this.NavigationContext?.ID, null));
            }
        }

        /// <summary>
        /// Fetches the errors recorded for one entry by its WktId and turns them into
        /// VarianceReportList rows grouped by error short code.
        /// </summary>
        private async Task GetCrewHoursErrors(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            // Starts empty so a cancelled call leaves nothing to show and the list below is not
            // replaced.
            List<CrewErrors> data = new List<CrewErrors>();

            // The previous token is released before a new one is created for this lookup.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
            // restored after success, cancellation or an exception.
            this.AddIsBusy();
            try
            {
                // Cancellation is swallowed by the catch below. Other exceptions still leave
                // through the finally and reach whoever observes this task.
                data = await this.VMService.DataService.VesselServiceCoreAPI.GetTransactionErrors(selectedCrewMonthHistory.WktId, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
            // Empty or missing results keep the previous variance list, so a day without errors
            // can still show the last day's rows.
            if (selectedCrewMonthHistory != null && data != null && data.Any())
            {
                VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>();
                // Each service error is copied field by field into a CrewErrorsViewModel bound to
                // the navigation context.
                var errList = data.Select(x => new CrewErrorsViewModel(this.NavigationContext, false)
                {
                    ErrorDescription = x.ErrorDescription,
                    ErrorShortCode = x.ErrorShortCode,
                    HalfHour = x.HalfHour,
                    TimeSpan = x.TimeSpan,
                    WetId = x.WetId,
                    WktId = x.WktId,
                    IsWeekError = x.IsWeekError
                }).ToList();

                //To group the error working times based on the ErrorShortCode
                var groupedErrorData = errList.GroupBy(x => x.ErrorShortCode).ToList();
                // Grouping by short code gives one row per code. For example, three errors coded
                // A, A and B become two CrewErrorParameters, the first holding two errors.
                foreach (var record in groupedErrorData)
                {
                    VarianceReportList.Add(new CrewErrorParameters(this.NavigationContext, record));
                }
            }
        }

        /// <summary>
        /// Decides whether SaveCommand is enabled. It is true only when the first row exists and at
        /// least one of its 31 slots has a NewComment with visible text.
        /// </summary>
        private bool CanSaveComments()
        {
            // For example, if only Day12 has NewComment "late watch", the check is true. If every
            // slot has a null or whitespace NewComment, it is false, even when days already have
            // stored comments.
            return this.MonthlyComments != null && this.MonthlyComments?.FirstOrDefault() != null &&
                ((MonthlyComments?.FirstOrDefault()?.Day1 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day1?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day2 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day2?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day3 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day3?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day4 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day4?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day5 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day5?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day6 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day6?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day7 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day7?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day8 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day8?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day9 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day9?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day10 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day10?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day11 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day11?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day12 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day12?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day13 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day13?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day14 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day14?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day15 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day15?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day16 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day16?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day17 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day17?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day18 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day18?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day19 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day19?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day20 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day20?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day21 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day21?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day22 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day22?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day23 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day23?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day24 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day24?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day25 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day25?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day26 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day26?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day27 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day27?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day28 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day28?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day29 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day29?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day30 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day30?.NewComment))
                || (MonthlyComments?.FirstOrDefault()?.Day31 != null && !string.IsNullOrWhiteSpace(MonthlyComments?.FirstOrDefault()?.Day31?.NewComment)));
        }

        //Save day comments in a list
        private void SaveDayComments(CrewMonthHistoryResponseViewModel day)
        {
            // Turns one slot into a committed CrewMonthHistoryResponse appended to _dayComments,
            // and rewrites the slot's Comments list to the single new comment.
            if (day != null)
            {
                // The slot's visible comment is overwritten with the new text, which is null for
                // days left without a new comment.
                day.Comment = day.NewComment;
                var newCommentInfo = new List<TransactionComments>()
                {
                    new TransactionComments
                    {
                        // The new comment entry records the day's rank code, today's date without
                        // the time, the dialog's seafarer name and the WrcId of the first stored
                        // comment, or null when there is none.
                        RankShortCode = day.RankShortCode,
                        TransactionComment = day.NewComment,
                        UpdatedOn = DateTime.Now.Date,
                        UserName = SeafarerName,
                        WktId = day.WktId,
                        WrcId = day.Comments != null && day.Comments.FirstOrDefault() != null ? day.Comments.FirstOrDefault().WrcId : null
                    }
                };
                // Any earlier stored comments are dropped from the slot, leaving only the entry
                // built above.
                day.Comments = new List<TransactionComments>();
                day.Comments.AddRange(newCommentInfo);
                // _dayComments must be non-null, which SaveComments ensures. A null NewComment
                // sends null Comments and CommentCount 0, otherwise the one-entry list and a count
                // of 1. Convert.ToByte throws OverflowException for a numeric total outside 0 to
                // 255. Entity must be non-null for CrewErrors.
                _dayComments.Add(new CrewMonthHistoryResponse
                {
                    ApprovedDate = day.ApprovedDate,
                    Comment = null,
                    Comments = day.NewComment == null ? null : day.Comments,
                    CommentCount = day.NewComment == null ? 0 : day.Comments.Count,
                    CrewErrors = day.Entity.CrewErrors,
                    HourCount1 = day.HourCount1,
                    HourCount2 = day.HourCount2,
                    HourCount3 = day.HourCount3,
                    HourCount4 = day.HourCount4,
                    HourCount5 = day.HourCount5,
                    HourCount6 = day.HourCount6,
                    HourCount7 = day.HourCount7,
                    HourCount8 = day.HourCount8,
                    HourCount9 = day.HourCount9,
                    HourCount10 = day.HourCount10,
                    HourCount11 = day.HourCount11,
                    HourCount12 = day.HourCount12,
                    HourCount13 = day.HourCount13,
                    HourCount14 = day.HourCount14,
                    HourCount15 = day.HourCount15,
                    HourCount16 = day.HourCount16,
                    HourCount17 = day.HourCount17,
                    HourCount18 = day.HourCount18,
                    HourCount19 = day.HourCount19,
                    HourCount20 = day.HourCount20,
                    HourCount21 = day.HourCount21,
                    HourCount22 = day.HourCount22,
                    HourCount23 = day.HourCount23,
                    HourCount24 = day.HourCount24,
                    HourCount25 = day.HourCount25,
                    HourCount26 = day.HourCount26,
                    HourCount27 = day.HourCount27,
                    HourCount28 = day.HourCount28,
                    HourCount29 = day.HourCount29,
                    HourCount30 = day.HourCount30,
                    HourCount31 = day.HourCount31,
                    HourCount32 = day.HourCount32,
                    HourCount33 = day.HourCount33,
                    HourCount34 = day.HourCount34,
                    HourCount35 = day.HourCount35,
                    HourCount36 = day.HourCount36,
                    HourCount37 = day.HourCount37,
                    HourCount38 = day.HourCount38,
                    HourCount39 = day.HourCount39,
                    HourCount40 = day.HourCount40,
                    HourCount41 = day.HourCount41,
                    HourCount42 = day.HourCount42,
                    HourCount43 = day.HourCount43,
                    HourCount44 = day.HourCount44,
                    HourCount45 = day.HourCount45,
                    HourCount46 = day.HourCount46,
                    HourCount47 = day.HourCount47,
                    HourCount48 = day.HourCount48,
                    IsWatch = day.IsWatch,
                    RestCount = Convert.ToByte(day.TotalRestHours),
                    Status = DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Committed,
                    TransactionDate = day.TransactionDate,
                    RgmId = day.RgmId,
                    VesId = day.VesId,
                    WktId = day.WktId,
                    WrkId = day.WrkId,
                });
            }
        }

        /// <summary>
        /// Execute handler of SaveCommand. It resets the batch of responses and starts the commit
        /// for the first row.
        /// </summary>
        private void SaveComments()
        {
            // Without a row nothing is reset or sent, and the dialog stays open.
            if (this.MonthlyComments != null && this.MonthlyComments.Any())
            {
                var selectedDays = this.MonthlyComments.FirstOrDefault();
                // A fresh list per save, so responses from an earlier attempt are not sent again.
                _dayComments = new List<CrewMonthHistoryResponse>();
                if (selectedDays != null)
                {
                    // The task is not awaited, so this method returns before the commit finishes,
                    // and exceptions from the task are not seen here.
                    var saveResponse = this.SaveService(selectedDays);
                }
            }
        }

        /// <summary>
        /// Collects every eligible slot of the row through SaveDayComments and, if any were
        /// collected, commits them in one service call, then reports the result and closes the
        /// dialog.
        /// </summary>
        private async Task SaveService(MonthCrewErrorsCollectionViewModel selectedDays)
        {
            if (selectedDays != null)
            {
                // A slot is included when it exists, has a non-blank WktId and is not flagged. For
                // example, a day with errors and no comment stays flagged and is skipped, while a
                // day with no errors is included with a null NewComment.
                if (selectedDays.Day1 != null && !string.IsNullOrWhiteSpace(selectedDays.Day1.WktId) && !selectedDays.Day1.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day1);
                }
                if (selectedDays.Day2 != null && !string.IsNullOrWhiteSpace(selectedDays.Day2.WktId) && !selectedDays.Day2.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day2);
                }
                if (selectedDays.Day3 != null && !string.IsNullOrWhiteSpace(selectedDays.Day3.WktId) && !selectedDays.Day3.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day3);
                }
                if (selectedDays.Day4 != null && !string.IsNullOrWhiteSpace(selectedDays.Day4.WktId) && !selectedDays.Day4.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day4);
                }
                if (selectedDays.Day5 != null && !string.IsNullOrWhiteSpace(selectedDays.Day5.WktId) && !selectedDays.Day5.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day5);
                }
                if (selectedDays.Day6 != null && !string.IsNullOrWhiteSpace(selectedDays.Day6.WktId) && !selectedDays.Day6.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day6);
                }
                if (selectedDays.Day7 != null && !string.IsNullOrWhiteSpace(selectedDays.Day7.WktId) && !selectedDays.Day7.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day7);
                }
                if (selectedDays.Day8 != null && !string.IsNullOrWhiteSpace(selectedDays.Day8.WktId) && !selectedDays.Day8.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day8);
                }
                if (selectedDays.Day9 != null && !string.IsNullOrWhiteSpace(selectedDays.Day9.WktId) && !selectedDays.Day9.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day9);
                }
                if (selectedDays.Day10 != null && !string.IsNullOrWhiteSpace(selectedDays.Day10.WktId) && !selectedDays.Day10.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day10);
                }
                if (selectedDays.Day11 != null && !string.IsNullOrWhiteSpace(selectedDays.Day11.WktId) && !selectedDays.Day11.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day11);
                }
                if (selectedDays.Day12 != null && !string.IsNullOrWhiteSpace(selectedDays.Day12.WktId) && !selectedDays.Day12.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day12);
                }
                if (selectedDays.Day13 != null && !string.IsNullOrWhiteSpace(selectedDays.Day13.WktId) && !selectedDays.Day13.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day13);
                }
                if (selectedDays.Day14 != null && !string.IsNullOrWhiteSpace(selectedDays.Day14.WktId) && !selectedDays.Day14.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day14);
                }
                if (selectedDays.Day15 != null && !string.IsNullOrWhiteSpace(selectedDays.Day15.WktId) && !selectedDays.Day15.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day15);
                }
                if (selectedDays.Day16 != null && !string.IsNullOrWhiteSpace(selectedDays.Day16.WktId) && !selectedDays.Day16.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day16);
                }
                if (selectedDays.Day17 != null && !string.IsNullOrWhiteSpace(selectedDays.Day17.WktId) && !selectedDays.Day17.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day17);
                }
                if (selectedDays.Day18 != null && !string.IsNullOrWhiteSpace(selectedDays.Day18.WktId) && !selectedDays.Day18.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day18);
                }
                if (selectedDays.Day19 != null && !string.IsNullOrWhiteSpace(selectedDays.Day19.WktId) && !selectedDays.Day19.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day19);
                }
                if (selectedDays.Day20 != null && !string.IsNullOrWhiteSpace(selectedDays.Day20.WktId) && !selectedDays.Day20.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day20);
                }
                if (selectedDays.Day21 != null && !string.IsNullOrWhiteSpace(selectedDays.Day21.WktId) && !selectedDays.Day21.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day21);
                }
                if (selectedDays.Day22 != null && !string.IsNullOrWhiteSpace(selectedDays.Day22.WktId) && !selectedDays.Day22.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day22);
                }
                if (selectedDays.Day23 != null && !string.IsNullOrWhiteSpace(selectedDays.Day23.WktId) && !selectedDays.Day23.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day23);
                }
                if (selectedDays.Day24 != null && !string.IsNullOrWhiteSpace(selectedDays.Day24.WktId) && !selectedDays.Day24.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day24);
                }
                if (selectedDays.Day25 != null && !string.IsNullOrWhiteSpace(selectedDays.Day25.WktId) && !selectedDays.Day25.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day25);
                }
                if (selectedDays.Day26 != null && !string.IsNullOrWhiteSpace(selectedDays.Day26.WktId) && !selectedDays.Day26.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day26);
                }
                if (selectedDays.Day27 != null && !string.IsNullOrWhiteSpace(selectedDays.Day27.WktId) && !selectedDays.Day27.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day27);
                }
                if (selectedDays.Day28 != null && !string.IsNullOrWhiteSpace(selectedDays.Day28.WktId) && !selectedDays.Day28.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day28);
                }
                if (selectedDays.Day29 != null && !string.IsNullOrWhiteSpace(selectedDays.Day29.WktId) && !selectedDays.Day29.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day29);
                }
                if (selectedDays.Day30 != null && !string.IsNullOrWhiteSpace(selectedDays.Day30.WktId) && !selectedDays.Day30.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day30);
                }
                if (selectedDays.Day31 != null && !string.IsNullOrWhiteSpace(selectedDays.Day31.WktId) && !selectedDays.Day31.IsCommentRequired)
                {
                    SaveDayComments(selectedDays.Day31);
                }
            }

            // When every slot was skipped nothing is sent, no message is shown and the dialog
            // stays open.
            if (_dayComments != null && _dayComments.Any())
            {
                // The lookup's token is released and the current one is read for the commit call.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.GetCurrentCancellationToken();
                // Starts as a non-null empty response. Only a null result from
                // CommitCrewMonthHistory selects the error branch below.
                UpdateResponse<SaveHoursDetail> saveCrewHoursStatus = new UpdateResponse<SaveHoursDetail>();
                // AddIsBusy and RemoveIsBusy bracket the call, so CanClose refuses to close the
                // dialog while the commit runs.
                this.AddIsBusy();
                try
                {
                    saveCrewHoursStatus = await this.VMService.DataService.VesselServiceCoreAPI.CommitCrewMonthHistory(new SaveHoursDetail { CrewMonthHistory = _dayComments }, false, token);
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
                // The success branch shows the information alert, closes the dialog, cleans up
                // this instance and then broadcasts.
                if (saveCrewHoursStatus != null)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Crew hours committed successfully.");

                    // Cleanup runs before the broadcast, so this instance has already
                    // unregistered. The broadcast sends a bool under the "CommentAdded" token,
                    // which MvvmLight delivers only to recipients registered for bool, not to this
                    // class's Dictionary handler.
                    this.CloseAfterSave();
                    this.Cleanup();
                    Messenger.Default.Send(true, "CommentAdded");
                }
                else
                {
                    // The error path closes the dialog without calling Cleanup, so the messenger
                    // registration and collections stay in place.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Crew hours committe failed!.");
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Releases all currently held resources.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering first stops further comment messages from reaching UpdateComment while
            // the collections below are being set to null.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "CommentAdded", UpdateComment);

            // An empty MonthlyComments is neither cleaned up nor set to null.
            if (this.MonthlyComments != null && this.MonthlyComments.Any())
            {
                this.MonthlyComments.Cleanup();
                this.MonthlyComments = null;
            }

            if (_dayComments != null)
            {
                _dayComments.Clear();
                _dayComments = null;
            }

            // From here on the fields are cleared directly, bypassing Set, so no PropertyChanged
            // is raised for these values.
            if (this._varianceReportList != null)
            {
                this._varianceReportList.Cleanup();
                this._varianceReportList = null;
            }

            if (this._commentHistoryDescriptions != null)
            {
                this._commentHistoryDescriptions.Cleanup();
                this._commentHistoryDescriptions = null;
            }

            if (this._selectedDay != null)
            {
                this._selectedDay.Cleanup();
                this._selectedDay = null;
            }

            if (this._selectedCell != null)
            {
                this._selectedCell.Cleanup();
                this._selectedCell = null;
            }

            // Nulling the command fields means any later read of SaveCommand or
            // SelectedItemChangedCommand builds a new command.
            this._saveCommand = null;
            this._selectedItemChangedCommand = null;
            // The base class is cleaned up last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion Methods
    }
}
