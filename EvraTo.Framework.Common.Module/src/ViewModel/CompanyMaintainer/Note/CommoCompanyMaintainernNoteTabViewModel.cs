/*
 * Shows a company's notes in a tab and lets the user add a note or change one. Refresh loads the
 * current user and the notes for the company in the parameter. Only the first returned note can
 * get an edit button, and only when the tab is not read-only and that note belongs to the current
 * user. The add command sends NoteText with the selected note's identifier while _isEdit is set,
 * or with an empty one otherwise, and a successful save reloads the tab. EditNotes and CancelNote
 * switch between these two modes and change the button caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.MessageTypes;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Note
{
    public partial class CommoCompanyMaintainernNoteTabViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Private Members
        /// <summary>
        /// This flag is true between EditNotes and the next CancelNote or completed Refresh, and it
        /// decides whether a save changes the selected note or adds a new one.
        /// </summary>
        private bool _isEdit;
        private User _user;
        /// <summary>
        /// The last parameter given to Refresh, which CanAddNotes, SaveNotesAsync and OnSelected
        /// all depend on.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;
        private SpecialisedObservableCollection<MDMCompanyNotesDetails> _notesDetail;
        private string _noteText;
        private string _saveNoteButtonContent;
        private RelayCommand _addNoteCommand;
        private RelayCommand<MDMCompanyNotesDetails> _editNoteCommand;
        private RelayCommand _cancelNoteCommand;

        #endregion
        #region Properties

        /// <summary>
        /// Only the add command has a CanExecute check; the edit and cancel commands can always
        /// run.
        /// </summary>
        public RelayCommand AddNoteCommand => _addNoteCommand ?? (_addNoteCommand = new RelayCommand(SaveNotesAsync, CanAddNotes));
        public RelayCommand<MDMCompanyNotesDetails> EditNoteCommand => _editNoteCommand ?? (_editNoteCommand = new RelayCommand<MDMCompanyNotesDetails>(EditNotes));
        public RelayCommand CancelNoteCommand => _cancelNoteCommand ?? (_cancelNoteCommand = new RelayCommand(CancelNote));

        #endregion

        #region Public Methods

        public override void Initialise()
        {
            // Initialise must run before Refresh, because Refresh clears this collection without a
            // null check.
            NotesDetail = new SpecialisedObservableCollection<MDMCompanyNotesDetails>();
            SaveNoteButtonContent = "Add";
        }

        public override async void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            base.AddIsBusy();
            try
            {
                // The user is loaded first because the loop below compares each note's author with
                // it.
                await GetCurrentUser();

                // The list is cleared even when the parameter is null, so a null parameter leaves
                // the tab empty.
                NotesDetail.Clear();
                if (parameter != null)
                {
                    _currentParameter = parameter;
                    CallSetURL(parameter);

                    var existingNotes = await VMService.DataService.ShipsureMaintainerService.GetCmpNotesByCmpId(parameter.Entity.CmpId);

                    if (existingNotes != null && existingNotes.Any())
                    {
                        // Only the first note in the returned order can be made editable. For
                        // example, with three notes whose first was written by the current user,
                        // only that note gets the edit button; if someone else wrote the first
                        // note, none do.
                        int counter = 1;
                        existingNotes.ForEach(x =>
                        {
                            if (counter == 1 && !parameter.IsReadOnly && string.Equals(x.UserId, _user.UserId))
                            {
                                x.IsEditVisible = true;
                            }
                            counter++;
                        });

                        this.NotesDetail.AddRange(existingNotes);
                    }
                }
                // After a completed load the editor returns to add mode with empty text; a
                // cancelled load skips this step.
                _isEdit = false;
                NoteText = string.Empty;
                SaveNoteButtonContent = "Add";
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

        }
        protected override void OnSelected()
        {
            // Nothing is repeated until Refresh has stored a parameter that has an entity.
            if (this._currentParameter != null && this._currentParameter.Entity != null)
            {
                CallSetURL(this._currentParameter);
            }
            base.OnSelected();
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Adding is disabled until Refresh has received a parameter.
        /// </summary>
        private bool CanAddNotes()
        {
            return !string.IsNullOrEmpty(NoteText) && _currentParameter != null && !_currentParameter.IsReadOnly;
        }
        private void EditNotes(MDMCompanyNotesDetails selectedItem)
        {
            _isEdit = true;
            if (selectedItem != null)
            {
                NotesDetail.SelectedItem = selectedItem;
                NoteText = selectedItem.NoteDescription;
                SaveNoteButtonContent = "Save";
            }
        }
        private async void SaveNotesAsync()
        {
            bool isSuccess = false;
            if (_currentParameter != null)
            {
                // An empty identifier asks for a new note, while the selected note's identifier
                // asks for that note to be changed. For example, after EditNotes on a note the
                // request carries its identifier, and after CancelNote it is empty again.
                CompanyNotesRequest request = new CompanyNotesRequest
                {
                    NotesDescrption = this.NoteText,
                    CmpId = this._currentParameter.Entity.CmpId,
                    NoteIdentifier = (NotesDetail?.SelectedItem != null && this._isEdit) ? this.NotesDetail.SelectedItem.NoteIdentifier : string.Empty
                };
                base.AddIsBusy();
                try
                {
                    // An exception from the service is caught below and counts as failure, and no
                    // message is shown for it.
                    isSuccess = await VMService.DataService.ShipsureMaintainerService.AddEditCompanyNoteDetails(request);
                    if (isSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Note addedd successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to add note.");
                    }
                }
                catch (Exception)
                {
                    isSuccess = false;
                }
                finally
                {
                    RemoveIsBusy();
                    // The busy count is lowered before the reload, and Refresh itself resets the
                    // text, the button caption and the edit flag.
                    if (isSuccess)
                    {
                        Refresh(_currentParameter);
                    }
                }
            }
        }
        /// <summary>
        /// This leaves the selected item as it is but clears the edit flag, so the next save after
        /// Cancel adds a new note.
        /// </summary>
        private void CancelNote()
        {
            _isEdit = false;
            this.NoteText = string.Empty;
            this.SaveNoteButtonContent = "Add";
        }
        /// <summary>
        /// Makes bound controls ask CanAddNotes again; it does nothing until the add command
        /// exists.
        /// </summary>
        void RaiseCommandChanges()
        {
            _addNoteCommand?.RaiseCanExecuteChanged();
        }
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The field is set directly, so the User property raises no change notification here.
            _user = await VMService.UserSessionData.GetCurrentUser();

            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (NotesDetail != null)
            {
                NotesDetail.Cleanup();
                NotesDetail = null;
            }
            _currentParameter = null;
            // The commands are nulled as well, so their properties would build new ones if they
            // were used after cleanup.
            _addNoteCommand = null;
            _editNoteCommand = null;
            _cancelNoteCommand = null;
            _user = null;
            base.Cleanup();
        }

        #endregion

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        public SpecialisedObservableCollection<MDMCompanyNotesDetails> NotesDetail
        {
            get { return _notesDetail; }
            set
            {
                _notesDetail = value;
                RaisePropertyChanged(() => NotesDetail);
            }
        }

        public string NoteText
        {
            get { return _noteText; }
            set
            {
                _noteText = value;
                RaisePropertyChanged(() => NoteText);
            }
        }

        public string SaveNoteButtonContent
        {
            get { return _saveNoteButtonContent; }
            set
            {
                _saveNoteButtonContent = value;
                RaisePropertyChanged(() => SaveNoteButtonContent);
            }
        }
    }
}
