/*
 * Lets a user pick a day cell from a crew member's monthly work-and-rest grid, edit that day's
 * comment text, and delete or save comments through the vessel service. SelectedItemChangedCommand
 * is the entry point: SelectItemsChanged highlights the chosen cell, stores its entity in
 * _crewWorkAndRestDetails and starts loading that day's comment history. Typing into NewComment,
 * once the loaded flag is set, copies the text into the matching DayN cell of MonthlyComments.
 * DeleteNote asks for confirmation and hands one flagged note to SaveComment. SaveComment shows
 * the busy state, calls the service, alerts the result, broadcasts it through the Messenger and
 * closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using System.Threading.Tasks;
using CrewMonthHistoryResponse = EvraTo.Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewAddDeleteCommentDialogViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Declarations

        private bool _workAndRestApplicableForAll;
        /// <summary>
        /// Gates the NewComment setter: an edit to the comment text is copied into the selected
        /// day's cell only while this flag is true.
        /// </summary>
        private bool _isCommentLoaded;
        private bool _areAllCommentsValid;
        private DateTime _selectedMonth;
        private CrewWorkHistoryResponse _selectedcell;
        private string _vesselId;
        /// <summary>
        /// The day cell last chosen through SelectedItemChangedCommand, kept so its IsSelected
        /// highlight can be cleared when another cell is chosen, leaving a single highlighted cell.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _selectedDay;
        private string _wktId;
        private bool _isInitialLoad;
        private string _seafarerName;
        private string _seafarerRank;
        private string _regimeName;
        private string _workAndRestMonth;

        private string _newComment;
        private string _defaultMessage;

        private bool _isDay29Visible;
        private bool _isDay30Visible;
        private bool _isDay31Visible;

        /// <summary>
        /// Rows of day cells exposing Day1 to Day31; UpdateCommentList writes the edited comment
        /// into a cell of the first row.
        /// </summary>
        private SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> _monthlyComments;

        /// <summary>
        /// Notes of the selected day; DeleteNote counts its entries to keep at least one comment on
        /// non-pending records.
        /// </summary>
        private SpecialisedObservableCollection<TransactionComments> _commentHistoryList;

        private Visibility _isDefaultMessage;
        private Visibility _isCommentHistoryList;

        private DateTime? _selectedDate;
        private MonthCrewErrorsCollectionViewModel _selectedCell;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="SeafarerName"/>
        /// </summary>
        public string SeafarerName
        {
            get => _seafarerName;
            set => Set(() => SeafarerName, ref _seafarerName, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="SeafarerRank"/>
        /// </summary>
        public string SeafarerRank
        {
            get => _seafarerRank;
            set => Set(() => SeafarerRank, ref _seafarerRank, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="RegimeName"/>
        /// </summary>
        public string RegimeName
        {
            get => _regimeName;
            set => Set(() => RegimeName, ref _regimeName, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="WorkAndRestMonth"/>
        /// </summary>
        public string WorkAndRestMonth
        {
            get => _workAndRestMonth;
            set => Set(() => WorkAndRestMonth, ref _workAndRestMonth, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="NewComment"/>
        /// </summary>
        public string NewComment
        {
            get => _newComment;
            set
            {
                // The cell is updated only when Set reports that the text really changed and the
                // loaded flag is set, so assigning the same text again leaves the cell untouched.
                if (Set(() => NewComment, ref _newComment, value) && _isCommentLoaded)
                {
                    UpdateCommentList();
                }
                // Runs on every assignment, changed or not, so the commands re-evaluate their
                // enabled state after each keystroke.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DefaultMessage"/>
        /// </summary>
        public string DefaultMessage
        {
            get { return _defaultMessage; }
            set { Set(() => DefaultMessage, ref _defaultMessage, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="IsDay29Visible"/>
        /// </summary>
        public bool IsDay29Visible
        {
            get { return _isDay29Visible; }
            set { Set(() => IsDay29Visible, ref _isDay29Visible, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="IsDay30Visible"/>
        /// </summary>
        public bool IsDay30Visible
        {
            get { return _isDay30Visible; }
            set { Set(() => IsDay30Visible, ref _isDay30Visible, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="IsDay31Visible"/>
        /// </summary>
        public bool IsDay31Visible
        {
            get { return _isDay31Visible; }
            set { Set(() => IsDay31Visible, ref _isDay31Visible, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="_monthlyComments"/>.
        /// </summary>
        public SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel> MonthlyComments
        {
            get { return _monthlyComments; }
            set => Set(() => MonthlyComments, ref _monthlyComments, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="_commentHistoryList"/>.
        /// </summary>
        public SpecialisedObservableCollection<TransactionComments> CommentHistoryList
        {
            get { return _commentHistoryList; }
            set => Set(() => CommentHistoryList, ref _commentHistoryList, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="IsDefaultMessage"/>
        /// </summary>
        public Visibility IsDefaultMessage
        {
            get => _isDefaultMessage;
            set => Set(() => IsDefaultMessage, ref _isDefaultMessage, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="IsCommentHistoryList"/>
        /// </summary>
        public Visibility IsCommentHistoryList
        {
            get => _isCommentHistoryList;
            set => Set(() => IsCommentHistoryList, ref _isCommentHistoryList, value);
        }

        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set { Set(() => SelectedDate, ref _selectedDate, value); }
        }

        public MonthCrewErrorsCollectionViewModel SelectedCell
        {
            get { return _selectedCell; }
            set { Set(() => SelectedCell, ref _selectedCell, value); }
        }
        /// <summary>
        /// Entity of the selected day, null until SelectItemsChanged runs; UpdateCommentList reads
        /// its TransactionDate and DeleteNote its Status, so both rely on a day having been
        /// selected first.
        /// </summary>
        private CrewMonthHistoryResponse _crewWorkAndRestDetails = null;
        private bool _canAddComment;

        /// <summary>
        /// true if canAddComment
        /// </summary>
        public bool CanAddComment
        {
            // Copied from the selected day's IsCommentIgnored in SelectItemsChanged, and false
            // before any day is chosen.
            get { return _canAddComment; }
            set { Set(() => CanAddComment, ref _canAddComment, value); }
        }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Outside design mode the constructor sets nothing, so MonthlyComments, CommentHistoryList
        /// and the selection start out null.
        /// </summary>
        public CrewAddDeleteCommentDialogViewModel()
            : base("Comments", "Comments")
        {
            if (IsInDesignMode)
            {
                MonthlyComments = new SpecialisedObservableCollection<MonthCrewErrorsCollectionViewModel>
                {
                    new MonthCrewErrorsCollectionViewModel(),
                };
                // The loaded flag is still false here, so this sample text is not pushed into any
                // day cell.
                NewComment = "Comment";
                SeafarerRank = "Engineer";
                RegimeName = "ILO Rest";
                SeafarerName = "Mark";
                WorkAndRestMonth = DateTime.Now.Date.ToString("MMM yyyy");
                SelectedDate = DateTime.Now;
            }
        }
        #endregion Constructor

        #region Commands   
        private RelayCommand<CrewMonthHistoryResponseViewModel> _selectedItemChangedCommand;
        /// <summary>
        /// RelayCommand to get the details of the current selected item
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> SelectedItemChangedCommand
        {
            get
            {
                // Created on first access and reused afterwards, so every binding shares one
                // command instance.
                return _selectedItemChangedCommand ?? (_selectedItemChangedCommand =
                           new RelayCommand<CrewMonthHistoryResponseViewModel>(SelectItemsChanged));
            }
        }

        private RelayCommand<TransactionComments> _deleteNoteCommand;
       
        /// <summary>
        /// RelayCommand to save added or deleted comments 
        /// </summary>
        public RelayCommand<TransactionComments> DeleteNoteCommand
        {
            get { return _deleteNoteCommand ?? (_deleteNoteCommand = new RelayCommand<TransactionComments>(DeleteNote)); }
        }
       
        private RelayCommand _saveCommand;
        /// <summary>
        /// Save command to save the comment list 
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The view's save button follows CanSaveCommentList; RaiseCommandChanges from the
                // NewComment setter and from SelectItemsChanged is what prompts it to re-query.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveCommentList, CanSaveCommentList));
            }
        }
        
        private RelayCommand _clearCommentCommand;
        /// <summary>
        /// clear commad to reset the comment text box
        /// </summary>
        public RelayCommand ClearCommentCommand
        {
            get
            {
                // Enabled state follows CanClearComment.
                return _clearCommentCommand ?? (_clearCommentCommand = new RelayCommand(ClearComment, CanClearComment));
            }
        }
        #endregion Commands

        #region Internal Methods
        /// <summary>
        /// A click on a day cell makes it the selected day: it is highlighted, its date is shown,
        /// a comment may be added only to a day inside the crew member's service, and the day's
        /// comment history is loaded into the panel and the edit box.
        /// </summary>
        private void SelectItemsChanged(CrewMonthHistoryResponseViewModel selectedDay)
        {
            // A null day, or a day without an entity, is ignored and the current selection stays
            // as it was.
            if (selectedDay == null || selectedDay.Entity == null)
            {
                return;
            }
            // Clears the highlight on the previous cell before marking the new one, so only one
            // cell shows as selected.
            if (_selectedDay != null)
            {
                _selectedDay.IsSelected = false;
            }
            _selectedDay = selectedDay;
            _selectedDay.IsSelected = true;
            _crewWorkAndRestDetails = selectedDay.Entity;
            SelectedDate = selectedDay.TransactionDate;
            // The day's IsCommentIgnored decides whether a comment may be added to it.
            CanAddComment = selectedDay.IsCommentIgnored;
            // The returned task is discarded and not awaited, so RaiseCommandChanges below runs
            // before the comment history has arrived.
            _ = GetCrewHorsComments(selectedDay.Entity);
            RaiseCommandChanges();
        }

        private void UpdateCommentList()
        {
            // Does nothing when there are no rows or no SelectedCell, so edits made before a grid
            // and a cell exist are not stored in any cell.
            if(MonthlyComments != null && MonthlyComments.Any() && SelectedCell != null)
            {
                MonthlyComments.ToList().ForEach(x =>
                {
                    // The day of month of the selected entity picks the matching cell of the first
                    // row; for example, a TransactionDate whose Day is 14 updates Day14. Day is
                    // always 1 to 31, so one case always matches.
                    switch (_crewWorkAndRestDetails.TransactionDate.Day)
                    {
                        case 1: UpdateCommentList(MonthlyComments.FirstOrDefault().Day1); break;
                        case 2: UpdateCommentList(MonthlyComments.FirstOrDefault().Day2); break;
                        case 3: UpdateCommentList(MonthlyComments.FirstOrDefault().Day3); break;
                        case 4: UpdateCommentList(MonthlyComments.FirstOrDefault().Day4); break;
                        case 5: UpdateCommentList(MonthlyComments.FirstOrDefault().Day5); break;
                        case 6: UpdateCommentList(MonthlyComments.FirstOrDefault().Day6); break;
                        case 7: UpdateCommentList(MonthlyComments.FirstOrDefault().Day7); break;
                        case 8: UpdateCommentList(MonthlyComments.FirstOrDefault().Day8); break;
                        case 9: UpdateCommentList(MonthlyComments.FirstOrDefault().Day9); break;
                        case 10: UpdateCommentList(MonthlyComments.FirstOrDefault().Day10); break;
                        case 11: UpdateCommentList(MonthlyComments.FirstOrDefault().Day11); break;
                        case 12: UpdateCommentList(MonthlyComments.FirstOrDefault().Day12); break;
                        case 13: UpdateCommentList(MonthlyComments.FirstOrDefault().Day13); break;
                        case 14: UpdateCommentList(MonthlyComments.FirstOrDefault().Day14); break;
                        case 15: UpdateCommentList(MonthlyComments.FirstOrDefault().Day15); break;
                        case 16: UpdateCommentList(MonthlyComments.FirstOrDefault().Day16); break;
                        case 17: UpdateCommentList(MonthlyComments.FirstOrDefault().Day17); break;
                        case 18: UpdateCommentList(MonthlyComments.FirstOrDefault().Day18); break;
                        case 19: UpdateCommentList(MonthlyComments.FirstOrDefault().Day19); break;
                        case 20: UpdateCommentList(MonthlyComments.FirstOrDefault().Day20); break;
                        case 21: UpdateCommentList(MonthlyComments.FirstOrDefault().Day21); break;
                        case 22: UpdateCommentList(MonthlyComments.FirstOrDefault().Day22); break;
                        case 23: UpdateCommentList(MonthlyComments.FirstOrDefault().Day23); break;
                        case 24: UpdateCommentList(MonthlyComments.FirstOrDefault().Day24); break;
                        case 25: UpdateCommentList(MonthlyComments.FirstOrDefault().Day25); break;
                        case 26: UpdateCommentList(MonthlyComments.FirstOrDefault().Day26); break;
                        case 27: UpdateCommentList(MonthlyComments.FirstOrDefault().Day27); break;
                        case 28: UpdateCommentList(MonthlyComments.FirstOrDefault().Day28); break;
                        case 29: UpdateCommentList(MonthlyComments.FirstOrDefault().Day29); break;
                        case 30: UpdateCommentList(MonthlyComments.FirstOrDefault().Day30); break;
                        case 31: UpdateCommentList(MonthlyComments.FirstOrDefault().Day31); break;
                    }
                });
            }
        }

        /// <summary>
        /// Writes the current NewComment into one day cell and recomputes that cell's comment flags
        /// from it.
        /// </summary>
        private void UpdateCommentList(CrewMonthHistoryResponseViewModel selectedDayComment)
        {
            selectedDayComment.Comment = NewComment;
            // Editing clears the required marker whatever the new text is, even when the text is
            // blank.
            selectedDayComment.IsCommentRequired = false;
            // Whitespace-only text counts as no comment: "  " gives false, while "ok" gives true.
            selectedDayComment.IsCommentAvailable = !string.IsNullOrWhiteSpace(NewComment) ? true : false;
        }

        /// <summary>
        /// method to remove the selected item & save the comment delete 
        /// "Do you want do delete comment?" for yes - send selected item to save, for no - no event
        /// </summary>
        /// <param name="selectedNote"></param>
        private void DeleteNote(TransactionComments selectedNote)
        {
            // The note is flagged only after the user answers Yes, because the same object is
            // still held by CommentHistoryList.
            // Outside Pending status the last remaining comment cannot be removed; a pending
            // record may end up with none.
            if (_crewWorkAndRestDetails.Status != WorkAndRestStatus.Pending && CommentHistoryList.Count == 1)
            {
                // The alert leaves the history list, the server and the note's IsDeleted flag
                // untouched.
                VMService.DialogService.Alert("At least one comment is required.");
                return;
            }

            // The service call takes a list, so the single note is wrapped in one.
            List<TransactionComments> commentsList = new List<TransactionComments> { selectedNote };
            // The confirmation is asynchronous; all work after the user's answer happens in the
            // Closed callback below.
            DialogParameters data = new DialogParameters
            {
                Content = "Do you want do delete comment?",
                CancelButtonContent = "No",
                Header = "Delete Comment",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Only an explicit Yes proceeds; any other value leaves the note and the
                    // server unchanged.
                    if (value == true)
                    {
                        selectedNote.IsDeleted = true;
                        // Passed as a deletion (isCommentAdded false) and not awaited, so the
                        // dialog callback returns at once while the save runs.
                        _ = SaveComment(commentsList, "Comment deleted successfully.", "Comment deletion failed.", false);
                    }
                }
            };
            VMService.DialogService.Confirm(data);
        }

        /// <summary>
        /// Method to save comments
        /// </summary>
        /// <param name="commentlist"></param>
        /// <param name="successMessage"> success alert msg </param>
        /// <param name="failedMessage"> failed alert msg </param>
        /// <param name="isCommentAdded"> check added comment or deleted</param>
        private async Task SaveComment(List<TransactionComments> commentlist, string successMessage, string failedMessage, bool isCommentAdded)
        {
            // Always passes true as the refetch argument to SaveErrorComments.
            bool refetchParameter = true;
            UpdateResponse<List<TransactionComments>> saveComment = null;
            // The busy state is raised before the call and removed in the finally block, so it is
            // cleared even if the request throws.
            AddIsBusy();
            // Replaces the current cancellation token with a fresh one that this request uses.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                saveComment = await VMService.DataService.VesselServiceCoreAPI.SaveErrorComments(commentlist, refetchParameter, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // After a cancellation, saveComment stays null, so the code below reports the
                // failure message.
                RemoveIsBusy();
            }
            // Success needs both a response and a non-null Result; a response without Result is
            // reported as failed.
            if (saveComment != null && saveComment.Result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, successMessage);
                // The saved list is broadcast under the "CommentAdded" token for deletions as well
                // as additions, so listeners refresh in both cases.
                Messenger.Default.Send(saveComment.Result, "CommentAdded");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, failedMessage);
            }
            // The dialog is closed after either alert, so a failed save also ends the dialog.
            CloseAfterSave();
        }

        #endregion Internal Methods    
    }
}
