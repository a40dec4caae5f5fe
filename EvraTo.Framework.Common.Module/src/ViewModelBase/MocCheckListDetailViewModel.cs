/*
 * Wraps a change-management checklist detail and turns its nullable IsChecked into a pair of
 * yes/no booleans for two-way binding. IsChecked writes to the entity, and on a real change it
 * also raises notifications for IsYes and IsNo so both stay in step. A null IsChecked shows
 * neither option selected, and SaveNotesCommand is built lazily from SaveNotes and CanSaveNotes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Win32;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MocCheckListDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.ManagementOfChange.MocCheckListDetail>
    {
        #region Variables
        private RelayCommand _saveNotesCommand;

        #endregion Variables

        #region Constructor
        #endregion Constructor

        #region Public Properties



        #region IsChecked
        /// <summary>
        /// Writes take effect only while an entity exists; dirty marking and the yes/no refresh
        /// happen only when the value actually changes.
        /// </summary>
        public System.Nullable<bool> IsChecked
        {
            get { return (Entity != null) ? Entity.IsChecked : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                        OnIsCheckedChanged();
                    }

                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        #endregion
        /// <summary>
        /// A null IsChecked reads as false here; writing true stores true and writing false stores
        /// false.
        /// </summary>
        public bool IsYes
        {
            get { return Entity != null && Entity.IsChecked.HasValue ? Entity.IsChecked.Value : false; }
            set
            {
                if (Entity != null)
                {
                    IsChecked = value;
                }
            }
        }

        /// <summary>
        /// Mirror of IsYes: true only for a stored false. Writing false stores true, so clearing
        /// "No" selects "Yes".
        /// </summary>
        public bool IsNo
        {
            get { return Entity != null && Entity.IsChecked.HasValue ? !Entity.IsChecked.Value : false; }
            set
            {
                if (Entity != null)
                {
                    IsChecked = !value;
                }
            }
        }



        #endregion Public Properties

        #region Commands
        public RelayCommand SaveNotesCommand
        {
            get { return _saveNotesCommand ?? (_saveNotesCommand = new RelayCommand(SaveNotes, CanSaveNotes)); }
        }
        #endregion   Commands

        #region Implementations
        #endregion   Implementations


        #region Implementation
        /// <summary>
        /// Both derived flags depend on the same stored value, so both must be renotified together.
        /// </summary>
        private void OnIsCheckedChanged()
        {
            RaisePropertyChanged(() => IsYes);
            RaisePropertyChanged(() => IsNo);
        }

        #endregion Implementation

        #region Other Methods
        /// <summary>
        /// Raises command change events to ask requerying of command status.
        /// </summary>
        private void RaiseCommandChange()
        {
            // Requeries the command only if it has already been created.
            if (_saveNotesCommand != null)
            {
                _saveNotesCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion Other Methods


    }
}
