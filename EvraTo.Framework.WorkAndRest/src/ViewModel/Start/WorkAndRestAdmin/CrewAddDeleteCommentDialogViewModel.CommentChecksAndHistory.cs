/*
 * Loads one crew member's work-and-rest day records for a month into a row of 31 day cells, picks
 * a day to select, and checks that flagged days carry comments of at least four characters.
 * RefreshAsync reads the navigation parameters into _selectedMonth, _selectedcell, _vesselId and
 * _wktId and sets the day-29-to-31 visibility flags. It then either loads history through
 * GetMonthlyCommentHistory or builds an empty row. Both paths call InitializDay to fill days
 * without a server record before the row is added to MonthlyComments. CheckForComment and
 * GetCommentForDay read the fields RefreshAsync sets, so they depend on a refresh having run
 * first.
 */
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.WorkAndRest.ViewModel.Data;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;

    public partial class CrewAddDeleteCommentDialogViewModel : BaseNavigationViewModel
    {
        #region Private Methods
        /// <summary>
        /// Checks the are all comments valid.
        /// </summary>
        /// <returns></returns>
        private bool CheckAreAllCommentsValid()
        {
            // Each row is passed to CheckCommentLength, which resets _areAllCommentsValid to true
            // before testing its own days, so the value returned is the one left by the last row
            // checked. When MonthlyComments is null or empty nothing runs, and the field keeps
            // whatever value an earlier call left in it.
            if (MonthlyComments != null && MonthlyComments.Any())
            {
                // ToList is needed because ForEach is a List<T> method; the copy also means the
                // loop walks a snapshot of the rows rather than the observable collection itself.
                MonthlyComments.ToList().ForEach(this.CheckCommentLength);
            }
            return this._areAllCommentsValid;
        }
        /// <summary>
        /// Checks the length of the comment.
        /// </summary>
        /// <param name="monthlyComment">The monthly comment.</param>
        private void CheckCommentLength(MonthCrewErrorsCollectionViewModel monthlyComment)
        {
            // The flag starts true for this row, and the chain of && below short-circuits. After
            // the first day that fails, CheckForCommentIsMandatory is not called for the remaining
            // days and the flag stays false. Days 29 to 31 are tested regardless of the
            // IsDay29Visible to IsDay31Visible flags.
            this._areAllCommentsValid = true;

            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day1);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day2);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day3);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day4);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day5);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day6);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day7);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day8);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day9);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day10);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day11);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day12);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day13);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day14);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day15);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day16);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day17);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day18);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day19);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day20);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day21);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day22);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day23);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day24);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day25);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day26);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day27);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day28);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day29);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day30);
            this._areAllCommentsValid = this._areAllCommentsValid && CheckForCommentIsMandatory(monthlyComment.Day31);
        }

        /// <summary>
        /// Checks the for comment is mandatory.
        /// </summary>
        /// <param name="selectedDate">The selecetd day.</param>
        /// <returns></returns>
        private bool CheckForCommentIsMandatory(CrewMonthHistoryResponseViewModel selectedDate)
        {
            // A day passes when its trimmed comment has at least four characters, or when it does
            // not demand one because IsCommentCount or IsDirty is false. In cells built by
            // GetMonthlyCommentHistory, IsCommentCount holds the server's IsErrorCount. Example: a
            // comment of "ab  " trims to length 2, so a day with IsCommentCount and IsDirty both
            // true fails, while the same day with IsDirty false passes. Unlike the NewComment rule
            // in Initialise, a blank comment here fails when the day is flagged and dirty.
            return (!string.IsNullOrWhiteSpace(selectedDate.Comment) && selectedDate.Comment.Trim().Length >= 4) || (!selectedDate.IsCommentCount || !selectedDate.IsDirty);
        }
        /// <summary>
        /// Gets the comment for day.
        /// </summary>
        /// <param name="transactionComment">The transaction comment.</param>
        /// <param name="wktId">The WKT identifier.</param>
        /// <param name="wrcId">The WRC identifier.</param>
        /// <param name="day">The day.</param>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        private TransactionComments GetCommentForDay(string transactionComment, string wktId, string wrcId, int day, WorkAndRestStatus? status)
        {
            // Builds one comment record for a day of the selected month from the crew details, the
            // selected cell and the seafarer name. A blank or whitespace comment yields IsDeleted
            // true, so a cleared comment is marked as deleted. The date comes from _selectedMonth
            // plus day, so a day past the month's end, such as 30 in a 28-day month, makes the
            // DateTime constructor throw ArgumentOutOfRangeException. A null status becomes the
            // enum's default value.
            TransactionComments transactionComments = new TransactionComments
            {
                RankShortCode = this._crewWorkAndRestDetails.RankShortCode,
                UserName = this.SeafarerName,
                UpdatedOn = DateTime.Today,
                TransactionComment = transactionComment,
                IsDeleted = string.IsNullOrWhiteSpace(transactionComment),
                WktId = wktId,
                WrcId = wrcId,
                RnkId = this._selectedcell.RnkId,
                WrkId = this._selectedcell.WrkId,
                VesId = this._crewWorkAndRestDetails.VesId,
                RgmId = this._selectedcell.RgmId,
                TransactionDate = new DateTime(this._selectedMonth.Year, this._selectedMonth.Month, day),
                Status = status.GetValueOrDefault()
            };
            // VesId set in the initializer from the crew details is overwritten here with the
            // vessel id passed into RefreshAsync, so _vesselId decides the value returned,
            // including when it is null.
            transactionComments.VesId = this._vesselId;
            return transactionComments;
        }

        /// <summary>
        /// Gets the daywise system comments.
        /// </summary>
        /// <returns></returns>
        private async Task GetMonthlyCommentHistory(CrewMonthHistoryRequest selectedcell, CrewWorkHistoryResponse crewDetails)
        {
            // Busy state is added before the call and removed in finally, so the indicator clears
            // on success, on cancellation and on any other exception, which still propagates after
            // the finally block.
            this.AddIsBusy();
            try
            {
                var _dayComments = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);
                CommentHistoryResponse firstRecord = null;
                CrewMonthHistoryResponseViewModel firstComment = null;
                // The current token is released and a new one created before the service call. A
                // cancelled call surfaces as OperationCanceledException, which the catch below
                // swallows, and in that case no new row is added to MonthlyComments and nothing is
                // selected.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                var data = await VMService.DataService.VesselServiceCoreAPI.GetMonthlyCommentHistory(selectedcell, token);
                // selectedcell is checked only after the service call. With no records, the method
                // still goes on to add a row below and lets InitializDay fill every visible day.
                if (selectedcell != null && data != null && data.Any())
                {
                    // Without a WktId from the navigation parameters, the day to select is chosen
                    // by priority among records dated inside the crew's StartDate to EndDate
                    // window: first an error record, then a record with a comment, else the first
                    // record of any date. Example: records on the 3rd (comment only) and the 8th
                    // (error), both inside the window, select the 8th. Lifted comparisons against
                    // a null StartDate, EndDate or TransactionDate are false, so such records
                    // never match and the last fallback applies.
                    if (string.IsNullOrWhiteSpace(this._wktId))
                    {
                        if (data.Any(x => x.IsErrorCount && (x.TransactionDate >= crewDetails.StartDate && x.TransactionDate <= crewDetails.EndDate)))
                        {
                            firstRecord = data.Where(x => x.IsErrorCount && (x.TransactionDate >= crewDetails.StartDate && x.TransactionDate <= crewDetails.EndDate)).FirstOrDefault();
                        }
                        else if (data.Any(x => x.IsCommentCount && (x.TransactionDate >= crewDetails.StartDate && x.TransactionDate <= crewDetails.EndDate)))
                        {
                            firstRecord = data.Where(x => x.IsCommentCount && (x.TransactionDate >= crewDetails.StartDate && x.TransactionDate <= crewDetails.EndDate)).FirstOrDefault();
                        }
                        else
                        {
                            firstRecord = data.FirstOrDefault();
                        }

                        if (firstRecord != null)
                        {
                            // firstComment is a separate view model, not the cell placed in the
                            // row below. It is built with the same flag rules: IsCommentRequired
                            // when the record has an error but no comment, and IsCommentCount
                            // mirroring IsErrorCount. TransactionDate is read with .Value, so a
                            // null date throws here.
                            firstComment = new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { WktId = firstRecord.WktId, TransactionDate = firstRecord.TransactionDate.Value, Status = firstRecord.Status }, this.NavigationContext, false)
                            {
                                IsCommentRequired = !firstRecord.IsCommentCount && firstRecord.IsErrorCount,
                                IsCommentIgnored = (crewDetails.IsActive || firstRecord.TransactionDate.Value <= crewDetails.EndDate) && firstRecord.TransactionDate.Value >= crewDetails.StartDate,
                                IsCommentAvailable = firstRecord.IsCommentCount,
                                IsCommentCount = firstRecord.IsErrorCount
                            };
                        }
                    }
                    else
                    {
                        // With a WktId, the record carrying that id is selected regardless of the
                        // crew window. If none matches, firstComment stays null and no day is
                        // selected after loading.
                        if (data.Any(x => x.WktId == this._wktId))
                        {
                            firstRecord = data.FirstOrDefault(x => x.WktId == this._wktId);
                            if (firstRecord != null)
                            {
                                firstComment = new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { WktId = firstRecord.WktId, TransactionDate = firstRecord.TransactionDate.Value, Status = firstRecord.Status }, this.NavigationContext, false)
                                {
                                    IsCommentRequired = !firstRecord.IsCommentCount && firstRecord.IsErrorCount,
                                    IsCommentIgnored = (crewDetails.IsActive || firstRecord.TransactionDate.Value <= crewDetails.EndDate) && firstRecord.TransactionDate.Value >= crewDetails.StartDate,
                                    IsCommentAvailable = firstRecord.IsCommentCount,
                                    IsCommentCount = firstRecord.IsErrorCount
                                };
                            }
                        }
                    }
                    // Every record becomes a cell in the row, placed by the day of its
                    // TransactionDate, and a null TransactionDate throws at .Value. When two
                    // records share a day, the later one in data overwrites the earlier cell.
                    foreach (var record in data)
                    {
                        int _day = record.TransactionDate.Value.Day;
                        var dayComment = new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { WktId = record.WktId, TransactionDate = record.TransactionDate.Value, Status = record.Status }, this.NavigationContext, false)
                        {
                            // IsCommentIgnored is true when the date is on or after StartDate and
                            // either the crew is active or the date is on or before EndDate.
                            // Example with StartDate on the 10th and EndDate on the 20th: the 15th
                            // gives true, the 5th gives false, and the 25th gives false unless
                            // IsActive is true.
                            IsCommentRequired = !record.IsCommentCount && record.IsErrorCount,
                            IsCommentIgnored = (crewDetails.IsActive || record.TransactionDate.Value <= crewDetails.EndDate) && record.TransactionDate.Value >= crewDetails.StartDate,
                            IsCommentAvailable = record.IsCommentCount,
                            IsCommentCount = record.IsErrorCount
                        };
                        dayComment.SetStartMarkDirty();
                        // DateTime.Day always lies between 1 and 31, so every record lands in
                        // exactly one of the Day1 to Day31 slots.
                        switch (_day)
                        {
                            case 1:
                                _dayComments.Day1 = dayComment;
                                break;
                            case 2:
                                _dayComments.Day2 = dayComment;
                                break;
                            case 3:
                                _dayComments.Day3 = dayComment;
                                break;
                            case 4:
                                _dayComments.Day4 = dayComment;
                                break;
                            case 5:
                                _dayComments.Day5 = dayComment;
                                break;
                            case 6:
                                _dayComments.Day6 = dayComment;
                                break;
                            case 7:
                                _dayComments.Day7 = dayComment;
                                break;
                            case 8:
                                _dayComments.Day8 = dayComment;
                                break;
                            case 9:
                                _dayComments.Day9 = dayComment;
                                break;
                            case 10:
                                _dayComments.Day10 = dayComment;
                                break;
                            case 11:
                                _dayComments.Day11 = dayComment;
                                break;
                            case 12:
                                _dayComments.Day12 = dayComment;
                                break;
                            case 13:
                                _dayComments.Day13 = dayComment;
                                break;
                            case 14:
                                _dayComments.Day14 = dayComment;
                                break;
                            case 15:
                                _dayComments.Day15 = dayComment;
                                break;
                            case 16:
                                _dayComments.Day16 = dayComment;
                                break;
                            case 17:
                                _dayComments.Day17 = dayComment;
                                break;
                            case 18:
                                _dayComments.Day18 = dayComment;
                                break;
                            case 19:
                                _dayComments.Day19 = dayComment;
                                break;
                            case 20:
                                _dayComments.Day20 = dayComment;
                                break;
                            case 21:
                                _dayComments.Day21 = dayComment;
                                break;
                            case 22:
                                _dayComments.Day22 = dayComment;
                                break;
                            case 23:
                                _dayComments.Day23 = dayComment;
                                break;
                            case 24:
                                _dayComments.Day24 = dayComment;
                                break;
                            case 25:
                                _dayComments.Day25 = dayComment;
                                break;
                            case 26:
                                _dayComments.Day26 = dayComment;
                                break;
                            case 27:
                                _dayComments.Day27 = dayComment;
                                break;
                            case 28:
                                _dayComments.Day28 = dayComment;
                                break;
                            case 29:
                                _dayComments.Day29 = dayComment;
                                break;
                            case 30:
                                _dayComments.Day30 = dayComment;
                                break;
                            case 31:
                                _dayComments.Day31 = dayComment;
                                break;
                        }
                    }
                }
                // InitializDay runs after the records are placed, so it changes only cells that
                // received no server record (empty WktId). The finished row is then appended to
                // MonthlyComments.
                this.InitializDay(_dayComments, crewDetails);
                this.MonthlyComments.Add(_dayComments);

                // firstComment is null when data was empty or no record matched the requested
                // WktId, and the row then loads with no day selected. Otherwise selection happens
                // only after the row has been added, and SetStartMarkDirty is called on the copy
                // after SelectItemsChanged has run.
                if (firstComment != null)
                {
                    this.SelectItemsChanged(firstComment);
                    firstComment.SetStartMarkDirty();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Initializs the day.
        /// </summary>
        /// <param name="dayComment">Initializ the MonthCrewErrorsCollectionViewModel based on WorkAndRest Month days.</param>
        private void InitializDay(MonthCrewErrorsCollectionViewModel dayComment, CrewWorkHistoryResponse crewDetails)
        {
            // Days 1 to 28 exist in every month, so they are always initialised. Days 29 to 31 are
            // gated by the visibility flags RefreshAsync sets from DaysInMonth, because
            // CheckForComment builds a DateTime for the day, and a date such as day 30 of February
            // would make the constructor throw ArgumentOutOfRangeException. RefreshAsync therefore
            // has to set the flags before this runs.
            this.CheckForComment(dayComment.Day1, crewDetails, 1);
            this.CheckForComment(dayComment.Day2, crewDetails, 2);
            this.CheckForComment(dayComment.Day3, crewDetails, 3);
            this.CheckForComment(dayComment.Day4, crewDetails, 4);
            this.CheckForComment(dayComment.Day5, crewDetails, 5);
            this.CheckForComment(dayComment.Day6, crewDetails, 6);
            this.CheckForComment(dayComment.Day7, crewDetails, 7);
            this.CheckForComment(dayComment.Day8, crewDetails, 8);
            this.CheckForComment(dayComment.Day9, crewDetails, 9);
            this.CheckForComment(dayComment.Day10, crewDetails, 10);
            this.CheckForComment(dayComment.Day11, crewDetails, 11);
            this.CheckForComment(dayComment.Day12, crewDetails, 12);
            this.CheckForComment(dayComment.Day13, crewDetails, 13);
            this.CheckForComment(dayComment.Day14, crewDetails, 14);
            this.CheckForComment(dayComment.Day15, crewDetails, 15);
            this.CheckForComment(dayComment.Day16, crewDetails, 16);
            this.CheckForComment(dayComment.Day17, crewDetails, 17);
            this.CheckForComment(dayComment.Day18, crewDetails, 18);
            this.CheckForComment(dayComment.Day19, crewDetails, 19);
            this.CheckForComment(dayComment.Day20, crewDetails, 20);
            this.CheckForComment(dayComment.Day21, crewDetails, 21);
            this.CheckForComment(dayComment.Day22, crewDetails, 22);
            this.CheckForComment(dayComment.Day23, crewDetails, 23);
            this.CheckForComment(dayComment.Day24, crewDetails, 24);
            this.CheckForComment(dayComment.Day25, crewDetails, 25);
            this.CheckForComment(dayComment.Day26, crewDetails, 26);
            this.CheckForComment(dayComment.Day27, crewDetails, 27);
            this.CheckForComment(dayComment.Day28, crewDetails, 28);
            if (this.IsDay29Visible)
            {
                this.CheckForComment(dayComment.Day29, crewDetails, 29);
            }
            if (this.IsDay30Visible)
            {
                this.CheckForComment(dayComment.Day30, crewDetails, 30);
            }
            if (this.IsDay31Visible)
            {
                this.CheckForComment(dayComment.Day31, crewDetails, 31);
            }
        }

        /// <summary>
        /// Checks for comment.
        /// </summary>
        /// <param name="selectedDay">The selected day.</param>
        /// <param name="crewDetails"></param>
        /// <param name="day">The day.</param>
        private void CheckForComment(CrewMonthHistoryResponseViewModel selectedDay, CrewWorkHistoryResponse crewDetails, int day)
        {
            // _selectedMonth supplies the year and month, so this depends on RefreshAsync having
            // run. Only cells without a WktId are changed: they get the computed date and the same
            // IsCommentIgnored rule as loaded records, here compared on the date part of StartDate
            // and EndDate. Those dates are read with .Value, so a null StartDate throws
            // InvalidOperationException. A null EndDate throws only when IsActive is false,
            // because || short-circuits past it otherwise.
            DateTime _selectedDate = new DateTime(this._selectedMonth.Year, this._selectedMonth.Month, day);
            if (string.IsNullOrWhiteSpace(selectedDay.WktId))
            {
                selectedDay.IsCommentIgnored = (crewDetails.IsActive || _selectedDate <= crewDetails.EndDate.Value.Date) && _selectedDate >= crewDetails.StartDate.Value.Date;
                selectedDay.TransactionDate = _selectedDate;
                selectedDay.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Determines whether this instance [can clear comment].
        /// </summary>
        /// <returns></returns>
        private bool CanClearComment()
        {
            // Clearing is offered only when there is text to clear and adding comments is allowed;
            // a whitespace-only NewComment counts as nothing to clear.
            return !string.IsNullOrWhiteSpace(this.NewComment) && this.CanAddComment;
        }
        #endregion

        /// <summary>
        /// Clears the comment.
        /// </summary>
        private void ClearComment()
        {
            // Setting an empty string makes CanClearComment false, and the NewComment validation
            // rule reports no error for a blank value.
            this.NewComment = string.Empty;
        }

        #region Overrides
        protected override void Initialise()
        {
            // The collections and the selected cell are created here so that RefreshAsync and
            // GetMonthlyCommentHistory can add to MonthlyComments directly. The history list
            // starts collapsed behind the default message.
            MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>();
            CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();
            SelectedCell = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);
            this.DefaultMessage = "No historical comments.";
            this.IsDefaultMessage = Visibility.Visible;
            this.IsCommentHistoryList = Visibility.Collapsed;

            // The rule returns the message only when NewComment is non-blank, shorter than four
            // characters after trimming, and a day is selected whose IsCommentCount and IsDirty
            // are both true. Every other case returns an empty string, meaning no error. Example:
            // " abc " on a flagged, dirty day trims to length 3 and shows the message, while an
            // empty box does not.
            this.AddPropertyValidation(() => this.NewComment, () => !(string.IsNullOrWhiteSpace(this.NewComment) || this.NewComment.Trim().Length >= 4 || this._selectedDay == null || !this._selectedDay.IsCommentCount || !this._selectedDay.IsDirty) ? string.Format("{0} should be of atleast 4 characters.", "Comments") : string.Empty);
        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // The parameter must be a Dictionary<string, object> holding the keys TransactionDate,
            // SelectedCell, VesselId and WktId. A missing key throws KeyNotFoundException, and a
            // wrong type for the first two throws InvalidCastException. VesselId and WktId go
            // through as, so a value of another type becomes null. A non-dictionary parameter
            // leaves _parameter null, and the first indexer call then throws
            // NullReferenceException.
            var _parameter = parameter as Dictionary<string, object>;
            this._selectedMonth = (DateTime)_parameter["TransactionDate"];
            this._selectedcell = (CrewWorkHistoryResponse)_parameter["SelectedCell"];
            this._vesselId = _parameter["VesselId"] as string;
            this._wktId = _parameter["WktId"] as string;

            int year = this._selectedMonth.Year;
            int month = this._selectedMonth.Month;

            // The request spans the whole selected month, from day 1 to DaysInMonth. For a 28-day
            // February, that is the 1st through the 28th.
            var selectedCrew = new CrewMonthHistoryRequest
            {
                WrkId = _selectedcell.WrkId,
                StartDate = new DateTime(year, month, 1),
                EndDate = new DateTime(year, month, DateTime.DaysInMonth(year, month))
            };

            // The day count is computed again from the request's start date, which falls in the
            // selected month. WorkAndRestMonth takes the abbreviated month name from the current
            // culture, upper-cased, followed by a space and the year.
            int _numberOfMothDays = DateTime.DaysInMonth(selectedCrew.StartDate.Year, selectedCrew.StartDate.Month);
            this.WorkAndRestMonth = selectedCrew.StartDate.ToString("MMM").ToUpper() + " " + selectedCrew.StartDate.Year;

            // This switch only sets flags to true, so a 28-day month matches no case and leaves
            // all three at their prior values. Example: a 30-day month sets IsDay29Visible and
            // IsDay30Visible and leaves IsDay31Visible unchanged.
            switch (_numberOfMothDays)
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
            // Configuration is fetched only when a vessel id was passed, using a freshly created
            // cancellation token. ConfigureAwait(true) resumes on the captured context, so the
            // property updates below run there.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                await this.GetConfigurationDetails(token).ConfigureAwait(true);
            }
            if (this._selectedcell != null)
            {
                this.SeafarerName = string.Format("{0} {1}", this._selectedcell.FirstName, this._selectedcell.Surname);
                this.SeafarerRank = this._selectedcell.RankDescription;
                this.RegimeName = this._selectedcell.RegimeName;

                // When the crew has monthly detail, history is loaded from the service. Otherwise
                // a row with no server records is built, so InitializDay initialises every visible
                // day of it.
                if (this._selectedcell.CrewMonthlyDetail != null && this._selectedcell.CrewMonthlyDetail.Any())
                {
                    await this.GetMonthlyCommentHistory(selectedCrew, this._selectedcell);
                }
                else
                {
                    var _dayComments = new MonthCrewErrorsCollectionViewModel(this.NavigationContext);
                    this.InitializDay(_dayComments, this._selectedcell);
                    this.MonthlyComments.Add(_dayComments);
                    // In the empty case, the day to select is the later of the crew's StartDate
                    // and the 1st of the selected month. Example: a StartDate on the 12th of the
                    // selected month gives the 12th, while a StartDate in an earlier month gives
                    // the 1st. StartDate is read with .Value, so a null StartDate throws
                    // InvalidOperationException.
                    CrewMonthHistoryResponseViewModel firstComment = new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse { WrkId = this._selectedcell.WrkId, TransactionDate = this._selectedcell.StartDate.Value <= new DateTime(this._selectedMonth.Year, this._selectedMonth.Month, 1) ? new DateTime(this._selectedMonth.Year, this._selectedMonth.Month, 1) : this._selectedcell.StartDate.Value }, this.NavigationContext);
                    this.SelectItemsChanged(firstComment);
                }
            }
        }
        #endregion
    }
}
