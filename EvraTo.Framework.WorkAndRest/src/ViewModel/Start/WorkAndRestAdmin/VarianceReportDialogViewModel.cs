using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// View model for the variance report dialog. It holds one seafarer's month as a single row of
    /// 31 day cells, lists the rule breaches of the selected day grouped by short code, and
    /// collects day comments for saving.
    /// </summary>
    public class VarianceReportDialogViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Filled only by GetConfigurationDetails from the ManageCrewDetailsForHOD vessel
        /// attribute, and read once, at the end of RefreshAsync, to compute CanAddComment. Changing
        /// it at any other time has no visible effect, because nothing else in this class
        /// recomputes CanAddComment from it.
        /// </summary>
        private bool _workAndRestCommentApplicable = false;
        /// <summary>
        /// Set from the VesselId entry of the RefreshAsync parameter, before the crew entry is
        /// checked. A value that is not a string becomes null through the as cast.
        /// GetConfigurationDetails reads it and skips its request entirely when it is null, empty
        /// or whitespace, which leaves comment rights to the security key alone.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the day cell last passed to SelectItemsChanged, or the placeholder that Initialise
        /// creates. SaveComments and GetCommentForDay only test it for null; none of its fields are
        /// read when comment records are built, so in saving it only decides whether anything is
        /// sent and filled.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _selectedDay;

        #region Properties

        /// <summary>
        /// Built in RefreshAsync from the crew entry's first name and surname. Besides the header,
        /// GetCommentForDay copies it into the UserName of every comment record, so it has to be
        /// set before saving, or the records carry its initial null.
        /// </summary>
        private string _seafarerName;
        public string SeafarerName
        {
            get { return _seafarerName; }
            set { Set(() => SeafarerName, ref _seafarerName, value); }
        }
        /// <summary>
        /// Copied from the crew entry's RankDescription in RefreshAsync for the header;
        /// GetCommentForDay does not put it into the comment record.
        /// </summary>
        private string _seafarerRank;
        public string SeafarerRank
        {
            get { return _seafarerRank; }
            set { Set(() => SeafarerRank, ref _seafarerRank, value); }
        }
        /// <summary>
        /// Header text copied from the crew entry's RegimeName in RefreshAsync. It plays no part in
        /// the report request, the breach list or the saved comments.
        /// </summary>
        private string _regimeName;
        public string RegimeName
        {
            get { return _regimeName; }
            set { Set(() => RegimeName, ref _regimeName, value); }
        }
        /// <summary>
        /// Written only by SelectItemsChanged, from the clicked or automatically selected cell's
        /// TransactionDate. UpdateComment takes its Day, a number from 1 to 31, to decide which
        /// cell of each row to mark dirty. While it is null, incoming comments still change cell
        /// text but mark no day, so on their own they cannot enable Save.
        /// </summary>
        private DateTime? _selectedDate;
        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set { Set(() => SelectedDate, ref _selectedDate, value); }
        }
        /// <summary>
        /// Heading text for the month. RefreshAsync formats the first monthly detail's date with
        /// the application month-year format and upper-cases the result; the design-mode branch
        /// does the same with the current date.
        /// </summary>
        private string _workAndRestMonth;
        public string WorkAndRestMonth
        {
            get { return _workAndRestMonth; }
            set { Set(() => WorkAndRestMonth, ref _workAndRestMonth, value); }
        }
        /// <summary>
        /// Holds the day-cell row. After a report load it contains exactly one
        /// MonthCrewErrorsCollectionViewModel, whose Day1 to Day31 properties are the cells.
        /// UpdateComment writes text into the first row, and CanSaveComments and SaveComments read
        /// only the first row. Each load assigns a new collection instead of clearing the old one,
        /// so bindings receive a property change rather than collection events.
        /// </summary>
        private SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> _monthlyComments;
        public SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> MonthlyComments
        {
            get { return _monthlyComments; }
            set { Set(() => MonthlyComments, ref _monthlyComments, value); }
        }
        /// <summary>
        /// These flags affect only which day columns are shown. GetCrewVarianceReport,
        /// CanSaveComments and SaveComments treat days 29 to 31 the same way whatever the flags
        /// say.
        /// </summary>
        private bool _isDay29Visible;
        public bool IsDay29Visible
        {
            get { return _isDay29Visible; }
            set { Set(() => IsDay29Visible, ref _isDay29Visible, value); }
        }
        private bool _isDay30Visible;
        public bool IsDay30Visible
        {
            get { return _isDay30Visible; }
            set { Set(() => IsDay30Visible, ref _isDay30Visible, value); }
        }
        private bool _isDay31Visible;
        public bool IsDay31Visible
        {
            get { return _isDay31Visible; }
            set { Set(() => IsDay31Visible, ref _isDay31Visible, value); }
        }
        private List<CrewMonthHistoryResponse> _dayComments = null;
        /// <summary>
        /// State of the comment panel. Initialise creates it once with the navigation context,
        /// SelectItemsChanged returns it to its default message and makes it visible on every day
        /// click, and Cleanup releases it.
        /// </summary>
        private CommitErrorsCommentHistoryViewModel _commentHistoryDescriptions = null;
        public CommitErrorsCommentHistoryViewModel CommentHistoryDescriptions
        {
            get { return _commentHistoryDescriptions; }
            set { Set(() => CommentHistoryDescriptions, ref _commentHistoryDescriptions, value); }
        }
        /// <summary>
        /// Holds one CrewErrorParameters per error short code for the selected day, built by
        /// GetCrewHoursErrors from that day's WktId. It stays null until the first breach load that
        /// returns errors, and Cleanup releases it.
        /// </summary>
        private SpecialisedObservableCollection<CrewErrorParameters> _varianceReportList;
        public SpecialisedObservableCollection<CrewErrorParameters> VarianceReportList
        {
            get { return _varianceReportList; }
            set { Set(() => VarianceReportList, ref _varianceReportList, value); }
        }
        /// <summary>
        /// The row whose DayN.IsSelected flags carry the highlight. In this class it is assigned
        /// only by Initialise and Cleanup, and SelectItemsChanged does nothing while it is null, so
        /// Initialise must run before the first selection can take effect.
        /// </summary>
        private MonthCrewErrorsCollectionViewModel _selectedCell;
        public MonthCrewErrorsCollectionViewModel SelectedCell
        {
            get { return _selectedCell; }
            set { Set(() => SelectedCell, ref _selectedCell, value); }
        }
        /// <summary>
        /// Decides whether comments may be added. It is false until RefreshAsync finishes both
        /// loads, and is then set once from the security key or the vessel attribute. A refresh
        /// that stops early because the crew entry has no monthly details leaves the earlier value
        /// in place.
        /// </summary>
        private bool _canAddComment;
        public bool CanAddComment
        {
            get { return _canAddComment; }
            set { Set(() => CanAddComment, ref _canAddComment, value); }
        }

        #endregion
        private RelayCommand _saveCommand;
        /// <summary>
        /// Built on first access and then cached. Its action is SaveComments and its CanExecute is
        /// CanSaveComments. The enabled state is re-read when RaiseCommandChanges raises
        /// CanExecuteChanged, which UpdateComment does after each comment.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(
                                                    () => SaveComments(),
                                                    () => CanSaveComments()));
            }
        }
        private RelayCommand<CrewMonthHistoryResponseViewModel> _selectedItemChangedCommand;
        /// <summary>
        /// Bound to a day-cell click, with the clicked CrewMonthHistoryResponseViewModel as its
        /// parameter. It has no CanExecute, so it always runs and relies on the null checks in
        /// SelectItemsChanged; GetCrewVarianceReport calls the same handler directly for the
        /// automatic first selection.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> SelectedItemChangedCommand
        {
            get
            {
                return _selectedItemChangedCommand
                       ?? (_selectedItemChangedCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(
                                                    SelectItemsChanged));
            }
        }

        /// <summary>
        /// Passes the same text as both titles and the WorkAndRestCrew icon to the base class. The
        /// messenger registration happens here, before Initialise or RefreshAsync, so a
        /// CommentAdded message can arrive before any data is loaded; the null checks in
        /// UpdateComment cover that case, and the method then only refreshes the command.
        /// </summary>
        public VarianceReportDialogViewModel()
            : base("Variance Report", "Variance Report", new ResourceIcon("WorkAndRestCrew"))
        {
            // The handler is registered under the "CommentAdded" token and must be unregistered in
            // Cleanup. Otherwise the messenger keeps delivering to a closed dialog.
            Messenger.Default.Register<Dictionary<string, Object>>(this, "CommentAdded", UpdateComment);

            // Design-time sample values so the designer has one row, one breach entry and a
            // comment panel to render.
            if (IsInDesignMode)
            {
                SeafarerRank = "Master"; RegimeName = "ILO Rest"; SeafarerName = "Mark";
                // The heading in design mode uses the current date with the same format and
                // upper-casing that RefreshAsync applies to real data.
                WorkAndRestMonth = DateTime.Now.ToString(Constants.ApplicationMonthYearDateFormat).ToUpper();
                MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>() { new MonthCrewErrorsCollectionViewModel() };
                VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>() { new CrewErrorParameters() };
                CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel();
            }
        }

        /// <summary>
        /// Receives a comment typed for a day. The message must contain the keys
        /// "CrewMonthHistoryParameter" and "Comment"; a missing key or a wrong type throws. The
        /// text is written into the cell of the first row that matches the day of the message's
        /// TransactionDate.
        /// </summary>
        private void UpdateComment(Dictionary<string, object> commentAdded)
        {
            // A null value under CrewMonthHistoryParameter is accepted here. It skips the text
            // write below, but the dirty marking for SelectedDate and the command refresh after it
            // still run.
            CrewMonthHistoryResponseViewModel _crewMonthHistory = (CrewMonthHistoryResponseViewModel)commentAdded["CrewMonthHistoryParameter"];
            string _comment = (string)commentAdded["Comment"];
            // Only the first row receives the text. When there is no row, or the message carries
            // no usable day, no cell text changes, but the marking below can still make the
            // selected day dirty and so enable Save.
            if (MonthlyComments != null && MonthlyComments.Any() && _crewMonthHistory != null && _crewMonthHistory.TransactionDate != null && MonthlyComments.FirstOrDefault() != null)
            {
                int day = _crewMonthHistory.TransactionDate.Day;
                var monthlyComment = MonthlyComments.FirstOrDefault();
                if (monthlyComment != null)
                {
                    // The day number of the message date picks the cell, so a message dated the
                    // 7th sets Day7.Comment and leaves the other 30 cells alone.
                    switch (day)
                    {
                            case 1: monthlyComment.Day1.Comment = _comment; break;
                            case 2: monthlyComment.Day2.Comment = _comment; break;
                            case 3: monthlyComment.Day3.Comment = _comment; break;
                            case 4: monthlyComment.Day4.Comment = _comment; break;
                            case 5: monthlyComment.Day5.Comment = _comment; break;
                            case 6: monthlyComment.Day6.Comment = _comment; break;
                            case 7: monthlyComment.Day7.Comment = _comment; break;
                            case 8: monthlyComment.Day8.Comment = _comment; break;
                            case 9: monthlyComment.Day9.Comment = _comment; break;
                            case 10: monthlyComment.Day10.Comment = _comment; break;
                            case 11: monthlyComment.Day11.Comment = _comment; break;
                            case 12: monthlyComment.Day12.Comment = _comment; break;
                            case 13: monthlyComment.Day13.Comment = _comment; break;
                            case 14: monthlyComment.Day14.Comment = _comment; break;
                            case 15: monthlyComment.Day15.Comment = _comment; break;
                            case 16: monthlyComment.Day16.Comment = _comment; break;
                            case 17: monthlyComment.Day17.Comment = _comment; break;
                            case 18: monthlyComment.Day18.Comment = _comment; break;
                            case 19: monthlyComment.Day19.Comment = _comment; break;
                            case 20: monthlyComment.Day20.Comment = _comment; break;
                            case 21: monthlyComment.Day21.Comment = _comment; break;
                            case 22: monthlyComment.Day22.Comment = _comment; break;
                            case 23: monthlyComment.Day23.Comment = _comment; break;
                            case 24: monthlyComment.Day24.Comment = _comment; break;
                            case 25: monthlyComment.Day25.Comment = _comment; break;
                            case 26: monthlyComment.Day26.Comment = _comment; break;
                            case 27: monthlyComment.Day27.Comment = _comment; break;
                            case 28: monthlyComment.Day28.Comment = _comment; break;
                            case 29: monthlyComment.Day29.Comment = _comment; break;
                            case 30: monthlyComment.Day30.Comment = _comment; break;
                            case 31: monthlyComment.Day31.Comment = _comment; break;
                    }
                }
            }
            // The dirty mark follows SelectedDate, which is the day last chosen in
            // SelectItemsChanged, not the date carried in the message. When SelectedDate is null,
            // no day is marked.
            MonthlyComments?.ToList().ForEach(x =>
            {
                if (SelectedDate != null)
                {
                    // Example: with SelectedDate on the 15th, each row's Day15 goes to
                    // SetDayStartMarkDirty. Unlike the text write above, this loop visits every
                    // row, although after a report load there is only one.
                    switch (SelectedDate.Value.Day)
                    {
                        case 1: SetDayStartMarkDirty(x.Day1); break;
                        case 2: SetDayStartMarkDirty(x.Day2); break;
                        case 3: SetDayStartMarkDirty(x.Day3); break;
                        case 4: SetDayStartMarkDirty(x.Day4); break;
                        case 5: SetDayStartMarkDirty(x.Day5); break;
                        case 6: SetDayStartMarkDirty(x.Day6); break;
                        case 7: SetDayStartMarkDirty(x.Day7); break;
                        case 8: SetDayStartMarkDirty(x.Day8); break;
                        case 9: SetDayStartMarkDirty(x.Day9); break;
                        case 10: SetDayStartMarkDirty(x.Day10); break;
                        case 11: SetDayStartMarkDirty(x.Day11); break;
                        case 12: SetDayStartMarkDirty(x.Day12); break;
                        case 13: SetDayStartMarkDirty(x.Day13); break;
                        case 14: SetDayStartMarkDirty(x.Day14); break;
                        case 15: SetDayStartMarkDirty(x.Day15); break;
                        case 16: SetDayStartMarkDirty(x.Day16); break;
                        case 17: SetDayStartMarkDirty(x.Day17); break;
                        case 18: SetDayStartMarkDirty(x.Day18); break;
                        case 19: SetDayStartMarkDirty(x.Day19); break;
                        case 20: SetDayStartMarkDirty(x.Day20); break;
                        case 21: SetDayStartMarkDirty(x.Day21); break;
                        case 22: SetDayStartMarkDirty(x.Day22); break;
                        case 23: SetDayStartMarkDirty(x.Day23); break;
                        case 24: SetDayStartMarkDirty(x.Day24); break;
                        case 25: SetDayStartMarkDirty(x.Day25); break;
                        case 26: SetDayStartMarkDirty(x.Day26); break;
                        case 27: SetDayStartMarkDirty(x.Day27); break;
                        case 28: SetDayStartMarkDirty(x.Day28); break;
                        case 29: SetDayStartMarkDirty(x.Day29); break;
                        case 30: SetDayStartMarkDirty(x.Day30); break;
                        case 31: SetDayStartMarkDirty(x.Day31); break;
                    }
                }
            });
            // Save is enabled only while some day is dirty, so the command has to re-check after
            // every comment change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Starts dirty tracking for one day cell. A null cell is ignored.
        /// </summary>
        private void SetDayStartMarkDirty(CrewMonthHistoryResponseViewModel selectedDay)
        {
            // A day that is already dirty is not marked again. Repeated edits therefore keep the
            // first mark.
            if (selectedDay != null && !selectedDay.IsDirty)
            {
                // CanSaveComments and SaveComments both read IsDirty on these cells: the first to
                // enable Save, the second to choose which days are sent.
                selectedDay.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Handles a click on a day cell. It records the selected day and date, moves the
        /// highlight, starts loading that day's breaches, and resets the comment panel to its
        /// default message. Nothing happens if either the clicked cell or SelectedCell is null.
        /// </summary>
        private void SelectItemsChanged(CrewMonthHistoryResponseViewModel selectedCell)
        {
            // The highlight is written to the day cells of SelectedCell, picked by the clicked
            // cell's day number, not to the clicked object itself. A null SelectedCell, as before
            // Initialise or after Cleanup, makes the whole click a no-op, including the breach
            // load and the selection message.
            if (selectedCell != null && SelectedCell != null)
            {
                // SelectedDate and _selectedDay are updated first. A comment message that arrives
                // after this click then marks this day dirty, and the save guard sees a selected
                // day.
                SelectedDate = selectedCell.TransactionDate;
                _selectedDay = selectedCell;
                // All 31 flags are cleared first so that exactly one day, the one set in the
                // switch below, ends up highlighted.
                SelectedCell.Day1.IsSelected = false; SelectedCell.Day2.IsSelected = false; SelectedCell.Day3.IsSelected = false;
                SelectedCell.Day4.IsSelected = false; SelectedCell.Day5.IsSelected = false; SelectedCell.Day6.IsSelected = false;
                SelectedCell.Day7.IsSelected = false; SelectedCell.Day8.IsSelected = false; SelectedCell.Day9.IsSelected = false;
                SelectedCell.Day10.IsSelected = false; SelectedCell.Day11.IsSelected = false; SelectedCell.Day12.IsSelected = false;
                SelectedCell.Day13.IsSelected = false; SelectedCell.Day14.IsSelected = false; SelectedCell.Day15.IsSelected = false;
                SelectedCell.Day16.IsSelected = false; SelectedCell.Day17.IsSelected = false; SelectedCell.Day18.IsSelected = false;
                SelectedCell.Day19.IsSelected = false; SelectedCell.Day20.IsSelected = false; SelectedCell.Day21.IsSelected = false;
                SelectedCell.Day22.IsSelected = false; SelectedCell.Day23.IsSelected = false; SelectedCell.Day24.IsSelected = false;
                SelectedCell.Day25.IsSelected = false; SelectedCell.Day26.IsSelected = false; SelectedCell.Day27.IsSelected = false;
                SelectedCell.Day28.IsSelected = false; SelectedCell.Day29.IsSelected = false; SelectedCell.Day30.IsSelected = false;
                SelectedCell.Day31.IsSelected = false;

                // Example: a click on the cell dated the 3rd leaves only
                // SelectedCell.Day3.IsSelected true after the reset above. TransactionDate.Day is
                // always between 1 and 31, so one case always matches.
                switch (selectedCell.TransactionDate.Day)
                {
                    case 1: SelectedCell.Day1.IsSelected = true; break;
                    case 2: SelectedCell.Day2.IsSelected = true; break;
                    case 3: SelectedCell.Day3.IsSelected = true; break;
                    case 4: SelectedCell.Day4.IsSelected = true; break;
                    case 5: SelectedCell.Day5.IsSelected = true; break;
                    case 6: SelectedCell.Day6.IsSelected = true; break;
                    case 7: SelectedCell.Day7.IsSelected = true; break;
                    case 8: SelectedCell.Day8.IsSelected = true; break;
                    case 9: SelectedCell.Day9.IsSelected = true; break;
                    case 10: SelectedCell.Day10.IsSelected = true; break;
                    case 11: SelectedCell.Day11.IsSelected = true; break;
                    case 12: SelectedCell.Day12.IsSelected = true; break;
                    case 13: SelectedCell.Day13.IsSelected = true; break;
                    case 14: SelectedCell.Day14.IsSelected = true; break;
                    case 15: SelectedCell.Day15.IsSelected = true; break;
                    case 16: SelectedCell.Day16.IsSelected = true; break;
                    case 17: SelectedCell.Day17.IsSelected = true; break;
                    case 18: SelectedCell.Day18.IsSelected = true; break;
                    case 19: SelectedCell.Day19.IsSelected = true; break;
                    case 20: SelectedCell.Day20.IsSelected = true; break;
                    case 21: SelectedCell.Day21.IsSelected = true; break;
                    case 22: SelectedCell.Day22.IsSelected = true; break;
                    case 23: SelectedCell.Day23.IsSelected = true; break;
                    case 24: SelectedCell.Day24.IsSelected = true; break;
                    case 25: SelectedCell.Day25.IsSelected = true; break;
                    case 26: SelectedCell.Day26.IsSelected = true; break;
                    case 27: SelectedCell.Day27.IsSelected = true; break;
                    case 28: SelectedCell.Day28.IsSelected = true; break;
                    case 29: SelectedCell.Day29.IsSelected = true; break;
                    case 30: SelectedCell.Day30.IsSelected = true; break;
                    case 31: SelectedCell.Day31.IsSelected = true; break;
                }
                // Entity is handed to GetCrewHoursErrors, which reads its WktId to request the
                // day's errors. Without an Entity, the selection, highlight and message still
                // change, but the breach list keeps its current content.
                if (selectedCell.Entity != null)
                {
                    // The breach load is started and not awaited, so the selection handling below
                    // runs before the errors arrive.
                    Task remarks = GetCrewHoursErrors(selectedCell.Entity);
                }

                if (CommentHistoryDescriptions != null)
                {
                    // The panel goes back to the default message on every day click, so an error
                    // description opened for the previous day does not stay shown against the new
                    // one.
                    CommentHistoryDescriptions.IsDefaultMessage = true;
                    CommentHistoryDescriptions.IsErrorDescription = false;
                }
                CommentHistoryDescriptions.IsVisible = true;
                // The selection is broadcast with the navigation context ID, or with null when
                // there is no context.
                Messenger.Default.Send<SelectionMessage<CrewMonthHistoryResponseViewModel>>(new SelectionMessage<CrewMonthHistoryResponseViewModel>(selectedCell, NavigationContext == null ? null : NavigationContext.ID));
            }
        }

        /// <summary>
        /// Loads the breaches for one day, keyed by its WktId, and regroups them for display. Busy
        /// is counted up before the request and down in finally, so the count stays balanced when
        /// the request is cancelled. Exceptions other than cancellation are not caught here; they
        /// end up in the task that SelectItemsChanged does not await.
        /// </summary>
        private async Task GetCrewHoursErrors(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            // Because data starts as an empty list, a cancelled request reaches the Any test below
            // with no items, and the rebuild is skipped.
            List<CrewErrors> data = new List<CrewErrors>();
            // The previous token is released before a new one is created. Each selection then runs
            // its request with its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetTransactionErrors(selectedCrewMonthHistory.WktId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // VarianceReportList is replaced only when errors come back. An empty or cancelled
            // result leaves the previous day's breaches on screen.
            if (selectedCrewMonthHistory != null && data != null && data.Any())
            {
                // The new collection is assigned before it is filled. Bindings therefore switch to
                // an empty list first and then receive one Add per short-code group.
                VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>();
                // Each CrewErrors item becomes one CrewErrorsViewModel carrying the same seven
                // fields, in the order the service returned them. The grouping below keeps that
                // order inside each group.
                var errList = data.Select(x => new CrewErrorsViewModel(NavigationContext, false)
                {
                    ErrorDescription = x.ErrorDescription,
                    ErrorShortCode = x.ErrorShortCode,
                    HalfHour = x.HalfHour,
                    TimeSpan = x.TimeSpan,
                    WetId = x.WetId,
                    WktId = x.WktId,
                    IsWeekError = x.IsWeekError
                }).ToList();
                // There is one CrewErrorParameters entry per ErrorShortCode. For example, three
                // errors with codes A, A and B produce two groups: A with two items and B with
                // one.
                var groupedErrorData = errList.GroupBy(x => x.ErrorShortCode).ToList();
                // GroupBy keeps groups in the order in which their short code first appears. Codes
                // returned as B, A, B give the B group first, holding two items, then the A group
                // with one.
                foreach (var record in groupedErrorData)
                {
                    // Each group is handed whole to CrewErrorParameters together with the
                    // navigation context; the group's Key is its ErrorShortCode.
                    VarianceReportList.Add(new CrewErrorParameters(NavigationContext, record));
                }
            }
        }

        /// <summary>
        /// Fetches the month's variance rows and turns them into the single row of day cells.
        /// Unlike GetCrewHoursErrors and SaveComment, it neither releases nor creates a token: it
        /// uses the one RefreshAsync created for it, which GetConfigurationDetails shares.
        /// </summary>
        private async Task GetCrewVarianceReport(CrewMonthHistoryRequest selectedCrew, CancellationToken token)
        {
            List<VarianceReportResponse> data = null;
            // Busy is raised here and lowered in finally, so the indicator drops even when the
            // request is cancelled. It is lowered before the row is built, so the rebuild and the
            // automatic selection run after this load has stopped counting.
            AddIsBusy();
            try
            {
                // The request carries the crew WrkId and the first and last day of the month that
                // RefreshAsync computed.
                data = await VMService.DataService.VesselServiceCoreAPI.GetCrewVarianceReport(selectedCrew, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If the call is cancelled or returns no rows, MonthlyComments and the current
            // selection are left as they were.
            if (data != null && data.Any())
            {
                // Only WktId, TransactionDate and Status are copied from each report row into the
                // day view models. IsWeekError is read back from data when each cell is coloured.
                SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> CrewVarianceList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>(data.Select(x => new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse
                {
                    WktId = x.WktId,
                    TransactionDate = x.TransactionDate,
                    Status = x.Status
                }, NavigationContext, false)));

                // MonthlyComments is replaced by a new collection that holds exactly one row. Days
                // without a variance record keep whatever the row's constructor gives them.
                MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>();
                // The row is filled completely before it is added, so bindings see it only once
                // every variance cell is set.
                MonthCrewErrorsCollectionViewModel _dayWarning = new MonthCrewErrorsCollectionViewModel(NavigationContext);
                foreach (var record in CrewVarianceList)
                {
                    // Each variance record fills the cell for its day of the month. If two records
                    // share a day, the later one replaces the earlier in that cell.
                    int _day = record.TransactionDate.Day;
                    // Example: rows dated the 3rd and the 17th fill Day3 and Day17, set IsWarning
                    // on both and colour each from its own report row. The other 29 cells are not
                    // touched by this loop.
                    switch(_day)
                    {
                            case 1: 
                                // The record object itself becomes the cell. IsWarning and the
                                // colour written through _dayWarning.Day1 therefore change the
                                // same instance that CrewVarianceList holds and that
                                // SelectItemsChanged later receives for the first day.
                                _dayWarning.Day1 = record; _dayWarning.Day1.IsWarning = true;
                                VarianceReportResponse day1Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                // A day is Red when its report row has IsWeekError equal to true,
                                // and Amber when it is false or null. The lookup matches on
                                // TransactionDate. Every record was built from data, so a row with
                                // that date exists.
                                _dayWarning.Day1.WorkAndRestStatusColour = day1Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            // Cases 2 to 31 repeat case 1 with their own cell. Each case looks up
                            // its report row again by date, so a month with ten variance days runs
                            // ten separate searches over data.
                            case 2: 
                                _dayWarning.Day2 = record; _dayWarning.Day2.IsWarning = true;
                                VarianceReportResponse day2Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day2.WorkAndRestStatusColour = day2Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 3: 
                                _dayWarning.Day3 = record; _dayWarning.Day3.IsWarning = true;
                                VarianceReportResponse day3Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day3.WorkAndRestStatusColour = day3Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 4: 
                                _dayWarning.Day4 = record; _dayWarning.Day4.IsWarning = true;
                                VarianceReportResponse day4Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day4.WorkAndRestStatusColour = day4Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 5: 
                                _dayWarning.Day5 = record; _dayWarning.Day5.IsWarning = true;
                                VarianceReportResponse day5Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day5.WorkAndRestStatusColour = day5Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 6: 
                                _dayWarning.Day6 = record; _dayWarning.Day6.IsWarning = true;
                                VarianceReportResponse day6Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day6.WorkAndRestStatusColour = day6Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 7: 
                                _dayWarning.Day7 = record; _dayWarning.Day7.IsWarning = true;
                                VarianceReportResponse day7Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day7.WorkAndRestStatusColour = day7Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 8: 
                                _dayWarning.Day8 = record; _dayWarning.Day8.IsWarning = true;
                                VarianceReportResponse day8Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day8.WorkAndRestStatusColour = day8Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 9: 
                                _dayWarning.Day9 = record; _dayWarning.Day9.IsWarning = true;
                                VarianceReportResponse day9Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day9.WorkAndRestStatusColour = day9Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 10: 
                                _dayWarning.Day10 = record; _dayWarning.Day10.IsWarning = true;
                                VarianceReportResponse day10Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day10.WorkAndRestStatusColour = day10Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 11: 
                                _dayWarning.Day11 = record; _dayWarning.Day11.IsWarning = true;
                                VarianceReportResponse day11Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day11.WorkAndRestStatusColour = day11Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 12: 
                                _dayWarning.Day12 = record; _dayWarning.Day12.IsWarning = true;
                                VarianceReportResponse day12Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day12.WorkAndRestStatusColour = day12Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 13: 
                                _dayWarning.Day13 = record; _dayWarning.Day13.IsWarning = true;
                                VarianceReportResponse day13Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day13.WorkAndRestStatusColour = day13Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 14: 
                                _dayWarning.Day14 = record; _dayWarning.Day14.IsWarning = true;
                                VarianceReportResponse day14Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day14.WorkAndRestStatusColour = day14Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 15: 
                                _dayWarning.Day15 = record; _dayWarning.Day15.IsWarning = true;
                                VarianceReportResponse day15Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day15.WorkAndRestStatusColour = day15Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 16: 
                                _dayWarning.Day16 = record;_dayWarning.Day16.IsWarning = true;
                                VarianceReportResponse day16Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day16.WorkAndRestStatusColour = day16Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 17:
                                _dayWarning.Day17 = record; _dayWarning.Day17.IsWarning = true;
                                VarianceReportResponse day17Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day17.WorkAndRestStatusColour = day17Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 18: 
                                _dayWarning.Day18 = record; _dayWarning.Day18.IsWarning = true;
                                VarianceReportResponse day18Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day18.WorkAndRestStatusColour = day18Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 19: 
                                _dayWarning.Day19 = record; _dayWarning.Day19.IsWarning = true;
                                VarianceReportResponse day19Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day19.WorkAndRestStatusColour = day19Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 20: 
                                _dayWarning.Day20 = record; _dayWarning.Day20.IsWarning = true;
                                VarianceReportResponse day20Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day20.WorkAndRestStatusColour = day20Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 21:
                                _dayWarning.Day21 = record; _dayWarning.Day21.IsWarning = true;
                                VarianceReportResponse day21Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day21.WorkAndRestStatusColour = day21Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 22:
                                _dayWarning.Day22 = record; _dayWarning.Day22.IsWarning = true;
                                VarianceReportResponse day22Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day22.WorkAndRestStatusColour = day22Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 23: 
                                _dayWarning.Day23 = record; _dayWarning.Day23.IsWarning = true;
                                VarianceReportResponse day23Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day23.WorkAndRestStatusColour = day23Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 24: 
                                _dayWarning.Day24 = record; _dayWarning.Day24.IsWarning = true;
                                VarianceReportResponse day24Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day24.WorkAndRestStatusColour = day24Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 25: 
                                _dayWarning.Day25 = record; _dayWarning.Day25.IsWarning = true;
                                VarianceReportResponse day25Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day25.WorkAndRestStatusColour = day25Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 26: 
                                _dayWarning.Day26 = record; _dayWarning.Day26.IsWarning = true;
                                VarianceReportResponse day26Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day26.WorkAndRestStatusColour = day26Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 27: 
                                _dayWarning.Day27 = record; _dayWarning.Day27.IsWarning = true;
                                VarianceReportResponse day27Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day27.WorkAndRestStatusColour = day27Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 28: 
                                _dayWarning.Day28 = record; _dayWarning.Day28.IsWarning = true;
                                VarianceReportResponse day28Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day28.WorkAndRestStatusColour = day28Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 29: 
                                _dayWarning.Day29 = record; _dayWarning.Day29.IsWarning = true;
                                VarianceReportResponse day29Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day29.WorkAndRestStatusColour = day29Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 30: 
                                _dayWarning.Day30 = record; _dayWarning.Day30.IsWarning = true;
                                VarianceReportResponse day30Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day30.WorkAndRestStatusColour = day30Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                            case 31:
                                _dayWarning.Day31 = record; _dayWarning.Day31.IsWarning = true;
                                VarianceReportResponse day31Errors = data.Where(x => x.TransactionDate == record.TransactionDate).FirstOrDefault();
                                _dayWarning.Day31.WorkAndRestStatusColour = day31Errors.IsWeekError == true ? KPI.Red : KPI.Amber;
                                break;
                    }
                }
                // The finished row becomes the only element, which is why later code can reach
                // every cell through FirstOrDefault.
                MonthlyComments.Add(_dayWarning);
                // The first variance day, in the order the service returned them, is selected
                // automatically. This fills the breach list without a click. On an empty list
                // FirstOrDefault gives null, and SelectItemsChanged ignores null.
                SelectItemsChanged(CrewVarianceList.FirstOrDefault());
            }
        }

        /// <summary>
        /// Save is enabled when any day cell of the first row is non-null and dirty. Null cells are
        /// skipped, so a month with no variance days can never be saved.
        /// </summary>
        private bool CanSaveComments()
        {
            // Each cell is tested for null before IsDirty, and the || chain stops at the first
            // dirty day. Example: with only Day12 dirty, Day1 to Day11 are tested and found clean,
            // Day12 returns true, and Day13 onward are not evaluated.
            return MonthlyComments != null && MonthlyComments.FirstOrDefault() != null && (MonthlyComments.FirstOrDefault().Day1 != null && MonthlyComments.FirstOrDefault().Day1.IsDirty ||
                                MonthlyComments.FirstOrDefault().Day2 != null && MonthlyComments.FirstOrDefault().Day2.IsDirty ||
                                MonthlyComments.FirstOrDefault().Day3 != null && MonthlyComments.FirstOrDefault().Day3.IsDirty ||
                MonthlyComments.FirstOrDefault().Day4 != null && MonthlyComments.FirstOrDefault().Day4.IsDirty ||
                MonthlyComments.FirstOrDefault().Day5 != null && MonthlyComments.FirstOrDefault().Day5.IsDirty ||
                MonthlyComments.FirstOrDefault().Day6 != null && MonthlyComments.FirstOrDefault().Day6.IsDirty ||
                MonthlyComments.FirstOrDefault().Day7 != null && MonthlyComments.FirstOrDefault().Day7.IsDirty ||
                MonthlyComments.FirstOrDefault().Day8 != null && MonthlyComments.FirstOrDefault().Day8.IsDirty ||
                MonthlyComments.FirstOrDefault().Day9 != null && MonthlyComments.FirstOrDefault().Day9.IsDirty ||
                MonthlyComments.FirstOrDefault().Day10 != null && MonthlyComments.FirstOrDefault().Day10.IsDirty ||
                MonthlyComments.FirstOrDefault().Day11 != null && MonthlyComments.FirstOrDefault().Day11.IsDirty ||
                MonthlyComments.FirstOrDefault().Day12 != null && MonthlyComments.FirstOrDefault().Day12.IsDirty ||
                MonthlyComments.FirstOrDefault().Day13 != null && MonthlyComments.FirstOrDefault().Day13.IsDirty ||
                MonthlyComments.FirstOrDefault().Day14 != null && MonthlyComments.FirstOrDefault().Day14.IsDirty ||
                MonthlyComments.FirstOrDefault().Day15 != null && MonthlyComments.FirstOrDefault().Day15.IsDirty ||
                MonthlyComments.FirstOrDefault().Day16 != null && MonthlyComments.FirstOrDefault().Day16.IsDirty ||
                MonthlyComments.FirstOrDefault().Day17 != null && MonthlyComments.FirstOrDefault().Day17.IsDirty ||
                MonthlyComments.FirstOrDefault().Day18 != null && MonthlyComments.FirstOrDefault().Day18.IsDirty ||
                MonthlyComments.FirstOrDefault().Day19 != null && MonthlyComments.FirstOrDefault().Day19.IsDirty ||
                MonthlyComments.FirstOrDefault().Day20 != null && MonthlyComments.FirstOrDefault().Day20.IsDirty ||
                MonthlyComments.FirstOrDefault().Day21 != null && MonthlyComments.FirstOrDefault().Day21.IsDirty ||
                MonthlyComments.FirstOrDefault().Day22 != null && MonthlyComments.FirstOrDefault().Day22.IsDirty ||
                MonthlyComments.FirstOrDefault().Day23 != null && MonthlyComments.FirstOrDefault().Day23.IsDirty ||
                MonthlyComments.FirstOrDefault().Day24 != null && MonthlyComments.FirstOrDefault().Day24.IsDirty ||
                MonthlyComments.FirstOrDefault().Day25 != null && MonthlyComments.FirstOrDefault().Day25.IsDirty ||
                MonthlyComments.FirstOrDefault().Day26 != null && MonthlyComments.FirstOrDefault().Day26.IsDirty ||
                MonthlyComments.FirstOrDefault().Day27 != null && MonthlyComments.FirstOrDefault().Day27.IsDirty ||
                MonthlyComments.FirstOrDefault().Day28 != null && MonthlyComments.FirstOrDefault().Day28.IsDirty ||
                MonthlyComments.FirstOrDefault().Day29 != null && MonthlyComments.FirstOrDefault().Day29.IsDirty ||
                MonthlyComments.FirstOrDefault().Day30 != null && MonthlyComments.FirstOrDefault().Day30.IsDirty ||
                MonthlyComments.FirstOrDefault().Day31 != null && MonthlyComments.FirstOrDefault().Day31.IsDirty);
        }

        /// <summary>
        /// Runs as the SaveCommand action. It collects one TransactionComments per dirty day, in
        /// day order, and passes the whole list to SaveComment in a single call.
        /// </summary>
        private void SaveComments()
        {
            // Save is enabled only while some non-null cell is dirty, so when the command runs the
            // list built here normally holds at least one record.
            List<TransactionComments> transactionCommentList = new List<TransactionComments>();
            // Nothing is sent unless there is a row and a selected day. After Initialise,
            // _selectedDay is always set.
            if (MonthlyComments != null && MonthlyComments.Any() && _selectedDay != null)
            {
                
                if (MonthlyComments != null)
                {
                    // The lambda runs once per row but always reads the first row. With the single
                    // row built by GetCrewVarianceReport, each dirty day is therefore added
                    // exactly once.
                    MonthlyComments.ToList().ForEach(x =>
                    {
                        if (MonthlyComments.FirstOrDefault().Day1.IsDirty)
                        {
                            // The comment text is trimmed before it is sent. The id passed is the
                            // WrcId of the day's first existing comment, or null when the day has
                            // no comments.
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day1.Comment.Trim(), MonthlyComments.FirstOrDefault().Day1.WktId,
                                MonthlyComments.FirstOrDefault().Day1.Comments == null || MonthlyComments.FirstOrDefault().Day1.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day1.Comments.FirstOrDefault().WrcId));
                        }
                        // Days 2 to 31 repeat the Day1 block. The order of the blocks sets the
                        // order of the records, so a save with days 4 and 20 dirty sends day 4
                        // first.
                        if (MonthlyComments.FirstOrDefault().Day2.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day2.Comment.Trim(), MonthlyComments.FirstOrDefault().Day2.WktId,
                                MonthlyComments.FirstOrDefault().Day2.Comments == null || MonthlyComments.FirstOrDefault().Day2.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day2.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day3.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day3.Comment.Trim(), MonthlyComments.FirstOrDefault().Day3.WktId,
                                MonthlyComments.FirstOrDefault().Day3.Comments == null || MonthlyComments.FirstOrDefault().Day3.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day3.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day4.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day4.Comment.Trim(), MonthlyComments.FirstOrDefault().Day4.WktId,
                                MonthlyComments.FirstOrDefault().Day4.Comments == null || MonthlyComments.FirstOrDefault().Day4.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day4.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day5.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day5.Comment.Trim(), MonthlyComments.FirstOrDefault().Day5.WktId,
                                MonthlyComments.FirstOrDefault().Day5.Comments == null || MonthlyComments.FirstOrDefault().Day5.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day5.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day6.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day6.Comment.Trim(), MonthlyComments.FirstOrDefault().Day6.WktId,
                                MonthlyComments.FirstOrDefault().Day6.Comments == null || MonthlyComments.FirstOrDefault().Day6.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day6.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day7.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day7.Comment.Trim(), MonthlyComments.FirstOrDefault().Day7.WktId,
                                MonthlyComments.FirstOrDefault().Day7.Comments == null || MonthlyComments.FirstOrDefault().Day7.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day7.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day8.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day8.Comment.Trim(), MonthlyComments.FirstOrDefault().Day8.WktId,
                                MonthlyComments.FirstOrDefault().Day8.Comments == null || MonthlyComments.FirstOrDefault().Day8.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day8.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day9.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day9.Comment.Trim(), MonthlyComments.FirstOrDefault().Day9.WktId,
                                MonthlyComments.FirstOrDefault().Day9.Comments == null || MonthlyComments.FirstOrDefault().Day9.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day9.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day10.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day10.Comment.Trim(), MonthlyComments.FirstOrDefault().Day10.WktId,
                                MonthlyComments.FirstOrDefault().Day10.Comments == null || MonthlyComments.FirstOrDefault().Day10.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day10.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day11.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day11.Comment.Trim(), MonthlyComments.FirstOrDefault().Day11.WktId,
                                MonthlyComments.FirstOrDefault().Day11.Comments == null || MonthlyComments.FirstOrDefault().Day11.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day11.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day12.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day12.Comment.Trim(), MonthlyComments.FirstOrDefault().Day12.WktId,
                                MonthlyComments.FirstOrDefault().Day12.Comments == null || MonthlyComments.FirstOrDefault().Day12.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day12.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day13.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day13.Comment.Trim(), MonthlyComments.FirstOrDefault().Day13.WktId,
                                MonthlyComments.FirstOrDefault().Day13.Comments == null || MonthlyComments.FirstOrDefault().Day13.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day13.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day14.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day14.Comment.Trim(), MonthlyComments.FirstOrDefault().Day14.WktId,
                                MonthlyComments.FirstOrDefault().Day14.Comments == null || MonthlyComments.FirstOrDefault().Day14.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day14.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day15.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day15.Comment.Trim(), MonthlyComments.FirstOrDefault().Day15.WktId,
                                MonthlyComments.FirstOrDefault().Day15.Comments == null || MonthlyComments.FirstOrDefault().Day15.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day15.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day16.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day16.Comment.Trim(), MonthlyComments.FirstOrDefault().Day16.WktId,
                                MonthlyComments.FirstOrDefault().Day16.Comments == null || MonthlyComments.FirstOrDefault().Day16.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day16.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day17.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day17.Comment.Trim(), MonthlyComments.FirstOrDefault().Day17.WktId,
                                MonthlyComments.FirstOrDefault().Day17.Comments == null || MonthlyComments.FirstOrDefault().Day17.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day17.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day18.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day18.Comment.Trim(), MonthlyComments.FirstOrDefault().Day18.WktId,
                                MonthlyComments.FirstOrDefault().Day18.Comments == null || MonthlyComments.FirstOrDefault().Day18.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day18.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day19.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day19.Comment.Trim(), MonthlyComments.FirstOrDefault().Day19.WktId,
                                MonthlyComments.FirstOrDefault().Day19.Comments == null || MonthlyComments.FirstOrDefault().Day19.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day19.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day20.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day20.Comment.Trim(), MonthlyComments.FirstOrDefault().Day20.WktId,
                                MonthlyComments.FirstOrDefault().Day20.Comments == null || MonthlyComments.FirstOrDefault().Day20.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day20.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day21.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day21.Comment.Trim(), MonthlyComments.FirstOrDefault().Day21.WktId,
                                MonthlyComments.FirstOrDefault().Day21.Comments == null || MonthlyComments.FirstOrDefault().Day21.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day21.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day22.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day22.Comment.Trim(), MonthlyComments.FirstOrDefault().Day22.WktId,
                                MonthlyComments.FirstOrDefault().Day22.Comments == null || MonthlyComments.FirstOrDefault().Day22.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day22.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day23.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day23.Comment.Trim(), MonthlyComments.FirstOrDefault().Day23.WktId,
                                MonthlyComments.FirstOrDefault().Day23.Comments == null || MonthlyComments.FirstOrDefault().Day23.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day23.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day24.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day24.Comment.Trim(), MonthlyComments.FirstOrDefault().Day24.WktId,
                                MonthlyComments.FirstOrDefault().Day24.Comments == null || MonthlyComments.FirstOrDefault().Day24.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day24.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day25.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day25.Comment.Trim(), MonthlyComments.FirstOrDefault().Day25.WktId,
                                MonthlyComments.FirstOrDefault().Day25.Comments == null || MonthlyComments.FirstOrDefault().Day25.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day25.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day26.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day26.Comment.Trim(), MonthlyComments.FirstOrDefault().Day26.WktId,
                                MonthlyComments.FirstOrDefault().Day26.Comments == null || MonthlyComments.FirstOrDefault().Day26.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day26.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day27.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day27.Comment.Trim(), MonthlyComments.FirstOrDefault().Day27.WktId,
                                MonthlyComments.FirstOrDefault().Day27.Comments == null || MonthlyComments.FirstOrDefault().Day27.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day27.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day28.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day28.Comment.Trim(), MonthlyComments.FirstOrDefault().Day28.WktId,
                                MonthlyComments.FirstOrDefault().Day28.Comments == null || MonthlyComments.FirstOrDefault().Day28.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day28.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day29.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day29.Comment.Trim(), MonthlyComments.FirstOrDefault().Day29.WktId,
                                MonthlyComments.FirstOrDefault().Day29.Comments == null || MonthlyComments.FirstOrDefault().Day29.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day29.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day30.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day30.Comment.Trim(), MonthlyComments.FirstOrDefault().Day30.WktId,
                                MonthlyComments.FirstOrDefault().Day30.Comments == null || MonthlyComments.FirstOrDefault().Day30.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day30.Comments.FirstOrDefault().WrcId));
                        }
                        if (MonthlyComments.FirstOrDefault().Day31.IsDirty)
                        {
                            transactionCommentList.Add(GetCommentForDay(MonthlyComments.FirstOrDefault().Day31.Comment.Trim(), MonthlyComments.FirstOrDefault().Day31.WktId,
                                MonthlyComments.FirstOrDefault().Day31.Comments == null || MonthlyComments.FirstOrDefault().Day31.Comments.FirstOrDefault() == null ? null : MonthlyComments.FirstOrDefault().Day31.Comments.FirstOrDefault().WrcId));
                        }
                    });
                }

                // Only dirty days go into the list. The save is started and not awaited, and
                // SaveComment handles the result and closes the dialog.
                Task t = SaveComment(transactionCommentList, "Comments saved successfully.", "Comments saved failed.");
            }
        }

        /// <summary>
        /// Builds one comment record for a day. The record is filled only while a day is selected;
        /// otherwise an empty TransactionComments is returned.
        /// </summary>
        private TransactionComments GetCommentForDay(string transactionComment, string wktId, string wrcId)
        {
            // A new record is created on each call, so every dirty day gets its own object even
            // when two days carry the same text.
            TransactionComments _transactionComment = new TransactionComments();

            // Within this class the test always passes, because SaveComments calls this method
            // only after checking _selectedDay for null.
            if (_selectedDay != null)
            {
                _transactionComment.RankShortCode = _transactionComment.RankShortCode;
                // UserName is the display name built in RefreshAsync: a crew entry with first name
                // A and surname B gives the value "A B".
                _transactionComment.UserName = SeafarerName;
                // UpdatedOn uses the local date with no time part.
                _transactionComment.UpdatedOn = DateTime.Today;
                _transactionComment.TransactionComment = transactionComment;
                // wktId is the day cell's WktId, the same key GetCrewHoursErrors uses to request
                // that day's errors.
                _transactionComment.WktId = wktId;
                _transactionComment.WrcId = wrcId;
            }
            return _transactionComment;
        }

        /// <summary>
        /// Sends the comments with refetch off, reports the outcome to the user, and always closes
        /// the dialog afterwards.
        /// </summary>
        private async Task SaveComment(List<TransactionComments> commentlist, string successMessage, string failedMessage)
        {
            // The refetch flag is false for every save sent from this dialog, and only the
            // response's Result is examined afterwards.
            bool refetchParameter = false;
            UpdateResponse<List<TransactionComments>> saveComment = null;

            AddIsBusy();
            // The token is released and recreated here as well, so the save runs on its own new
            // token even if a breach load started just before it.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The whole list goes in one call. Success or failure therefore applies to all the
                // days together, and the same message is shown whatever the number of days.
                saveComment = await VMService.DataService.VesselServiceCoreAPI.SaveErrorComments(commentlist, refetchParameter, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Success means a response came back with a null Result. A cancelled call leaves
                // saveComment null, so it shows the warning. The dialog closes in every case.
                if (saveComment != null && saveComment.Result == null)
                {
                    // On success, the alert comes first, then the broadcast, then the close in
                    // CloseAfterSave.
                    VMService.DialogService.AlertOnUI(MessageType.Information, successMessage);
                    // The saved list is broadcast under the "CommentAdded" token as a List. This
                    // view model's own registration expects a Dictionary under that token, so it
                    // does not receive this message.
                    Messenger.Default.Send<List<TransactionComments>>(commentlist, "CommentAdded");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, failedMessage);
                }
                RemoveIsBusy();
                // CloseAfterSave runs last in finally, after RemoveIsBusy, so the busy count is
                // lowered before the dialog closes on success, failure or cancellation.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Creates the placeholder selection and the empty row. The comment panel is created only
        /// when none exists, so an instance that is already set is kept.
        /// </summary>
        protected override void Initialise()
        {
            // The placeholder lets the save guard pass before any click. Once a report has loaded,
            // the automatic selection in GetCrewVarianceReport replaces it with the first variance
            // day.
            _selectedDay = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            // SelectItemsChanged returns early while SelectedCell is null, so this assignment is
            // what lets the automatic first selection and later clicks take effect.
            SelectedCell = new MonthCrewErrorsCollectionViewModel(NavigationContext);
            if (CommentHistoryDescriptions == null)
            {
                // An existing panel, such as the design-mode one set in the constructor, is kept
                // rather than replaced.
                CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(NavigationContext, false, true, false);
            }
        }

        /// <summary>
        /// Expects a dictionary carrying the selected crew entry and the vessel id. Any other
        /// parameter type is ignored.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter also becomes null through the as cast, and the method then returns
            // without starting any load.
            Dictionary<string, object> varianceReportParameter = parameter as Dictionary<string, object>;
            if (varianceReportParameter != null)
            {
                // The indexer throws KeyNotFoundException if the "SelectedCell" or "VesselId" key
                // is absent. A value of the wrong type becomes null through the "as" cast.
                CrewWorkHistoryResponse selectedCrew = varianceReportParameter["SelectedCell"] as CrewWorkHistoryResponse;
                // The vessel id is stored before the crew entry is checked, so it changes even on
                // a refresh that then stops for lack of monthly details.
                _vesselId = varianceReportParameter["VesselId"] as string;
                // The header and the request are built only when there is at least one monthly
                // detail. Otherwise the dialog keeps whatever it showed before.
                if (selectedCrew != null && selectedCrew.CrewMonthlyDetail.FirstOrDefault() != null)
                {
                    // string.Format turns a null first name or surname into an empty string, so
                    // the result always keeps the single space between the two parts.
                    SeafarerName = string.Format("{0} {1}",selectedCrew.FirstName,selectedCrew.Surname);
                    // Rank and regime are copied as given, null included, and are not used again
                    // when loading or saving.
                    SeafarerRank = selectedCrew.RankDescription; RegimeName = selectedCrew.RegimeName;
                    // Year and month come from the first monthly detail only.
                    // TransactionDate.Value throws if that date is null.
                    int year = selectedCrew.CrewMonthlyDetail.FirstOrDefault().TransactionDate.Value.Year;
                    // Year and month come from the same first detail as the heading below, so the
                    // request, the heading and the visible columns all describe one month.
                    int month = selectedCrew.CrewMonthlyDetail.FirstOrDefault().TransactionDate.Value.Month;
                    WorkAndRestMonth = selectedCrew.CrewMonthlyDetail.FirstOrDefault().TransactionDate.Value.ToString(Constants.ApplicationMonthYearDateFormat).ToUpper();
                    // Example: a first detail dated in February of a leap year gives StartDate on
                    // 1 February and EndDate on 29 February, both with a time of 00:00.
                    CrewMonthHistoryRequest selectedMonth = new CrewMonthHistoryRequest
                    {
                        WrkId = selectedCrew.WrkId,
                        StartDate = new DateTime(year, month, 1),
                        EndDate = new DateTime(year, month, DateTime.DaysInMonth(year, month)),
                    };
                    // Day columns 29 to 31 are only ever switched on here, never off. A 28-day
                    // month leaves all three at false. For example, a 29-day February shows day 29
                    // only, and a 30-day month shows days 29 and 30.
                    switch (DateTime.DaysInMonth(year, month))
                    {
                        case 29: IsDay29Visible = true; break;
                        case 30: IsDay29Visible = true; IsDay30Visible = true; break;
                        case 31: IsDay29Visible = true; IsDay30Visible = true; IsDay31Visible = true; break;
                    }
                    
                    // The token is replaced just before the two loads, so they share a fresh one.
                    // GetCrewHoursErrors, started from inside the report load by the automatic
                    // selection, swaps it again for its own request.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // Both loads share one token and run at the same time. CanAddComment is
                    // computed only after both finish, so it sees the final value of
                    // _workAndRestCommentApplicable.
                    await Task.WhenAll(GetCrewVarianceReport(selectedMonth, token), GetConfigurationDetails(token));
                    // Comments are allowed when either the module security key grants permission
                    // or the vessel attribute loaded in GetConfigurationDetails is set. Either one
                    // on its own is enough.
                    CanAddComment = (VMService != null && VMService.ModuleService != null && VMService.ModuleService.GetSecurityKey("WorkAndRest", "2D22AEE0-D022-42FB-9C4B-62A5093A374D").Permission) || _workAndRestCommentApplicable;
                }
            }
        }

        /// <summary>
        /// Reads the vessel attribute that can grant comment rights. The flag is reset to false
        /// first, so a failed or skipped load never keeps an earlier true value.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            _workAndRestCommentApplicable = false;
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> result = null;
            // The request names one attribute type, ManageCrewDetailsForHOD, and the response is
            // then searched for the lookup code of that same type.
            List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> request = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ManageCrewDetailsForHOD);
            // Without a vessel id, no request is made and the flag stays false.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Busy is counted only when a request is actually made, and it is lowered in
                // finally, so a cancelled request still clears it.
                AddIsBusy();
                try
                {
                    // The vessel id and the single attribute type go in one request, using the
                    // token that RefreshAsync shares with the report load.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = request }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (result != null && result.Any())
            {
                if (result != null && result.Any())
                {
                    // Entries are matched by comparing VlkIdLookupCode with the key value
                    // EnumsHelper gives for ManageCrewDetailsForHOD. When several entries match,
                    // the first one decides the flag.
                    if (result.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ManageCrewDetailsForHOD)))
                    {
                        EvraTo.Contracts.Custom.Common.VesselSpecificAttribute manageCrew = result.Where(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ManageCrewDetailsForHOD)).FirstOrDefault();
                        // A missing attribute, or one whose ValueBit is null, counts as false.
                        _workAndRestCommentApplicable = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates whether Save can run, so the button state follows the dirty flags.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // Raising CanExecuteChanged makes controls bound to SaveCommand call
                // CanSaveComments again.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Unregisters from the messenger and cleans up and releases every child view model,
        /// collection and cached command.
        /// </summary>
        public override void Cleanup()
        {
            // The message type, token, recipient and handler match the registration in the
            // constructor; all of them must match for MVVM Light to remove this subscription.
            Messenger.Default.Unregister<Dictionary<string, Object>>(this, "CommentAdded", UpdateComment);
            if (SelectedCell != null)
            {
                // Each child is cleaned up before its reference is set to null, so it releases its
                // own resources while it is still reachable.
                SelectedCell.Cleanup();
                SelectedCell = null;
            }
            // MonthlyComments is cleaned up only when it holds rows. An empty collection is left
            // as it is.
            if (MonthlyComments != null && MonthlyComments.Any())
            {
                MonthlyComments.Cleanup();
                MonthlyComments = null;
            }
            if (_dayComments != null)
            {
                _dayComments.Clear();
                _dayComments = null;
            }
            // Unlike MonthlyComments, VarianceReportList is cleaned up whenever it is non-null,
            // even when it is empty.
            if (VarianceReportList != null)
            {
                VarianceReportList.Cleanup();
                VarianceReportList = null;
            }
            if (CommentHistoryDescriptions != null)
            {
                CommentHistoryDescriptions.Cleanup();
                CommentHistoryDescriptions = null;
            }
            if (_selectedDay != null)
            {
                _selectedDay.Cleanup();
                _selectedDay = null;
            }
            // Once the cached commands are dropped, a later access to SaveCommand or
            // SelectedItemChangedCommand builds new instances through their getters.
            _saveCommand = null;
            _selectedItemChangedCommand = null;
            // base.Cleanup runs last, after this view model's own children and messenger
            // subscription have been released.
            base.Cleanup();
        }
    }
}
