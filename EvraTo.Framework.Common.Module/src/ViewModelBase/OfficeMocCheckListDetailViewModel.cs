/*
 * Exposes the fields of a wrapped checklist-detail entity as bindable properties whose setters
 * write through to the entity, mark it dirty only when the value actually changes, and raise a
 * change notification even when it does not. While no entity is wrapped, getters return null or
 * false and setters do nothing. IsYes and IsNo present the nullable IsChecked as two booleans for
 * paired controls. A save-notes command turns blank notes into null.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMocCheckListDetailViewModel : BaseEntityWrapper<OfficeMocCheckListDetail>
    {
        public string MoaId
        {
            get => Entity?.MoaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MoaId);
                }
            }
        }

        public bool? IsChecked
        {
            get => Entity?.IsChecked;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                        // IsYes and IsNo are computed from IsChecked, so bound controls need their
                        // own notifications to refresh after a change.
                        OnIsCheckedChanged();
                    }
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        // This partial method has no body here; if no other part of the class
                        // supplies one, the call is removed at compile time.
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public string QuestionText
        {
            get => Entity?.QuestionText;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionText, value))
                    {
                        Entity.QuestionText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionText);
                }
            }
        }

        public string McdId
        {
            get => Entity?.McdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.McdId, value))
                    {
                        Entity.McdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => McdId);
                }
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        private RelayCommand _saveNotesCommand;
        /// <summary>
        /// The command is created on first access, so it exists only after something has read this
        /// property.
        /// </summary>
        public RelayCommand SaveNotesCommand => _saveNotesCommand ?? (_saveNotesCommand = new RelayCommand(SaveNotes, CanSaveNotes));

        public bool IsYes
        {
            // A null IsChecked reads as false here, so an unanswered item shows neither Yes nor
            // No.
            get => Entity?.IsChecked ?? false;
            set
            {
                if (Entity != null)
                {
                    IsChecked = value;
                }
            }
        }

        public bool IsNo
        {
            // The lifted negation of null is null, which the fallback turns into false. For
            // example, IsChecked = false gives !false = true, so IsNo is true, while IsChecked =
            // null gives false.
            get => !Entity?.IsChecked ?? false;
            set
            {
                if (Entity != null)
                {
                    // Setting IsNo to false stores true, so clearing No answers Yes. An unanswered
                    // state cannot be restored through this property.
                    IsChecked = !value;
                }
            }
        }

        private void OnIsCheckedChanged()
        {
            RaisePropertyChanged(() => IsYes);
            RaisePropertyChanged(() => IsNo);
        }
        private void RaiseCommandChange()
        {
            _saveNotesCommand?.RaiseCanExecuteChanged();
        }
        partial void OnNotesChanged();

        private bool CanSaveNotes()
        {
            // An empty or whitespace string still counts as non-null, so the command stays enabled
            // until SaveNotes clears it.
            return Notes != null;
        }

        /// <summary>
        /// Blank or whitespace notes become null; other notes are left exactly as entered.
        /// </summary>
        private void SaveNotes()
        {
            // Assigning through the Notes setter rather than the entity marks the item dirty and
            // raises notifications.
            if (string.IsNullOrWhiteSpace(Notes))
            {
                Notes = null;
            }
        }
    }
}
