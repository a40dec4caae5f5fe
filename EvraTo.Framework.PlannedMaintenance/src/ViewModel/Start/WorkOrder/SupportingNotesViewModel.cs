/*
 * Manages the supporting notes of a schedule task: it loads the notes newest first, lets the user
 * add new notes and delete existing ones, and reloads the list after each successful change.
 * Refresh first fetches the current user and then starts RefreshSupportingNotes, which replaces
 * SupportingNotesList with a new collection each time. Saving and deleting are handed to the
 * individual ScheduleTaskSupportingNotesViewModel. This class subscribes to that item's
 * SaveExecuted or DeleteExecuted event and reloads when the event data is true. A cancellation
 * token is released and recreated before the server load, and busy state is tracked with paired
 * AddIsBusy and RemoveIsBusy calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class SupportingNotesViewModel : BaseViewModel
    {
        #region Private Member Declarations

        /// <summary>
        /// Identifies which schedule task's notes are loaded and is stamped as PstId on each new
        /// note.
        /// </summary>
        private string _scheduleTaskId;
        private User _user;

        private string _newNoteText;
        /// <summary>
        /// Reset to false as soon as a new note is submitted.
        /// </summary>
        private bool _isNoteInEditMode;
        private SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel> _supportingNotesList;

        #endregion Private Member Declaration

        #region Public Properties

        public string NewNoteText
        {
            get { return _newNoteText; }
            set
            {
                // The save command is re-queried only when the text actually changes, and only
                // once the command exists.
                if (Set(() => NewNoteText, ref _newNoteText, value))
                    if (_saveNewNoteCommand != null)
                        _saveNewNoteCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsNoteInEditMode
        {
            get { return _isNoteInEditMode; }
            set
            {
                Set(() => IsNoteInEditMode, ref _isNoteInEditMode, value);
            }
        }

        public SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel> SupportingNotesList
        {
            get { return _supportingNotesList; }
            set
            {
                Set(() => SupportingNotesList, ref _supportingNotesList, value);
            }
        }
        #endregion Public Properties

        #region Commands

        private RelayCommand<ScheduleTaskSupportingNotesViewModel> _deleteNoteCommand;
        /// <summary>
        /// Delete command for supporting notes of the schedule task.
        /// </summary>
        public RelayCommand<ScheduleTaskSupportingNotesViewModel> DeleteNoteCommand
        {
            get
            {
                // No can-execute predicate is given, so delete is always enabled and acts on the
                // note passed as the command parameter.
                return _deleteNoteCommand ?? (_deleteNoteCommand = new RelayCommand<ScheduleTaskSupportingNotesViewModel>(DeleteNote));
            }
        }

        private RelayCommand _saveNewNoteCommand;
        /// <summary>
        /// Saves a supporting note for schedule task
        /// </summary>
        public RelayCommand SaveNewNoteCommand
        {
            get
            {
                return _saveNewNoteCommand ?? (_saveNewNoteCommand = new RelayCommand(SaveNewNote, CanSaveNewNote));
            }
        }

        #endregion Commands


        /// <summary>
        /// The context argument is passed to the base class here.
        /// </summary>
        public SupportingNotesViewModel(INavigationContext context, string scheduleTaskId)
            : base(context)
        {
            //Get the parameters
            _scheduleTaskId = scheduleTaskId;
        }

        public SupportingNotesViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {

            // Three sample notes dated one, two and three months back fill the list for the
            // designer only.
            if (IsInDesignMode)
            {
                //For Panel
                var supportingNotes = new System.Collections.Generic.List<ScheduleTaskSupportingNotes>()
                {
                    new ScheduleTaskSupportingNotes()
                    {
                        NoteText = "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.",
                        CreatedDate = DateTime.Now.AddMonths(-1),
                        CreatedBy = "Alex Sample"
                    },
                    new ScheduleTaskSupportingNotes()
                    {
                        NoteText = "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.",
                        CreatedDate = DateTime.Now.AddMonths(-2),
                        CreatedBy = "Alex Sample"
                    },
                    new ScheduleTaskSupportingNotes()
                    {
                        NoteText = "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.",
                        CreatedDate = DateTime.Now.AddMonths(-3),
                        CreatedBy = "Alex Sample"
                    }
                };

                SupportingNotesList = new SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel>(
                    DefaultNavigationContext.DesignContext(),
                    supportingNotes.Select(x => new ScheduleTaskSupportingNotesViewModel(x, DefaultNavigationContext.DesignContext()))
                    );
            }

        }

        /// <summary>
        /// Because this method is async void, callers cannot await it. The notes load is started
        /// after the user lookup completes, but it is not awaited.
        /// </summary>
        public async void Refresh()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            await GetCurrentUser(cancelToken);
            Task task = RefreshSupportingNotes();
        }

        #region RefreshData

        private async Task GetCurrentUser(System.Threading.CancellationToken token)
        {
            try
            {
                // A cancellation here is swallowed, and _user keeps its previous value.
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Get the supporting notes for the schedule task.
        /// </summary>
        private async Task RefreshSupportingNotes()
        {
            AddIsBusy();
            // The token created in Refresh is replaced here, so the notes request uses a token of
            // its own.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            System.Collections.Generic.List<ScheduleTaskSupportingNotes> supportingNotes = null;

            try
            {
                // A cancelled request leaves supportingNotes null, and RemoveIsBusy runs in every
                // case.
                supportingNotes = await VMService.DataService.VesselServiceCoreAPI.GetSupportingNotesDetail(
                   _scheduleTaskId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result and an empty list both produce an empty collection, so the list is
            // never null after a refresh.
            if (supportingNotes != null && supportingNotes.Any())
            {
                // The notes are sorted by CreatedDate descending, so a note from one month ago
                // comes before one from two months ago.
                SupportingNotesList = new SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel>(NavigationContext,
                    supportingNotes.OrderByDescending(x => x.CreatedDate).Select(x => new ScheduleTaskSupportingNotesViewModel(x, NavigationContext)));
            }
            else
            {
                SupportingNotesList = new SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel>(NavigationContext);
            }
        }

        #endregion RefreshData

        #region SaveCommand

        private bool CanSaveNewNote()
        {
            return !string.IsNullOrWhiteSpace(NewNoteText);
        }

        /// <summary>
        /// Save new note and refresh the list
        /// </summary>
        private async void SaveNewNote()
        {
            // The new note takes the current time and this task's id, and its text is copied
            // before NewNoteText is cleared below.
            var newNote = new ScheduleTaskSupportingNotesViewModel(
                new ScheduleTaskSupportingNotes()
                {
                    NoteText = NewNoteText,
                    CreatedDate = DateTime.Now,
                    PstId = _scheduleTaskId
                },
               NavigationContext);

            // Clearing the text disables the save command through the NewNoteText setter, which
            // blocks a second submit while this save runs.
            NewNoteText = null;
            IsNoteInEditMode = false;

            // SaveNewNote is async void, so the command returns at this await and the list reloads
            // later through the SaveExecuted handler.
            await SaveSupportingNotes(newNote);
        }

        #endregion SaveCommand

        #region DeleteCommand

        /// <summary>
        /// Delete specific supporting note from the list
        /// </summary>
        /// <param name="note"></param>
        private async void DeleteNote(ScheduleTaskSupportingNotesViewModel note)
        {
            // The note is flagged before the delete request is sent, so the flag is already set
            // even if the request fails.
            note.IsDeleted = true;

            await DeleteSupportingNotes(note);
        }

        #endregion DeleteCommand


        private async Task SaveSupportingNotes(ScheduleTaskSupportingNotesViewModel note)
        {
            // The handler is attached before Save runs, and the list reloads only when the event
            // reports success (Data is true). A failed save leaves the list as it was.
            note.SaveExecuted += (sender, e) =>
                                 {
                                     if (e != null && e.Data)
                                     {
                                         Task task = RefreshSupportingNotes();
                                     }
                                 };

            AddIsBusy();

            try
            {
                // Only cancellation is caught here, so any other exception from Save propagates to
                // SaveNewNote.
                await note.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task DeleteSupportingNotes(ScheduleTaskSupportingNotesViewModel note)
        {
            // The same pattern as saving applies: the list reloads only when DeleteExecuted
            // reports true.
            note.DeleteExecuted += (sender, e) =>
                                   {
                                       if (e != null && e.Data)
                                       {
                                           Task task = RefreshSupportingNotes();
                                       }
                                   };

            AddIsBusy();

            try
            {
                await note.Delete();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // Items are cleaned up before the collection is cleared, so every note view model
            // receives its own Cleanup call.
            if (SupportingNotesList != null)
            {
                SupportingNotesList.CleanupItems();
                SupportingNotesList.Clear();
                SupportingNotesList.Cleanup();
                SupportingNotesList = null;
            }

            // Dropping the commands means they are rebuilt on the next access if bindings still
            // read them.
            if (_saveNewNoteCommand != null)
                _saveNewNoteCommand = null;

            if (_deleteNoteCommand != null)
                _deleteNoteCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
