/*
 * Drives a dialog that shows and edits the comment attached to one crew member's work-and-rest day
 * record. RefreshAsync unpacks the navigation parameters, reads a vessel configuration flag and a
 * security permission to decide whether comments may be removed, then loads existing comments;
 * only after that do NewComment edits count as changes. Adding a comment replaces the displayed
 * list with the single new entry and saves it either as a comment on the existing record or, when
 * the record has no id or no recorded hours, as a whole day record with zeroed hours. Outcomes are
 * reported through alerts and Messenger broadcasts; SaveComment closes the dialog whatever the
 * result, while SaveWorkAndRest closes it only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class CrewAddCommentDialogViewModel : BaseNavigationViewModel
    {
        #region "Private Members"
        /// <summary>
        /// Vessel configuration value read in GetConfigurationDetails; it is OR-ed with the module
        /// security permission to set CanDeleteComment.
        /// </summary>
        private bool _workAndRestApplicableForAll;
        /// <summary>
        /// The day record passed in under "CrewDetails"; it supplies the ids, date, hour slots,
        /// errors and status that adding, saving and deleting use. Cleanup drops it.
        /// </summary>
        private CrewMonthHistoryResponse _crewWorkAndRestDetails = null;
        /// <summary>
        /// Stays false while RefreshAsync fills in loaded values, so NewComment assignments made
        /// during loading do not mark the navigation context dirty. It is set true once loading
        /// ends and is never set back to false.
        /// </summary>
        private bool _isInitialLoad;
        private string _defaultMessage;
        private string _seafarerName;
        private string _rank;
        private string _regime;
        private DateTime _date;
        /// <summary>
        /// After a comment is added this holds only that comment, because AddCommentList clears it
        /// first.
        /// </summary>
        private SpecialisedObservableCollection<TransactionComments> _commentHistoryList;
        private string _newComment;
        private bool _isDefaultMessage;
        private bool _isCommentHistoryList;
        private bool _canDeleteComment;
        private bool _isCommentRequired;
        private RelayCommand _addCommand;
        private RelayCommand<TransactionComments> _deleteNoteCommand;
        private RelayCommand _clearCommentCommand;

        #endregion

        #region "Public Properties"

        public string DefaultMessage
        {
            get { return _defaultMessage; }
            set { Set(() => DefaultMessage, ref _defaultMessage, value); }
        }

        public string SeafarerName
        {
            get { return _seafarerName; }
            set { Set(() => SeafarerName, ref _seafarerName, value); }
        }

        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public string Regime
        {
            get { return _regime; }
            set { Set(() => Regime, ref _regime, value); }
        }

        public DateTime Date
        {
            get { return _date; }
            set { Set(() => Date, ref _date, value); }
        }

        public SpecialisedObservableCollection<TransactionComments> CommentHistoryList
        {
            get { return _commentHistoryList; }
            set { Set(() => CommentHistoryList, ref _commentHistoryList, value); }
        }

        public string NewComment
        {
            get { return _newComment; }
            set
            {
                // Set returns true only when the value actually changes, and _isInitialLoad must
                // also be true, so only real edits after loading mark the context dirty. For
                // example, prefilling the first loaded comment leaves the dirty flag alone, while
                // typing afterwards sets it.
                if (Set(() => NewComment, ref _newComment, value) && _isInitialLoad)
                {
                    AddIsDirty();
                }
                // Runs on every assignment, changed or not, so Add and Clear re-evaluate their
                // CanExecute checks, both of which read NewComment.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// IsDefaultMessage and IsCommentHistoryList are toggled as a pair: the empty-history text
        /// shows until comments load or one is added, and then the list shows instead.
        /// </summary>
        public bool IsDefaultMessage
        {
            get { return _isDefaultMessage; }
            set { Set(() => IsDefaultMessage, ref _isDefaultMessage, value); }
        }

        public bool IsCommentHistoryList
        {
            get { return _isCommentHistoryList; }
            set { Set(() => IsCommentHistoryList, ref _isCommentHistoryList, value); }
        }

        /// <summary>
        /// Assigned in RefreshAsync from the permission and the vessel flag; it also gates
        /// ClearCommentCommand and feeds IsCommentRequired.
        /// </summary>
        public bool CanDeleteComment
        {
            get { return _canDeleteComment; }
            set { Set(() => CanDeleteComment, ref _canDeleteComment, value); }
        }

        /// <summary>
        /// When true, validation enforces the minimum length and AddCommand needs non-blank text.
        /// </summary>
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set { Set(() => IsCommentRequired, ref _isCommentRequired, value); }
        }

        public RelayCommand AddCommand
        {
            // Commands are created lazily on first access; Cleanup nulls the fields, so a later
            // access builds a new instance.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddCommentList, CanAddCommentList)); }
        }

        public RelayCommand<TransactionComments> DeleteNoteCommand
        {
            // No CanExecute predicate is given, so delete is always enabled; the
            // at-least-one-comment rule is checked inside DeleteNote instead.
            get { return _deleteNoteCommand ?? (_deleteNoteCommand = new RelayCommand<TransactionComments>(DeleteNote)); }
        }

        public RelayCommand ClearCommentCommand
        {
            get { return _clearCommentCommand ?? (_clearCommentCommand = new RelayCommand(ClearComment, CanClearComment)); }
        }

        #endregion

        #region "Constructor"

        public CrewAddCommentDialogViewModel() : base("Comments", "Comments", null)
        {
            // Sample values appear only in a designer; at runtime the constructor sets nothing,
            // and state comes from Initialise and RefreshAsync.
            if (IsInDesignMode)
            {
                NewComment = "Engine broke down.";
                Rank = "Chief Enginner";
                Regime = "ILO Rest";
                SeafarerName = "Doe  John";

                CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();
                CommentHistoryList.Add(new TransactionComments() { RankShortCode = "Ch. Engg.", TransactionComment = "Test comment", UpdatedOn = DateTime.Today });
            }
        }
        #endregion

        #region Initialize

        protected override void Initialise()
        {
            // Starts with the empty-history message visible and the list hidden;
            // GetCrewHoursComments or AddCommentList flip both flags once there is a comment.
            DefaultMessage = "No historical comments.";
            IsDefaultMessage = true;
            IsCommentHistoryList = false;

            // Reports an error only when the trimmed comment is non-blank, shorter than four
            // characters and IsCommentRequired is true. For example, " ab " trims to "ab" (length
            // 2) and gets the message, while an empty or all-space comment passes this rule.
            AddPropertyValidation(() => NewComment, () => !string.IsNullOrWhiteSpace(NewComment) && NewComment.Trim().Length < 4 && IsCommentRequired
                                                            ? string.Format("{0} should be of atleast 4 characters.", "Comment")
                                                            : string.Empty);
        }

        #endregion

        #region Refresh Section

        public async override Task RefreshAsync(object parameter)
        {
            // Expects a Dictionary<string, object> carrying "SeafarerName" and "CrewDetails"; any
            // other parameter type leaves the view model unchanged.
            Dictionary<string, object> _parameter = parameter as Dictionary<string, object>;
            if (_parameter != null)
            {
                SeafarerName = _parameter["SeafarerName"] as string;
                // This is a direct cast, so the "CrewDetails" value must be a
                // CrewMonthHistoryResponse; a missing key makes the dictionary indexer throw
                // KeyNotFoundException.
                _crewWorkAndRestDetails = (CrewMonthHistoryResponse)_parameter["CrewDetails"];

                // A comment becomes mandatory only when the record carries at least one crew error
                // and CanDeleteComment is true; this reads the value CanDeleteComment holds before
                // it is reassigned further down in this method.
                IsCommentRequired = (_crewWorkAndRestDetails.CrewErrors != null && _crewWorkAndRestDetails.CrewErrors.Any()) && CanDeleteComment ? true : false;

                Rank = _crewWorkAndRestDetails.RankDescription;
                Regime = _crewWorkAndRestDetails.RegimeName;
                Date = _crewWorkAndRestDetails.TransactionDate;

                if (_crewWorkAndRestDetails != null && !string.IsNullOrWhiteSpace(_crewWorkAndRestDetails.VesId))
                {
                    // Discards the current cancellation token and creates a fresh one for the
                    // configuration request.
                    ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    // Awaited before the permission line so that _workAndRestApplicableForAll is
                    // current when CanDeleteComment is computed.
                    await GetConfigurationDetails(token);
                }

                // True when the module permission for the given key is granted or the vessel flag
                // is set; the ternary only returns that OR result.
                this.CanDeleteComment = VMService.ModuleService.GetSecurityKey("WorkAndRest", "2D22AEE0-D022-42FB-9C4B-62A5093A374D").Permission || _workAndRestApplicableForAll ? true : false;

                // Load Existing Notes
                if (_crewWorkAndRestDetails != null && !string.IsNullOrWhiteSpace(_crewWorkAndRestDetails.WktId))
                {
                    // Comments can exist only for a record that has a WktId; this call sets
                    // _isInitialLoad itself once loading finishes.
                    await GetCrewHoursComments(_crewWorkAndRestDetails);
                }
                else
                {
                    // With no WktId there is nothing to load, so edits count as changes straight
                    // away.
                    _isInitialLoad = true;
                }
            }
        }

        /// <summary>
        /// This method fetches the vessel configuration section
        /// </summary>
        /// <param name="token">Cancellation token for the request</param>
        /// <returns>Sets whether work and rest can be managed for all crew</returns>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Reset first, so a cancelled or empty request leaves the flag false rather than
            // keeping a value from an earlier refresh.
            _workAndRestApplicableForAll = false;
            List<VesselSpecificAttribute> result = null;
            // Only the manage-crew attribute is requested.
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.Config_WorkAndRestManageCrew);

            // Raises the busy indicator around the call; the finally block removes it even when
            // the request is cancelled or throws.
            AddIsBusy();
            try
            {
                // Cancellation is swallowed, which leaves result null and the flag false; other
                // exceptions propagate to RefreshAsync.
                result = await VMService.DataService.VesselServiceCoreAPI
                        .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                        {
                            VesselId = _crewWorkAndRestDetails.VesId,
                            AttributeType = request
                        }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                if (result != null && result.Any())
                {
                    // Matches the returned attribute by the lookup code derived from the same enum
                    // member that was requested.
                    if (result.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Config_WorkAndRestManageCrew)))
                    {
                        var manageCrew = result.Where(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Config_WorkAndRestManageCrew)).FirstOrDefault();
                        // A missing entry or a null ValueBit counts as false.
                        _workAndRestApplicableForAll = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                    }
                }
            }
        }

        #endregion

        #region "Commands"

        /// <summary>
        /// Called from NewComment's setter so button states follow typing; reading AddCommand or
        /// ClearCommentCommand here creates them if they do not exist yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Direct raise Command Changes
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommentCommand != null)
            {
                ClearCommentCommand.RaiseCanExecuteChanged();
            }
        }

        #region "Comments Section"
        /// <summary>
        /// This method fetches the List of comments added to the WorkAndRestSelectedCrew
        /// </summary>
        /// <param name="selectedCrewMonthHistory">WorkAndRestSelectedCrew object from which the WktID is fetched to ge the list of notes</param>
        private async Task GetCrewHoursComments(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            // Starts as an empty list, so a cancelled request leaves nothing to show and the
            // default message stays visible.
            List<TransactionComments> data = new List<TransactionComments>();

            // Each service call swaps in a fresh cancellation token before it starts.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // Comments are fetched by the record's WktId.
                data = await VMService.DataService.VesselServiceCoreAPI
                    .GetTransactionComments(selectedCrewMonthHistory.WktId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (selectedCrewMonthHistory != null && data != null && data.Any())
            {
                IsDefaultMessage = false;
                IsCommentHistoryList = true;

                // A new collection replaces the old one instead of appending, so repeated
                // refreshes do not duplicate entries.
                CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();
                CommentHistoryList.AddRange(data);
                // Prefills the edit box with the first comment's text. Because _isInitialLoad is
                // still false, this does not mark the context dirty, but it does re-run
                // RaiseCommandChanges.
                NewComment = CommentHistoryList.FirstOrDefault().TransactionComment;
            }

            // Set whether or not comments came back, which turns on dirty tracking for later
            // edits.
            _isInitialLoad = true;
        }

        /// <summary>
        /// This method deletes the comment on confirmation
        /// </summary>
        /// <param name="selectedNote">Selected comment item</param>
        private void DeleteNote(TransactionComments selectedNote)
        {
            // Deleting the last remaining comment is refused unless the record's status is
            // Pending. For example, a non-Pending record with two comments gets the confirm
            // dialog, while one with a single comment gets the alert and nothing is deleted.
            if (_crewWorkAndRestDetails.Status != WorkAndRestStatus.Pending && CommentHistoryList.Count == 1)
            {
                VMService.DialogService.Alert("At least one comment is required.");
            }
            else
            {
                // Confirmation is asynchronous through the Closed callback; nothing changes until
                // the user answers.
                DialogParameters m = new DialogParameters
                {
                    Content = "Do you want do delete comment?",
                    CancelButtonContent = "No",
                    Header = "Delete Comment",
                    OkButtonContent = "Yes",
                    Closed = delegate (bool? value)
                    {
                        // value is a bool?, so a dialog closed with null or false does nothing.
                        if (value == true)
                        {
                            // The note is flagged only once the user answers Yes.
                            selectedNote.IsDeleted = true;
                            // Not awaited. With isDelete set to true, SaveComment removes the note
                            // from the list only when the save reports success; otherwise the note
                            // stays in the list with IsDeleted already set.
                            Task scom = SaveComment(selectedNote, "Comment deleted successfully.", "Comment deletion failed.",true);
                        }
                    }
                };
                VMService.DialogService.Confirm(m);
            }
        }

        /// <summary>
        /// This method determines wheather the add comment command can be executed or not
        /// </summary>
        /// <returns>Returns tru/false accordingly</returns>
        private bool CanAddCommentList()
        {
            // Both branches require a loaded record, a navigation context and IsDirty, which here
            // only NewComment edits after loading set; when a comment is required, the text must
            // also be non-blank. For example, if the user types and then clears the box, the
            // context is dirty but the text is blank, so a required comment disables Add while an
            // optional one leaves it enabled.
            return IsCommentRequired ? !string.IsNullOrWhiteSpace(NewComment) && _crewWorkAndRestDetails != null && NavigationContext != null && NavigationContext.IsDirty
                                                : _crewWorkAndRestDetails != null && NavigationContext != null && NavigationContext.IsDirty ? true : false;
        }

        /// <summary>
        /// This method adds the comment to the list
        /// </summary>
        private void AddCommentList()
        {
            // Runs the registered property validations, including the four-character rule; on
            // failure nothing is built or saved.
            if (!Validate())
            {
                return;
            }

            // The first comment added to an empty history switches the display from the default
            // message to the list.
            if (!IsCommentHistoryList)
            {
                IsDefaultMessage = false;
                IsCommentHistoryList = true;
            }

            // The new entry copies ids and the date from the record; UpdatedOn is today's date
            // without a time, and UserName is the seafarer name shown in the dialog. A blank
            // NewComment produces an entry flagged IsDeleted, and WrcId comes from the first
            // existing history entry, or is null when there is none.
            TransactionComments comment = new TransactionComments
            {
                RankShortCode = _crewWorkAndRestDetails.RankShortCode,
                TransactionDate = _crewWorkAndRestDetails.TransactionDate,
                UserName = this.SeafarerName,
                UpdatedOn = DateTime.Today,
                TransactionComment = NewComment.Trim(),
                WktId = _crewWorkAndRestDetails.WktId,
                RnkId = _crewWorkAndRestDetails.RnkId,
                IsDeleted = string.IsNullOrWhiteSpace(NewComment) ? true : false,
                WrcId = CommentHistoryList != null && CommentHistoryList.FirstOrDefault() != null
                                ? CommentHistoryList.FirstOrDefault().WrcId : null
            };

            // Either way the list ends up holding just this comment and the edit box is emptied;
            // clearing NewComment after loading marks the context dirty again and re-evaluates the
            // commands.
            if (CommentHistoryList == null)
            {
                CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();
                CommentHistoryList.Add(comment);
                NewComment = string.Empty;
            }
            else
            {
                CommentHistoryList.Clear();
                CommentHistoryList.Add(comment);
                NewComment = string.Empty;
            }

            // A comment-only save needs an existing record id and at least one non-zero hour slot;
            // otherwise the whole day record is saved with zero hours. For example, WktId set but
            // all 48 slots at 0 leads to SaveWorkAndRest.
            if (!string.IsNullOrWhiteSpace(_crewWorkAndRestDetails.WktId) && CheckForBlankHours())
            {
                // Not awaited, so this method returns while the save is still running; the save
                // handles its own busy state, alerts and closing.
                Task sc = SaveComment(comment, "Comments saved successfully.", "Comments saved failed.",false);
            }
            else
            {
                // Also not awaited; SaveWorkAndRest receives the comment just built, which is also
                // the only entry in CommentHistoryList.
                Task sc = SaveWorkAndRest(comment);
            }
        }

        /// <summary>
        /// This method saves the comment to database
        /// </summary>
        /// <param name="comment">Comment text interface object</param>
        /// <param name="successMessage">Alert message to be displayed</param>
        /// <param name="failedMessage">Error Message to be displayed</param>
        private async Task SaveComment(TransactionComments comment, string successMessage, string failedMessage, bool isDelete)
        {
            // Passed unchanged to SaveTransactionComment as false.
            bool refetchParameter = false;
            UpdateResponse<TransactionComments> saveComment = new UpdateResponse<TransactionComments>();

            // Busy is raised before the token swap, and the finally block removes it.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                // On cancellation, saveComment keeps the response instance created above.
                saveComment = await VMService.DataService.VesselServiceCoreAPI
                                .SaveTransactionComment(comment, refetchParameter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success means a non-null response whose Result is null; a response carrying a Result
            // is treated as a failure.
            if (saveComment != null && saveComment.Result == null)
            {
                if (isDelete)
                {
                    // For deletions, the entry leaves the local list only after a successful save.
                    CommentHistoryList.Remove(comment);
                }
                
                VMService.DialogService.AlertOnUI(MessageType.Success, successMessage); 
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, failedMessage);

            // Broadcasts a copy of the list under "CommentAdded" after every outcome, deletions
            // included.
            Messenger.Default.Send(CommentHistoryList.ToList(), "CommentAdded");

            // Closes the dialog whether the save succeeded or failed.
            CloseAfterSave();
        }
        #endregion "Comments Section"

        /// <summary>
        /// This method saves the work and rest for blank hours
        /// </summary>
        /// <param name="newComment">New comment added</param>
        private async Task SaveWorkAndRest(TransactionComments newComment)
        {
            // Without a record or a vessel id the method does nothing: no save, no alert, and the
            // dialog stays open.
            if (_crewWorkAndRestDetails != null && !string.IsNullOrWhiteSpace(_crewWorkAndRestDetails.VesId))
            {
                // First of two busy counts. The explicit RemoveIsBusy in each outcome branch below
                // balances this one, while the finally block balances the second.
                this.AddIsBusy();
                // Builds one record for the same day with all 48 hour slots set to 0, carrying the
                // current comment list and the original record's ids, date, watch flag, errors and
                // approved date.
                SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail
                {
                    CrewMonthHistory = new List<CrewMonthHistoryResponse>() 
                    {
                        new CrewMonthHistoryResponse
                        {
                            ApprovedDate = _crewWorkAndRestDetails.ApprovedDate,
                            Comment = newComment.TransactionComment,
                            Comments = CommentHistoryList.ToList(),
                            CrewErrors = _crewWorkAndRestDetails.CrewErrors,
                            HourCount1 = 0,
                            HourCount2 = 0,
                            HourCount3 = 0,
                            HourCount4 = 0,
                            HourCount5 = 0,
                            HourCount6 = 0,
                            HourCount7 = 0,
                            HourCount8 = 0,
                            HourCount9 = 0,
                            HourCount10 = 0,
                            HourCount11 = 0,
                            HourCount12 = 0,
                            HourCount13 = 0,
                            HourCount14 = 0,
                            HourCount15 = 0,
                            HourCount16 = 0,
                            HourCount17 = 0,
                            HourCount18 = 0,
                            HourCount19 = 0,
                            HourCount20 = 0,
                            HourCount21 = 0,
                            HourCount22 = 0,
                            HourCount23 = 0,
                            HourCount24 = 0,
                            HourCount25 = 0,
                            HourCount26 = 0,
                            HourCount27 = 0,
                            HourCount28 = 0,
                            HourCount29 = 0,
                            HourCount30 = 0,
                            HourCount31 = 0,
                            HourCount32 = 0,
                            HourCount33 = 0,
                            HourCount34 = 0,
                            HourCount35 = 0,
                            HourCount36 = 0,
                            HourCount37 = 0,
                            HourCount38 = 0,
                            HourCount39 = 0,
                            HourCount40 = 0,
                            HourCount41 = 0,
                            HourCount42 = 0,
                            HourCount43 = 0,
                            HourCount44 = 0,
                            HourCount45 = 0,
                            HourCount46 = 0,
                            HourCount47 = 0,
                            HourCount48 = 0,
                            IsWatch = _crewWorkAndRestDetails.IsWatch,
                            TransactionDate = _crewWorkAndRestDetails.TransactionDate,
                            RgmId = _crewWorkAndRestDetails.RgmId,
                            VesId = _crewWorkAndRestDetails.VesId,
                            WrkId = _crewWorkAndRestDetails.WrkId,
                            WktId = _crewWorkAndRestDetails.WktId
                        }
                    }
                };

                // A non-blank comment sends the record as Pending; a blank one leaves Status at
                // its default.
                if (!string.IsNullOrWhiteSpace(newComment.TransactionComment))
                {
                    saveCrewWorkHours.CrewMonthHistory.FirstOrDefault().Status = WorkAndRestStatus.Pending;
                }

                if (saveCrewWorkHours.CrewMonthHistory.Any())
                {
                    // Asks for the saved data back, which is used below to find the updated day
                    // record.
                    bool refetchParameter = true;
                    UpdateResponse<SaveHoursDetail> saveCrewHoursStatus = new UpdateResponse<SaveHoursDetail>();
                    this.AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    try
                    {
                        saveCrewHoursStatus = await VMService.DataService.VesselServiceCoreAPI
                                .SaveCrewMonthHistory(saveCrewWorkHours, refetchParameter, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Success means a response exists and it either carries no Result or its
                    // Result reports no IncorrectWorkAndRestDetail.
                    if (saveCrewHoursStatus != null && (saveCrewHoursStatus.Result == null || saveCrewHoursStatus.Result.IncorrectWorkAndRestDetail == null))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Comments saved successfully.");
                        // Sends the returned record whose TransactionDate equals this day's date,
                        // or null when none came back, under "CommentAddedForBlankHours".
                        Messenger.Default.Send(saveCrewHoursStatus.Result != null && saveCrewHoursStatus.Result.CrewMonthHistory != null
                                                    ? saveCrewHoursStatus.Result.CrewMonthHistory.FirstOrDefault(x => x.TransactionDate == _crewWorkAndRestDetails.TransactionDate)
                                                    : null, "CommentAddedForBlankHours");
                        this.RemoveIsBusy();
                        // The dialog closes only on success; on failure it stays open with the
                        // error alert.
                        CloseAfterSave();
                    }
                    else
                    {
                        this.RemoveIsBusy();
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Comments saved failed.");
                    }
                }
                else
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// This method checks for blank hours
        /// </summary>
        /// <returns>Returns true - when hours are recorded in the selected sheet, false - for blank hours</returns>
        private bool CheckForBlankHours()
        {
            // Despite the name, this returns true when any of the 48 hour slots is non-zero: the
            // negated AND covers slots 1 to 47, and the OR adds slot 48. For example, all slots at
            // 0 gives false, and only slot 48 at 1 gives true.
            return !(_crewWorkAndRestDetails.HourCount1 == 0 &&
                            _crewWorkAndRestDetails.HourCount2 == 0 &&
                                _crewWorkAndRestDetails.HourCount3 == 0 &&
                                    _crewWorkAndRestDetails.HourCount4 == 0 &&
                                        _crewWorkAndRestDetails.HourCount5 == 0 &&
                                            _crewWorkAndRestDetails.HourCount6 == 0 &&
                                                _crewWorkAndRestDetails.HourCount7 == 0 &&
                                                    _crewWorkAndRestDetails.HourCount8 == 0 &&
                                                        _crewWorkAndRestDetails.HourCount9 == 0 &&
                                                            _crewWorkAndRestDetails.HourCount10 == 0 &&
                                                                _crewWorkAndRestDetails.HourCount11 == 0 &&
                                                                    _crewWorkAndRestDetails.HourCount12 == 0 &&
                                                                        _crewWorkAndRestDetails.HourCount13 == 0 &&
                                                                            _crewWorkAndRestDetails.HourCount14 == 0 &&
                                                                                _crewWorkAndRestDetails.HourCount15 == 0 &&
                                                                                    _crewWorkAndRestDetails.HourCount16 == 0 &&
                                                                                        _crewWorkAndRestDetails.HourCount17 == 0 &&
                                                                                            _crewWorkAndRestDetails.HourCount18 == 0 &&
                                                                                                _crewWorkAndRestDetails.HourCount19 == 0 &&
                                                                                                    _crewWorkAndRestDetails.HourCount20 == 0 &&
                                                                                                        _crewWorkAndRestDetails.HourCount21 == 0 &&
                                                                                                            _crewWorkAndRestDetails.HourCount22 == 0 &&
                                                                                                                _crewWorkAndRestDetails.HourCount23 == 0 &&
                                                                                                                    _crewWorkAndRestDetails.HourCount24 == 0 &&
                                                                                                                        _crewWorkAndRestDetails.HourCount25 == 0 &&
                                                                                                                            _crewWorkAndRestDetails.HourCount26 == 0 &&
                                                                                                                                _crewWorkAndRestDetails.HourCount27 == 0 &&
                                                                                                                                    _crewWorkAndRestDetails.HourCount28 == 0 &&
                                                                                                                                        _crewWorkAndRestDetails.HourCount29 == 0 &&
                                                                                                                                            _crewWorkAndRestDetails.HourCount30 == 0 &&
                                                                                                                                                _crewWorkAndRestDetails.HourCount31 == 0 &&
                                                                                                                                                    _crewWorkAndRestDetails.HourCount32 == 0 &&
                                                                                                                                                        _crewWorkAndRestDetails.HourCount33 == 0 &&
                                                                                                                                                            _crewWorkAndRestDetails.HourCount34 == 0 &&
                                                                                                                                                                _crewWorkAndRestDetails.HourCount35 == 0 &&
                                                                                                                                                                    _crewWorkAndRestDetails.HourCount36 == 0 &&
                                                                                                                                                                        _crewWorkAndRestDetails.HourCount37 == 0 &&
                                                                                                                                                                            _crewWorkAndRestDetails.HourCount38 == 0 &&
                                                                                                                                                                                _crewWorkAndRestDetails.HourCount39 == 0 &&
                                                                                                                                                                                    _crewWorkAndRestDetails.HourCount40 == 0 &&
                                                                                                                                                                                        _crewWorkAndRestDetails.HourCount41 == 0 &&
                                                                                                                                                                                            _crewWorkAndRestDetails.HourCount42 == 0 &&
                                                                                                                                                                                                _crewWorkAndRestDetails.HourCount43 == 0 &&
                                                                                                                                                                                                    _crewWorkAndRestDetails.HourCount44 == 0 &&
                                                                                                                                                                                                        _crewWorkAndRestDetails.HourCount45 == 0 &&
                                                                                                                                                                                                            _crewWorkAndRestDetails.HourCount46 == 0 &&
                                                                                                                                                                                                                _crewWorkAndRestDetails.HourCount47 == 0) || _crewWorkAndRestDetails.HourCount48 != 0;
        }
        #endregion "Commands"

        /// <summary>
        /// This method determines wheather the clear comments command can be executed
        /// </summary>
        /// <returns>True when a comment is entered and comments can be deleted</returns>
        private bool CanClearComment()
        {
            // Clearing requires non-blank text and delete rights.
            return !string.IsNullOrWhiteSpace(NewComment) && CanDeleteComment;
        }

        /// <summary>
        /// This method clears the NewComment property
        /// </summary>
        private void ClearComment()
        {
            // Goes through the setter, so after loading it marks the context dirty and refreshes
            // both commands.
            NewComment = string.Empty;
        }

        /// <summary>
        /// Releases the comment collection, the record and the lazily created commands before the
        /// base cleanup; accessing a command afterwards creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (CommentHistoryList != null)
            {
                // Lets the collection run its own cleanup before the reference is dropped.
                CommentHistoryList.Cleanup();
                CommentHistoryList = null;
            }
            if (_crewWorkAndRestDetails != null)
            {
                _crewWorkAndRestDetails = null;
            }
            _addCommand = null;
            _deleteNoteCommand = null;
            _clearCommentCommand = null;

            base.Cleanup();
        }
    }
}
