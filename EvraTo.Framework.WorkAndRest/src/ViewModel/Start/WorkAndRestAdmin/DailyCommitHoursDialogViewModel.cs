/*
 * Shows one day of logged work and rest hours for a list of crew members, marks the hours that
 * carry rule errors, collects comments for days with errors and commits the day's hours through
 * the vessel service. Rows arrive as a List<CrewDailyHoursResponse> passed to Refresh, which wraps
 * each one in a row view model, sets every hour cell from its two half-hour counts and flags days
 * whose errors still lack a comment. Selecting a row or a cell fetches that transaction's errors
 * into VarianceReportList, grouped by short code, and broadcasts a SelectionMessage tagged with
 * the navigation context. Comments come back as 'CommentAdded' dictionary messages handled by
 * UpdateComment, which re-evaluates whether Save is enabled. Save asks for confirmation while any
 * row still needs a comment, then CommitHours posts one record per row and, on a non-null result,
 * closes the dialog and calls Cleanup.
 */
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    
    
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew;
    using EvraTo.Framework.WorkAndRest.ViewModel.Data;
    
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Command;
    using GridViewCellInfo = Telerik.Windows.Controls.GridViewCellInfo;

    /// <summary>
    /// View Model for Daily Commit hours functionality
    /// </summary>
    public class DailyCommitHoursDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Crew Daily Hours details.
        /// </summary>
        private SpecialisedObservableCollection<CrewDailyHoursResponseViewModel> _crewDailyHoursList;

        /// <summary>
        /// Selected CrewDaily Hours
        /// </summary>
        private CrewDailyHoursResponseViewModel _selectedCrewDailyHours;

        /// <summary>
        /// Seelcted Date
        /// </summary>
        private DateTime _selectedDate;

        /// <summary>
        /// Comment history descriptions.
        /// </summary>
        private CommitErrorsCommentHistoryViewModel _commentHistoryDescriptions;

        /// <summary>
        /// Commit Hours variance report list of violations against the selected seafarer.
        /// </summary>
        private SpecialisedObservableCollection<CrewErrorParameters> _varianceReportList;

        /// <summary>
        /// Comments List.
        /// </summary>
        private List<CrewMonthHistoryResponse> _dayComments = null;

        /// <summary>
        /// Hold the variable for MouseUp Grid Row
        /// </summary>
        private bool _isMouseUp;

        /// <summary>
        /// The save command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The selected item changed command.
        /// </summary>
        private RelayCommand<CrewMonthHistoryResponseViewModel> _selectedItemChangedCommand;

        /// <summary>
        /// The data template mouse up command.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        /// <summary>
        /// Initializes a new instance of the DailyCommitHoursDialogViewModel class.
        /// </summary>
        public DailyCommitHoursDialogViewModel()
            : base("Commit Hours", "Commit Hours", new ResourceIcon("WorkAndRestCrew"))
        {
            // Subscribes to Dictionary<string, object> messages sent under the 'CommentAdded'
            // token; UpdateComment reads the 'CrewMonthHistoryParameter' and 'Comment' entries
            // from them. Messages of another type under the same token, such as the bool sent
            // after a successful commit, are not delivered to this handler, because the messenger
            // matches recipients on message type as well as token.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<Dictionary<string, object>>(this, "CommentAdded", this.UpdateComment);
           
            // Designer-only sample data: one crew row and a grouped variance list, so the layout
            // can be previewed without Refresh or a service call.
            if (this.IsInDesignMode)
            {
                // The sample day carries forty-eight half-hour counts, two per hour, each 0, 1 or
                // 2, which is the range GetHourState maps to hour states.
                var crewHours = new CrewDailyHoursResponseViewModel(new CrewDailyHoursResponse { CrewId = "MANI00016458", CrewIdTp = String.Empty, CrewMonthHistory = new CrewMonthHistoryResponse { VesId = "MASS00008349", RgmId = "WKRRST000002", WrkId = "GLAS00000012", WktId = "GLAS00003379", TransactionDate = new DateTime(2017, 8, 2), Status = WorkAndRestStatus.New, HourCount1 = 0, HourCount2 = 0, HourCount3 = 1, HourCount4 = 1, HourCount6 = 0, HourCount7 = 2, HourCount8 = 1, HourCount9 = 1, HourCount5 = 2, HourCount10 = 1, HourCount11 = 0, HourCount12 = 0, HourCount14 = 1, HourCount15 = 2, HourCount16 = 0, HourCount17 = 2, HourCount18 = 1, HourCount19 = 1, HourCount20 = 1, HourCount13 = 1, HourCount22 = 0, HourCount23 = 1, HourCount24 = 1, HourCount25 = 2, HourCount26 = 0, HourCount27 = 2, HourCount28 = 1, HourCount29 = 1, HourCount30 = 1, HourCount21 = 0, HourCount32 = 0, HourCount33 = 1, HourCount34 = 1, HourCount35 = 2, HourCount36 = 0, HourCount37 = 2, HourCount38 = 1, HourCount39 = 1, HourCount40 = 1, HourCount31 = 0, HourCount41 = 0, HourCount42 = 0, HourCount43 = 1, HourCount44 = 1, HourCount45 = 2, HourCount46 = 0, HourCount47 = 2, HourCount48 = 1 }, Department = "ENGNRG", DepartmentShortCode = "ENG", DepId = "ENGNRG", FirstName = "ALEX", MiddleName = "JAMES", Surname = "DOE", IsSyncedCrewMember = false, IsWeekError = false, RankDescription = "O/S", RegimeName = "ILO REST", RgmId = "WKRRST000002", RnkId = "RNKX00000008", WrkId = "FBUT00000133" }, this.NavigationContext);
                crewHours.CrewId = "MANI00016458";
                crewHours.CrewIdTp = String.Empty;
                var crew = crewHours;
                CrewDailyHoursList.Add(crew);

                // Sixteen sample errors spread over four short codes, one entry per flagged half
                // hour.
                var errorList = new List<CrewErrorsViewModel> {
                     new CrewErrorsViewModel {
                        ErrorShortCode = "Rest Min Break", ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours", HalfHour = 27, TimeSpan = new TimeSpan(13, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Break", ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours", HalfHour = 28, TimeSpan = new TimeSpan(13, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Break", ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours", HalfHour = 29, TimeSpan = new TimeSpan(14, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Break", ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours", HalfHour = 30, TimeSpan = new TimeSpan(14, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Day", ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours", HalfHour = 27, TimeSpan = new TimeSpan(13, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Day", ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours", HalfHour = 28, TimeSpan = new TimeSpan(13, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Day", ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours", HalfHour = 29, TimeSpan = new TimeSpan(14, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Day", ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours", HalfHour = 30, TimeSpan = new TimeSpan(14, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Week", ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days", HalfHour = 29, TimeSpan = new TimeSpan(14, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Week", ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days", HalfHour = 30, TimeSpan = new TimeSpan(14, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Week", ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days", HalfHour = 31, TimeSpan = new TimeSpan(14, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Min Week", ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days", HalfHour = 32, TimeSpan = new TimeSpan(15, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Segments", ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs", HalfHour = 29, TimeSpan = new TimeSpan(14, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Segments", ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs", HalfHour = 30, TimeSpan = new TimeSpan(14, 30, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Segments", ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs", HalfHour = 31, TimeSpan = new TimeSpan(15, 0, 0) },
                     new CrewErrorsViewModel {
                         ErrorShortCode = "Rest Segments", ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs", HalfHour = 32, TimeSpan = new TimeSpan(15, 30, 0) }};
                // GroupBy keeps first-seen order, so the four codes become four groups in the
                // order Rest Min Break, Rest Min Day, Rest Min Week, Rest Segments, each holding
                // four half-hour entries.
                var groupedErrorList = errorList.GroupBy(x => x.ErrorShortCode).ToList();
                // Replaces whatever VarianceReportList held, in the same way the live path in
                // GetCrewHorsErrors does.
                VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>();
                foreach (var record in groupedErrorList)
                {
                    // Each group becomes one CrewErrorParameters row of the variance report, the
                    // same shape GetCrewHorsErrors builds from service data.
                    VarianceReportList.Add(new CrewErrorParameters
                        (this.NavigationContext, record));
                }
            }
           
        }

        /// <summary>
        /// Gets or sets Crew Daily Hours List
        /// </summary>
        public SpecialisedObservableCollection<CrewDailyHoursResponseViewModel> CrewDailyHoursList
        {
            get { return this._crewDailyHoursList; }
            set { this.Set(() => this.CrewDailyHoursList, ref this._crewDailyHoursList, value); }
        }

        /// <summary>
        /// Gets or sets Selected CrewDaily Hours
        /// </summary>
        public CrewDailyHoursResponseViewModel SelectedCrewDailyHours
        {
            get { return this._selectedCrewDailyHours; }
            set
            {
                this.Set(() => this.SelectedCrewDailyHours, ref this._selectedCrewDailyHours, value);
                // Runs on every assignment, even when Set found the value unchanged and raised
                // nothing, so reassigning the same row still re-fetches its errors and resends the
                // selection message.
                this.CrewDailyHoursRowChanged();
            }
        }
        /// <summary>
        /// Gets or sets Selected date
        /// </summary>
        public DateTime SelectedDate
        {
            get { return this._selectedDate; }
            set { this.Set(() => this.SelectedDate, ref this._selectedDate, value); }
        }

        /// <summary>
        /// Constant false; nothing in this class changes it.
        /// </summary>
        public bool IsCommandEnable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets or sets the comment history descriptions
        /// </summary>
        public CommitErrorsCommentHistoryViewModel CommentHistoryDescriptions
        {
            get { return this._commentHistoryDescriptions; }
            // Replaced only when it is null at selection time or on Cleanup;
            // CrewDailyHoursRowChanged and SelectItemsChanged otherwise toggle flags on the
            // existing instance.
            set { this.Set(() => this.CommentHistoryDescriptions, ref this._commentHistoryDescriptions, value); }
        }

        /// <summary>
        /// Gets or sets Selected month and year violation with description
        /// </summary>
        public SpecialisedObservableCollection<CrewErrorParameters> VarianceReportList
        {
            get { return this._varianceReportList; }
            // GetCrewHorsErrors assigns a new collection rather than clearing the old one, so
            // bindings see a property change for each fetch that returns errors.
            set { this.Set(() => this.VarianceReportList, ref this._varianceReportList, value); }
        }

        /// <summary>
        /// Gets or sets the boolean variable for MouseUp Event's Trigger
        /// </summary>
        public bool IsMouseUp
        {
            get
            {
                return this._isMouseUp;
            }

            set
            {
                // Set raises a change notification only when the value actually changes.
                this.Set(() => this.IsMouseUp, ref this._isMouseUp, value);
            }
        }

        /// <summary>
        /// Gets the Save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read and cached; Cleanup nulls the field, so a later read
                // builds a fresh command. CanSave decides whether it can run and is re-queried
                // through RaiseCommandChanges.
                return this._saveCommand
                    ?? (this._saveCommand = new RelayCommand(
                    this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Gets the selected item changed command.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> SelectedItemChangedCommand
        {
            get
            {
                // Receives the cell view model of the selected day and hands it to
                // SelectItemsChanged.
                return this._selectedItemChangedCommand
                    ?? (this._selectedItemChangedCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(
                    this.SelectItemsChanged));
            }
        }

        /// <summary>
        /// Gets the data template mouse up command.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                return this._dataTemplateMouseUpCommand
                    ?? (this._dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(
                    this.DatatTemplateCellMouseUp));
            }
        }

        /// <summary>
        /// Rows the changed.
        /// </summary>
        private void CrewDailyHoursRowChanged()
        {
            // A null selection does nothing.
            if (this.SelectedCrewDailyHours != null)
            {
                if (this.SelectedCrewDailyHours.CrewMonthHistory != null)
                {
                    // The task is started and not awaited, so the comment-panel update and the
                    // selection message below run at once, and VarianceReportList is filled later
                    // when the fetch completes.
                    var result = this.GetCrewHorsErrors(this.SelectedCrewDailyHours.CrewMonthHistory);
                }

                // IsCommentRequired is computed in Refresh and cleared by CommentChanged once a
                // comment is entered or the day already has comments.
                if (this.SelectedCrewDailyHours.CrewHoursStatHistory.IsCommentRequired)
                {
                    if (this.CommentHistoryDescriptions == null)
                    {
                        // Same arguments as the instance Initialise creates; the panel is rebuilt
                        // here only if it is null at this point.
                        this.CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(this.NavigationContext, false, true, true);
                    }
                }
                else
                {
                    if(this.CommentHistoryDescriptions != null)
                    {
                        // Days that need no comment show the panel's default message instead of
                        // the error description.
                        this.CommentHistoryDescriptions.IsDefaultMessage = true;
                        this.CommentHistoryDescriptions.IsErrorDescription = false;
                    }
                }

                // The panel is dereferenced without a null test, so it must exist by now;
                // Initialise creates it and the required-comment branch above recreates it when
                // missing.
                this.CommentHistoryDescriptions.IsVisible = true;

                // The names are copied onto the day view model before sending because the message
                // carries only CrewHoursStatHistory, not the crew row that holds them.
                this.SelectedCrewDailyHours.CrewHoursStatHistory.FirstName = this.SelectedCrewDailyHours.FirstName;
                this.SelectedCrewDailyHours.CrewHoursStatHistory.Surname = this.SelectedCrewDailyHours.Surname;
                // The message is tagged with the navigation context ID, or with null when
                // NavigationContext is null.
                Messenger.Default.Send(new SelectionMessage<CrewMonthHistoryResponseViewModel>(
                        this.SelectedCrewDailyHours.CrewHoursStatHistory, this.NavigationContext?.ID ));
            }
        }

        /// <summary>
        /// Loads the error rows of one day's transaction from the vessel service and rebuilds
        /// VarianceReportList as one CrewErrorParameters per error short code. The busy state is
        /// raised for the duration of the call, and a cancelled call is swallowed so the list keeps
        /// its previous contents.
        /// </summary>
        private async Task GetCrewHorsErrors(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            var data = new List<CrewErrors>();
            this.AddIsBusy();
            try
            {
                // The previous token is released before a new one is created, so each fetch runs
                // under its own token.
                this.ReleaseCurrentCancelationToken();
                var assessmentToken = this.CreateCurrentCancelationToken();

                // WktId identifies the day's transaction; it is read before any null test, so
                // selectedCrewMonthHistory must be non-null, which both callers check before
                // starting the fetch.
                data = await this
                    .VMService
                    .DataService
                    .VesselServiceCoreAPI
                    .GetTransactionErrors(selectedCrewMonthHistory.WktId, assessmentToken);

                // When the service returns null or no rows, nothing is replaced and
                // VarianceReportList keeps the errors of the previous selection.
                if (selectedCrewMonthHistory != null && data != null && data.Any())
                {
                    this.VarianceReportList = new SpecialisedObservableCollection<CrewErrorParameters>();

                    // Each service record is copied field by field into a CrewErrorsViewModel
                    // bound to this navigation context, the item type that CrewErrorParameters
                    // groups over.
                    var errList = data.Select(x => new CrewErrorsViewModel(this.NavigationContext)
                    {
                        ErrorDescription = x.ErrorDescription,
                        ErrorShortCode = x.ErrorShortCode,
                        HalfHour = x.HalfHour,
                        TimeSpan = x.TimeSpan,
                        WetId = x.WetId,
                        WktId = x.WktId,
                        IsWeekError = x.IsWeekError
                    }).ToList();

                    // Grouping by short code collapses per-half-hour entries: four 'Rest Min Day'
                    // records at 13:00, 13:30, 14:00 and 14:30 become one group of four and so one
                    // report row.
                    var groupedErrorData = errList.GroupBy(x => x.ErrorShortCode).ToList();

                    foreach (var record in groupedErrorData)
                    {
                        this.VarianceReportList.Add(new CrewErrorParameters
                            (this.NavigationContext, record));
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy above; running in finally keeps the busy count balanced on
                // success, on cancellation and on any other exception.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Methods applyting bahvior for grid 
        /// </summary>
        /// <param name="selectedCells"></param>
        private void DatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
        }

        /// <summary>
        /// Gets command when its Selected Item is changed
        /// </summary>
        /// <param name="selectedCell">Selected Cell</param>
        private void SelectItemsChanged(CrewMonthHistoryResponseViewModel selectedCell)
        {
            // A null cell is ignored.
            if (selectedCell != null)
            {
                if (selectedCell.Entity != null)
                {
                    // Started without awaiting, as in CrewDailyHoursRowChanged, but for the
                    // clicked day's Entity rather than the selected row's CrewMonthHistory.
                    var resut = this.GetCrewHorsErrors(selectedCell.Entity);
                }

                // The panel state follows the selected crew row's day, not the clicked cell, so
                // SelectedCrewDailyHours must be non-null when a cell is selected.
                if (this.SelectedCrewDailyHours.CrewHoursStatHistory.IsCommentRequired)
                {
                    if (this.CommentHistoryDescriptions == null)
                    {
                        this.CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(this.NavigationContext, false, true, true);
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

                // Unlike the row path, the cell view model is sent as it is, without first and
                // last names being copied onto it.
                Messenger.Default.Send(new SelectionMessage<CrewMonthHistoryResponseViewModel>(
                        selectedCell, this.NavigationContext?.ID));
            }
        }

        /// <summary>
        /// Determines whether this instance can save the specified parameter.
        /// also decides whether save button will be enabled or not.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Save is enabled once any row holds non-blank new comment text; a null list gives
            // false. Every row must have a CrewHoursStatHistory, since its NewComment is read
            // without a null test.
            return this.CrewDailyHoursList != null && this.CrewDailyHoursList.ToList().Any(x => !string.IsNullOrWhiteSpace(x.CrewHoursStatHistory.NewComment));
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // When at least one row still needs a comment, the user confirms before committing;
            // otherwise the commit starts directly.
            if (this.CrewDailyHoursList != null && this.CrewDailyHoursList.ToList().Any(x=>x.CrewHoursStatHistory.IsCommentRequired))
            {
                DialogParameters confirmationDialogParameters = new DialogParameters
                {
                    Content = "All mandatory Comments are not filled. Only days with mandatory comments will be committed. Would you like to continue.",
                    CancelButtonContent = "No",
                    Header = "Confirm",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>(value =>
                    {
                        // Only a value of exactly true commits; false or null leaves everything as
                        // it was.
                        if (value == true)
                        {
                            // The commit task is not awaited; its success and failure alerts are
                            // raised from inside CommitHours.
                            var result = this.CommitHours();
                        }
                    })
                };

                // Show the confirmation dialog
                this.VMService.DialogService.Confirm(confirmationDialogParameters);
            }
            else
            {
                var result = this.CommitHours();
            }
        }

        /// <summary>
        /// Commit Hours
        /// </summary>
        private async Task CommitHours()
        {
            // Builds one CrewMonthHistoryResponse per crew row from its day view model and posts
            // them all in a single CommitCrewDailyHours call; a null list does nothing.
            if (this.CrewDailyHoursList != null)
            {
                // A fresh list for each commit, so entries from an earlier attempt are never
                // posted again.
                _dayComments = new List<CrewMonthHistoryResponse>();

                // ToList takes a snapshot, so ForEach walks a plain list rather than the
                // observable collection.
                this.CrewDailyHoursList.ToList().ForEach(x =>
                {
                    // Hour counts are copied one to one, HourCount1 to HourCount48, so the two
                    // halves of hour n land in HourCount(2n+1) and HourCount(2n+2), the pairing
                    // Refresh reads. Convert.ToByte for RestCount throws OverflowException for a
                    // total outside 0 to 255. Status is set to New for every row.
                    this._dayComments.Add(new CrewMonthHistoryResponse
                    {
                        ApprovedDate = x.CrewHoursStatHistory.ApprovedDate,
                        Comment = x.CrewHoursStatHistory.NewComment,
                        Comments = x.CrewHoursStatHistory.NewComment == null ? null :
                        new List<TransactionComments>() { new TransactionComments {
                            // A non-null NewComment becomes a single TransactionComments entry
                            // dated today at local midnight and sets CommentCount to 1; a null
                            // NewComment leaves Comments null and CommentCount 0.
                            RankShortCode = x.CrewHoursStatHistory.RankShortCode,
                            TransactionComment = x.CrewHoursStatHistory.NewComment,
                            UpdatedOn = DateTime.Now.Date,
                            WktId = x.CrewHoursStatHistory.WktId
                        }
                        },
                        CrewErrors = x.CrewHoursStatHistory.Entity.CrewErrors,
                        CommentCount = x.CrewHoursStatHistory.NewComment == null ? 0 : 1,
                        HourCount1 = x.CrewHoursStatHistory.HourCount1,
                        HourCount2 = x.CrewHoursStatHistory.HourCount2,
                        HourCount3 = x.CrewHoursStatHistory.HourCount3,
                        HourCount4 = x.CrewHoursStatHistory.HourCount4,
                        HourCount5 = x.CrewHoursStatHistory.HourCount5,
                        HourCount6 = x.CrewHoursStatHistory.HourCount6,
                        HourCount7 = x.CrewHoursStatHistory.HourCount7,
                        HourCount8 = x.CrewHoursStatHistory.HourCount8,
                        HourCount9 = x.CrewHoursStatHistory.HourCount9,
                        HourCount10 = x.CrewHoursStatHistory.HourCount10,
                        HourCount11 = x.CrewHoursStatHistory.HourCount11,
                        HourCount12 = x.CrewHoursStatHistory.HourCount12,
                        HourCount13 = x.CrewHoursStatHistory.HourCount13,
                        HourCount14 = x.CrewHoursStatHistory.HourCount14,
                        HourCount15 = x.CrewHoursStatHistory.HourCount15,
                        HourCount16 = x.CrewHoursStatHistory.HourCount16,
                        HourCount17 = x.CrewHoursStatHistory.HourCount17,
                        HourCount18 = x.CrewHoursStatHistory.HourCount18,
                        HourCount19 = x.CrewHoursStatHistory.HourCount19,
                        HourCount20 = x.CrewHoursStatHistory.HourCount20,
                        HourCount21 = x.CrewHoursStatHistory.HourCount21,
                        HourCount22 = x.CrewHoursStatHistory.HourCount22,
                        HourCount23 = x.CrewHoursStatHistory.HourCount23,
                        HourCount24 = x.CrewHoursStatHistory.HourCount24,
                        HourCount25 = x.CrewHoursStatHistory.HourCount25,
                        HourCount26 = x.CrewHoursStatHistory.HourCount26,
                        HourCount27 = x.CrewHoursStatHistory.HourCount27,
                        HourCount28 = x.CrewHoursStatHistory.HourCount28,
                        HourCount29 = x.CrewHoursStatHistory.HourCount29,
                        HourCount30 = x.CrewHoursStatHistory.HourCount30,
                        HourCount31 = x.CrewHoursStatHistory.HourCount31,
                        HourCount32 = x.CrewHoursStatHistory.HourCount32,
                        HourCount33 = x.CrewHoursStatHistory.HourCount33,
                        HourCount34 = x.CrewHoursStatHistory.HourCount34,
                        HourCount35 = x.CrewHoursStatHistory.HourCount35,
                        HourCount36 = x.CrewHoursStatHistory.HourCount36,
                        HourCount37 = x.CrewHoursStatHistory.HourCount37,
                        HourCount38 = x.CrewHoursStatHistory.HourCount38,
                        HourCount39 = x.CrewHoursStatHistory.HourCount39,
                        HourCount40 = x.CrewHoursStatHistory.HourCount40,
                        HourCount41 = x.CrewHoursStatHistory.HourCount41,
                        HourCount42 = x.CrewHoursStatHistory.HourCount42,
                        HourCount43 = x.CrewHoursStatHistory.HourCount43,
                        HourCount44 = x.CrewHoursStatHistory.HourCount44,
                        HourCount45 = x.CrewHoursStatHistory.HourCount45,
                        HourCount46 = x.CrewHoursStatHistory.HourCount46,
                        HourCount47 = x.CrewHoursStatHistory.HourCount47,
                        HourCount48 = x.CrewHoursStatHistory.HourCount48,
                        IsWatch = x.CrewHoursStatHistory.IsWatch,
                        RestCount = Convert.ToByte(x.CrewHoursStatHistory.TotalRestHours),
                        Status = WorkAndRestStatus.New,
                        TransactionDate = x.CrewHoursStatHistory.TransactionDate,
                        RgmId = x.CrewHoursStatHistory.RgmId,
                        VesId = x.CrewHoursStatHistory.VesId,
                        WktId =  x.CrewHoursStatHistory.WktId,
                        WrkId = x.CrewHoursStatHistory.WrkId
                    });

                });
                this.ReleaseCurrentCancelationToken();
                var cancelationToken = this.GetCurrentCancellationToken();
                // Starts as a non-null empty response; only the value returned by the service call
                // decides success or failure below.
                var saveCrewHoursStatus = new UpdateResponse<List<Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse>>();
                // Empty only when CrewDailyHoursList has no rows, because one entry is added per
                // row.
                if (_dayComments != null && _dayComments.Any())
                {
                    this.AddIsBusy();
                    try
                    {
                        saveCrewHoursStatus = await this
                            .VMService
                            .DataService
                            .VesselServiceCoreAPI
                            .CommitCrewDailyHours(_dayComments, false, cancelationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //ignore
                        return;
                    }
                    finally
                    {
                        // Runs before the early return on cancellation as well, so the busy
                        // indicator is cleared; a cancelled save shows no alert and leaves the
                        // dialog open.
                        this.RemoveIsBusy();
                    }

                    // A null response from the service is treated as failure.
                    if (saveCrewHoursStatus != null)
                    {
                        this.VMService.DialogService.AlertOnUI(
                              MessageType.Information,
                              "Crew hours committed successfully.");

                        // Order matters: the dialog closes, Cleanup then releases the rows,
                        // commands and comment panel, and only afterwards is the bool broadcast,
                        // so this view model no longer holds data when listeners react.
                        this.CloseAfterSave();
                        Cleanup();
                        Messenger.Default.Send<bool>(true, "CommentAdded");
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(
                            MessageType.Error,
                            "Crew hours committe failed!.");

                        // On failure the dialog still closes, but Cleanup is not called, so the
                        // built payload stays in _dayComments.
                        this.CloseAfterSave();
                    }

                }
            }
        }

        /// <summary>
        /// Sets a day's comment flags from the text entered. Any non-blank comment is stored and
        /// clears both flags; blank text clears NewComment and is accepted when the day already has
        /// comments. Only blank text on a day without earlier comments marks it required and
        /// ignored. Example: with Comments empty and a comment of two spaces, the last branch runs,
        /// IsCommentRequired becomes true and NewComment is null, so that row no longer counts
        /// toward CanSave.
        /// </summary>
        private void CommentChanged(CrewMonthHistoryResponseViewModel day, string comment)
        {
            if (day.Comments != null && day.Comments.Any() && !string.IsNullOrWhiteSpace(comment))
            {
                day.IsCommentRequired = false;
                day.NewComment = comment;
                day.IsCommentIgnored = false;
            }
            else if(day.Comments != null && day.Comments.Any() && string.IsNullOrWhiteSpace(comment))
            {
                // Existing comments satisfy the requirement, so blank input only drops any pending
                // new text.
                day.IsCommentRequired = false;
                day.NewComment = null;
                day.IsCommentIgnored = false;
            }
            else if ((day.Comments == null || !day.Comments.Any()) && !string.IsNullOrWhiteSpace(comment))
            {
                day.IsCommentRequired = false;
                day.NewComment = comment;
                day.IsCommentIgnored = false;
            }
            else
            {
                day.IsCommentRequired = true;
                day.NewComment = null;
                day.IsCommentIgnored = true;
            }
        }

        /// <summary>
        /// Update the comments
        /// </summary>
        private void UpdateComment(Dictionary<string, object> commentAdded)
        {
            // The indexer throws KeyNotFoundException when either key is missing, and the casts
            // throw InvalidCastException when an entry holds another type.
            CrewMonthHistoryResponseViewModel crewHoursParameter = (CrewMonthHistoryResponseViewModel)commentAdded["CrewMonthHistoryParameter"];
            string comment = (string)commentAdded["Comment"];
            // The message parameter only has to be non-null; the comment is applied to the
            // currently selected row's day, not to the object carried in the message.
            if (this.CrewDailyHoursList != null && this.CrewDailyHoursList.Any() && this.SelectedCrewDailyHours != null
                && crewHoursParameter != null)
            {
                this.CommentChanged(this.SelectedCrewDailyHours.CrewHoursStatHistory, comment);
            }
            // Runs whether or not a comment was applied, so Save's enabled state is re-checked
            // after every comment message.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the hour state 
        /// </summary>
        /// <param name="firstHalf">integer value of first half</param>
        /// <param name="seconHalf">integer value of second half</param>
        /// <param name="isError">is Error state for current hour state</param>
        /// <returns>Enum of Hour State</returns>
        private WorkAndRestHourState GetHourState(int firstHalf, int seconHalf, bool isError)
        {
            // Each half-hour count is 0, 1 or 2, and each of the nine pairs picks a state, the
            // error variant when isError is set; a count outside 0 to 2 falls through to
            // LoggedNone. Example: HourCount27 = 2 and HourCount28 = 1 for hour 13 give
            // LoggedWatchRest, or LoggedErrorRestWatch when that hour is flagged.
            var hourState = WorkAndRestHourState.LoggedNone;
            if (firstHalf == 0 && seconHalf == 0)
            {
                hourState = WorkAndRestHourState.LoggedNone;
            }
            // The conditions are mutually exclusive, so at most one branch assigns and their order
            // does not matter.
            if (firstHalf == 0 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorNoneWatch : WorkAndRestHourState.LoggedWatch;
            }
            if (firstHalf == 0 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorNoneRest : WorkAndRestHourState.LoggedRest;
            }
            if (firstHalf == 1 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorWatchNone : WorkAndRestHourState.LoggedNoneWatch;
            }
            if (firstHalf == 1 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorWatchWatch : WorkAndRestHourState.LoggedWatchWatch;
            }
            if (firstHalf == 1 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorWatchRest : WorkAndRestHourState.LoggedRestWatch;
            }
            if (firstHalf == 2 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorRestNone : WorkAndRestHourState.LoggedNoneRest;
            }
            if (firstHalf == 2 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorRestWatch : WorkAndRestHourState.LoggedWatchRest;
            }
            if (firstHalf == 2 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.LoggedErrorRestRest : WorkAndRestHourState.LoggedRestRest;
            }

            return hourState;
        }

        /// <summary>
        /// Gets Crew Hours Error
        /// </summary>
        /// <param name="hour">current hour</param>
        /// <param name="crewErrorList">Crew error List</param>
        /// <returns>True if there is error, else false</returns>
        private bool GetHoursErrors(int hour, List<CrewErrors> crewErrorList)
        {
            // Matches on the hour component only, so errors at 13:00 and 13:30 both flag hour 13.
            // The list must be non-null; Refresh checks it before calling.
            return crewErrorList.Where(x => x.TimeSpan.Hours == hour).Any();
        }

        /// <summary>
        /// Raises the commmand changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates it on first use; RaiseCanExecuteChanged makes bound
            // controls call CanSave again.
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Initialise the properties of view model
        /// </summary>
        protected override void Initialise()
        {
            // new DateTime() is 1 January of year 1, held until Refresh copies the first row's
            // transaction date.
            this.SelectedDate = new DateTime();
            // Refresh appends to this collection, so it must exist before Refresh runs.
            this.CrewDailyHoursList = new SpecialisedObservableCollection<CrewDailyHoursResponseViewModel>();
            // Created up front so CrewDailyHoursRowChanged can set IsVisible on the first
            // selection.
            this.CommentHistoryDescriptions = new CommitErrorsCommentHistoryViewModel(this.NavigationContext, false, true, true);
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.
        /// In this case a list of crew daily hours.</param>
        /// Overriding as we are not calling any api to get the data
        /// rather relying on List calculation on frontend from msg
        protected override void Refresh(object parameter)
        {
            // A null parameter leaves the list and the selection unchanged.
            if (parameter != null)
            {
                // The as-cast yields null for any type other than List<CrewDailyHoursResponse>,
                // and the Select below needs a non-null list, so callers must pass exactly that
                // type.
                var crewHoursList = parameter as List<CrewDailyHoursResponse>;

                // Rows are appended, not replaced, so a second Refresh adds to the rows already
                // shown.
                this.CrewDailyHoursList.AddRange(
                    crewHoursList.Select(x => new CrewDailyHoursResponseViewModel(x, this.NavigationContext)));
                // Each row's error flags are set first because the hour states below read
                // IsHourError.
                this.CrewDailyHoursList.ToList().ForEach(x =>
                {
                    // Error flags are written only when the day has at least one error; otherwise
                    // IsHourError keeps whatever value the hour view model already has.
                    if (x.CrewHoursStatHistory != null && x.Entity.CrewMonthHistory != null && x.Entity.CrewMonthHistory.CrewErrors != null && x.Entity.CrewMonthHistory.CrewErrors.Any())
                    {
                        // Hour00 to Hour23 each become true when any error's TimeSpan falls in
                        // that hour; for example an error at 13:30 sets Hour13.
                        x.CrewHoursStatHistory.Hour00.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(0, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour01.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(1, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour02.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(2, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour03.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(3, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour04.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(4, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour05.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(5, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour06.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(6, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour07.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(7, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour08.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(8, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour09.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(9, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour10.IsHourError = x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(10, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour11.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(11, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour12.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(12, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour13.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(13, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour14.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(14, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour15.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(15, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour16.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(16, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour17.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(17, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour18.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(18, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour19.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(19, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour20.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(20, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour21.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(21, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour22.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(22, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        x.CrewHoursStatHistory.Hour23.IsHourError =  x.Entity.CrewMonthHistory.CrewErrors != null ? this.GetHoursErrors(23, x.Entity.CrewMonthHistory.CrewErrors) : false;
                        // Error HourCount values are summed, halved and rounded away from zero: a
                        // sum of 5 gives 2.5, which rounds to 3, and a sum of 4 gives 2.
                        // Converting to decimal keeps the half exact before rounding.
                        x.CrewHoursStatHistory.CrewErrorsCount = Convert.ToInt32(Math.Round((Convert.ToDecimal(x.Entity.CrewMonthHistory.CrewErrors.Sum(y => y.HourCount)) / 2), MidpointRounding.AwayFromZero));
                    }

                    // Hour states need only the day entity, so this block runs for days with or
                    // without errors.
                    if(x.CrewHoursStatHistory != null && x.CrewHoursStatHistory.Entity != null)
                    {
                        // Hour n reads HourCount(2n+1) and HourCount(2n+2) as its first and second
                        // half: Hour00 uses HourCount1 and HourCount2, Hour23 uses HourCount47 and
                        // HourCount48.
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
                        // Approved days are locked; every other status leaves the row editable.
                        x.CrewHoursStatHistory.IsRowEnable = x.CrewHoursStatHistory.Status != WorkAndRestStatus.Approved ? true : false;
                        // A comment is required when the day has errors and no comment yet. A
                        // null CrewMonthHistory.CrewErrors counts as no errors.
                        x.CrewHoursStatHistory.IsCommentRequired = x.Entity.CrewMonthHistory.CommentCount != 0 || x.Entity.CrewMonthHistory.CrewErrors == null || !x.Entity.CrewMonthHistory.CrewErrors.Any() ? false : true;
                        // Column names are the two-digit hour labels '00' to '23', matching each
                        // property's suffix.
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
                    }
                });

                // The first row supplies the date for the whole dialog, so Refresh expects a
                // non-empty list.
                this.SelectedDate = this.CrewDailyHoursList.FirstOrDefault().CrewMonthHistory.TransactionDate;
                // Going through the property setter, not the field, runs CrewDailyHoursRowChanged
                // for the first row, fetching its errors and broadcasting its selection.
                this.SelectedCrewDailyHours = this.CrewDailyHoursList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup objects:
            if (this._dayComments != null)
            {
                // Clears the last commit payload. Fields here are reset directly, bypassing the
                // property setters, so no property-changed events fire and
                // CrewDailyHoursRowChanged is not triggered.
                this._dayComments.Clear();
                this._dayComments = null;
            }

            if (this._crewDailyHoursList != null)
            {
                // Each child gets its own Cleanup before the reference is dropped.
                this._crewDailyHoursList.Cleanup();
                this._crewDailyHoursList = null;
            }

            if (this._selectedCrewDailyHours != null)
            {
                this._selectedCrewDailyHours.Cleanup();
                this._selectedCrewDailyHours = null;
            }

            if (this._commentHistoryDescriptions != null)
            {
                this._commentHistoryDescriptions.Cleanup();
                this._commentHistoryDescriptions = null;
            }

            if (this._varianceReportList != null)
            {
                this._varianceReportList.Cleanup();
                this._varianceReportList = null;
            }

            // Cleanup Commands:
            this._saveCommand = null;
            // Dropping the cached commands means the next read of a command property builds a new
            // one.
            this._selectedItemChangedCommand = null;
            this._dataTemplateMouseUpCommand = null;

            // base cleanup
            base.Cleanup();
        }
    }
}
