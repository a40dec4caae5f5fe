/*
 * Collects a free-text note: editing Note marks the model dirty and re-queries the add command,
 * and running the command validates the note, sends it through the default MvvmLight messenger
 * under the "AddNotes" token, then closes. Only recipients registered for string messages with
 * that token receive it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class AddNotesViewModel : BaseNavigationViewModel
    {
        string _note;
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // text neither calls AddIsDirty nor re-queries the command.
                if (Set(() => Note, ref _note, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public AddNotesViewModel() : base("Add Notes", "Add Notes", (BaseIconViewModel)null)
        {
            CreateValidation();
            if (IsInDesignMode)
            {
                Note = "Test Component";
            }
        }

        RelayCommand _addNotesCommand;
        public RelayCommand AddNotesCommand
        {
            // Built on first access; Cleanup clears the field, so a later access builds a new
            // command.
            get { return _addNotesCommand ?? (_addNotesCommand = new RelayCommand(AddNotes, CanAddNotes)); }
        }

        private void CreateValidation()
        {
            // Whitespace-only text such as "  " also fails; an empty string means no error.
            AddPropertyValidation(() => Note, () => string.IsNullOrWhiteSpace(Note) ? "Note cannot be blank." : string.Empty);
        }

        bool CanAddNotes()
        {
            // The command stays disabled until IsDirty is set, which the Note setter requests
            // through AddIsDirty.
            return IsDirty;
        }

        void AddNotes()
        {
            // If Validate fails, nothing is sent and CloseAfterSave is skipped.
            if (Validate())
            {
                Messenger.Default.Send<string>(Note, "AddNotes");
                CloseAfterSave();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (AddNotesCommand != null)
            {
                AddNotesCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            _addNotesCommand = null;
            base.Cleanup();
        }
    }
}
