/*
 * Shows and edits the comment history for one crew member's work-and-rest month record. Refresh
 * fetches the comments for the record's WktId and appends them to an observable list. It also
 * chooses the text for the editable comment and switches between an empty-state message and the
 * list. Every change to that comment is broadcast, together with the record, on the "CommentAdded"
 * messenger token. Deleting a comment needs a confirm dialog, after which an async save call
 * removes it, while Reset empties the list and Cleanup drops the list, the record and the cached
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel.DataAnnotations;


namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class CommitErrorsCommentHistoryViewModel : BaseDetailsViewModel<CrewMonthHistoryResponseViewModel>
    {
        #region properties

        /// <summary>
        /// Created by Refresh when null and only ever appended to there; Reset and Cleanup are the
        /// places that empty or drop it.
        /// </summary>
        private SpecialisedObservableCollection<TransactionComments> _commentHistoryList;
        private string _defaultMessage;
        private bool _isDefaultMessage;
        private bool _isErrorDescription;
        private string _newAddedComment;
        private bool _canDeleteComment;
        private DateTime _transactionDate;
        private bool _isCrewNameVisible;
        /// <summary>
        /// Holds the same object that was passed to Refresh; DeleteNote reads its Status and a
        /// successful delete blanks its NewComment.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _hoursStatus;

        public SpecialisedObservableCollection<TransactionComments> CommentHistoryList
        {
            get { return _commentHistoryList; }
            set { Set(() => CommentHistoryList, ref _commentHistoryList, value); }
        }

        public string DefaultMessage
        {
            get { return _defaultMessage; }
            set { Set(() => DefaultMessage, ref _defaultMessage, value); }
        }

        public bool IsDefaultMessage
        {
            get { return _isDefaultMessage; }
            set { Set(() => IsDefaultMessage, ref _isDefaultMessage, value); }
        }
        public bool IsErrorDescription
        {
            get { return _isErrorDescription; }
            set { Set(() => IsErrorDescription, ref _isErrorDescription, value); }
        }
        public string NewAddedComment
        {
            get { return _newAddedComment; }
            set
            {
                // Set returns true only when the value actually changed, so the message goes out
                // once per real change, including the assignments made by Refresh and by the
                // design-time constructor.
                if (Set(() => NewAddedComment, ref _newAddedComment, value))
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    // Receivers of "CommentAdded" look up the record and the text by these two
                    // keys.
                    data.Add("CrewMonthHistoryParameter", Entity);
                    data.Add("Comment", NewAddedComment);


                    Messenger.Default.Send<Dictionary<string, object>>(data, "CommentAdded");
                }
            }
        }
        public bool CanDeleteComment
        {
            get { return _canDeleteComment; }
            set { Set(() => CanDeleteComment, ref _canDeleteComment, value); }
        }
        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { Set(() => TransactionDate, ref _transactionDate, value); }
        }
        public bool IsCrewNameVisible
        {
            get { return _isCrewNameVisible; }
            set { Set(() => IsCrewNameVisible, ref _isCrewNameVisible, value); }
        }
        public CrewMonthHistoryResponseViewModel HoursStatus
        {
            get { return _hoursStatus; }
            set { Set(() => HoursStatus, ref _hoursStatus, value); }
        }
        #endregion

        #region constructors

        public CommitErrorsCommentHistoryViewModel(INavigationContext context, bool isVisible, bool canDeleteComment, bool isCrewNameVisible)
        : base(context, "Show error descriptions", "Hide error descriptions")
        {
            IsVisible = isVisible;
            CanDeleteComment = canDeleteComment;
            IsDefaultMessage = true;
            IsErrorDescription = false;
            DefaultMessage = "No historical comments.";
            IsCrewNameVisible = isCrewNameVisible;
            // Yields an error only for non-blank text shorter than 4 characters after trimming: "
            // ab " trims to "ab" (length 2) and fails, "abcd" passes, and empty or whitespace-only
            // text raises no error.
            AddPropertyValidation(() => NewAddedComment, () => !string.IsNullOrWhiteSpace(NewAddedComment) && NewAddedComment.Trim().Length < 4 ? $"{ "Comment" } should be of atleast 4 characters." : string.Empty);
        }

        /// <summary>
        /// Parameterless constructor for the designer; the sample data is filled in only when
        /// IsInDesignMode is true.
        /// </summary>
        public CommitErrorsCommentHistoryViewModel()
          : base(NavigationContext.DesignContext())
        {
            // Designtime code
            if (IsInDesignMode)
            {
                IsDefaultMessage = false;
                DefaultMessage = "Click on warning icon to get more information.";
                IsErrorDescription = true;
                CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();
                CommentHistoryList.Add(new TransactionComments() { TransactionComment = "Overtime Due to Major Engine Breakdown", UpdatedOn = new DateTime(2017, 5, 2) });
                CommentHistoryList.Add(new TransactionComments() { TransactionComment = "Approved", UpdatedOn = new DateTime(2017, 5, 5) });
                this.TransactionDate = DateTime.Now;
                this.NewAddedComment = "Test Comments";
            }
        }

        #endregion

        #region Command

        private RelayCommand<TransactionComments> _deleteNoteCommand;
        public RelayCommand<TransactionComments> DeleteNoteCommand
        {
            // Built on first access and cached; Cleanup nulls the field, so a later access builds
            // a fresh command.
            get { return _deleteNoteCommand ?? (_deleteNoteCommand = new RelayCommand<TransactionComments>(DeleteNote)); }
        }

        #endregion Command

        #region Methods

        /// <summary>
        /// Swaps in a new cancellation token around the save call and keeps the busy indicator
        /// raised until it finishes or is cancelled.
        /// </summary>
        private async Task DeleteComment(TransactionComments comment)
        {
            var saveComment = new UpdateResponse<TransactionComments>();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                saveComment = await VMService.DataService.VesselServiceCoreAPI.SaveTransactionComment(comment, false, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A response whose Result is null counts as success: the item leaves the visible list
            // and the user is told. Any other outcome shows an error and leaves the list
            // unchanged.
            if (saveComment != null && saveComment.Result == null)
            {
                // Also clears the pending new comment on the shared record, so stale text is not
                // kept after the delete.
                HoursStatus.NewComment = string.Empty;
                CommentHistoryList.Remove(comment);
                VMService.DialogService.AlertOnUI(MessageType.Information, "Comment deleted successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Comment deletion failed.");
            }
        }

        private void DeleteNote(TransactionComments selectedNote)
        {
            // Runs the property validation first, so a comment shorter than 4 characters blocks
            // deleting any note.
            if (!this.Validate())
                return;
            if (selectedNote != null)
            {
                // Unless the record is Commited, the last remaining comment cannot be removed. For
                // example, an uncommitted record with exactly one comment gets an alert and no
                // dialog.
                if (HoursStatus.Status != WorkAndRestStatus.Commited && CommentHistoryList.Count == 1)
                {
                    VMService.DialogService.Alert($"At least one comment is required.");
                    return;
                }

                var param = new DialogParameters
                {
                    Content = "Do you want do delete comment?",
                    CancelButtonContent = "No",
                    Header = "Delete Comment",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {

                        // Only an explicit true continues; false or no answer leaves the note
                        // untouched.
                        if (value == true)
                        {
                            // The note is flagged only once the user answers Yes.
                            selectedNote.IsDeleted = true;
                            // Not awaited, so the dialog callback returns at once; DeleteComment
                            // reports success or failure through its own alerts.
                            var task = DeleteComment(selectedNote);
                        }
                    }
                };

                VMService.DialogService.Confirm(param);
            }
        }

        /// <summary>
        /// Sets HoursStatus before the null check, so a null entity clears the current record and
        /// loads nothing.
        /// </summary>
        protected override async Task Refresh(CrewMonthHistoryResponseViewModel entity, CancellationToken token)
        {
            if (CommentHistoryList == null)
                CommentHistoryList = new SpecialisedObservableCollection<TransactionComments>();

            HoursStatus = entity;

            if (entity != null)
            {
                var data = new List<TransactionComments>();
                ReleaseCurrentCancelationToken();

                var Canceltoken = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {


                    // If the call is cancelled, data stays the empty list created above, and the
                    // else branch below treats it as having no comments.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetTransactionComments(entity.WktId, Canceltoken);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null && data.Any())
                {
                    // Keeps the fetched comments on the record itself so the fallback below can
                    // read them.
                    entity.Comments = data;
                    foreach (var comment in data)
                        CommentHistoryList.Add(comment);
                    IsDefaultMessage = false;
                    IsErrorDescription = true;

                    // Picks entity.NewComment when it is not null, otherwise the first loaded
                    // comment's text, otherwise empty. For example, NewComment null with comments
                    // "Approved" then "Late" gives "Approved".
                    if (entity != null)
                        NewAddedComment = entity.NewComment != null ? entity.NewComment : entity.Comments != null && entity.Comments.Any() ? entity.Comments.FirstOrDefault().TransactionComment : string.Empty;
                }
                else
                {
                    // With no comments the record's NewComment is used as is, even when null, and
                    // the empty-state message is shown instead of the list.
                    NewAddedComment = entity.NewComment;
                    IsDefaultMessage = true;
                    IsErrorDescription = false;
                }
                // The date is updated only when a record was supplied.
                this.TransactionDate = entity.TransactionDate;
            }
        }

        protected override void Reset()
        {
            if (CommentHistoryList != null)
            {
                // Items are cleaned up while still in the list and only then removed, so each one
                // is reached before the list lets go of it.
                CommentHistoryList.CleanupItems();
                CommentHistoryList.Clear();
            }
        }

        /// <summary>
        /// Cleans up the hours record as well as the list, then nulls both fields and the command.
        /// The base Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_commentHistoryList != null)
            {
                _commentHistoryList.Cleanup();
                _commentHistoryList = null;
            }

            if (_hoursStatus != null)
            {
                _hoursStatus.Cleanup();
                _hoursStatus = null;
            }

            if (_deleteNoteCommand != null)
            {
                _deleteNoteCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
