/*
 * Wraps one memo note of a crew centralised request so a view can bind to it and ask its owner to
 * remove it. Each property reads from and writes to the wrapped entity, and marks the wrapper
 * dirty only when the new value differs from the stored one. The remove command is created on
 * first read. Running it calls the owner's RemoveNotesReqeusted handler with this instance and
 * then clears both the handler and the command, so the owner must subscribe before the command
 * runs.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Event.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.SDMessageHandling;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewCentralisedRequestMemoDetailViewModel : BaseEntityWrapper<CrewCentralisedRequestMemoDetail>
    {
        /// <summary>
        /// Asks the owner to take this note out of its list.
        /// </summary>
        public System.Action<CrewCentralisedRequestMemoDetailViewModel> RemoveNotesReqeusted;

        /// <summary>
        /// Created on first read of RemoveNotesCommand and set back to null by Cleanup, so a read
        /// after Cleanup builds a fresh command.
        /// </summary>
        private RelayCommand _removeNotesCommand;
        public RelayCommand RemoveNotesCommand
        {
            get
            {
                // The same command instance is returned on every read until Cleanup clears the
                // field; it executes RemoveNotes and is enabled by CanRemoveNotes.
                return _removeNotesCommand ?? (_removeNotesCommand = new RelayCommand(RemoveNotes, CanRemoveNotes));
            }
        }
        private void RemoveNotes()
        {
            // CanRemoveNotes is checked again because Execute can be called directly without
            // consulting CanExecute; with no subscriber nothing happens and Cleanup is not run
            // either.
            if (CanRemoveNotes() && RemoveNotesReqeusted != null)
            {
                // The handler must be invoked before Cleanup, since Cleanup sets this delegate to
                // null.
                RemoveNotesReqeusted(this);
                Cleanup();
            }
        }
        private bool CanRemoveNotes()
        {
            // Removal is allowed only while MemId is null, empty or whitespace, so " " allows it
            // and "M1" does not; because MemId reads as null when there is no entity, that case
            // allows it too.
            return string.IsNullOrWhiteSpace(MemId);
        }
        public override void Cleanup()
        {
            // Dropping the handler and the command releases the owner's reference and stops this
            // instance from requesting removal a second time.
            RemoveNotesReqeusted = null;
            _removeNotesCommand = null;
            base.Cleanup();
        }

        #region Property
        public string MemId
        {
            get
            {
                return Entity != null ? Entity.MemId : null;
            }
            set
            {
                // With no entity the write is dropped and no change notice is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so writing null over null is no
                    // change and leaves the dirty state alone.
                    if (!Equals(Entity.MemId, value))
                    {
                        Entity.MemId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every write while an entity is present, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => MemId);
                }
            }
        }

        public string CrqId
        {
            get
            {
                return Entity != null ? Entity.CrqId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrqId, value))
                    {
                        Entity.CrqId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrqId);
                }
            }
        }

        public string MemNotes
        {
            get
            {
                return Entity != null ? Entity.MemNotes : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MemNotes, value))
                    {
                        Entity.MemNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MemNotes);
                }
            }
        }

        public bool IsCancelled
        {
            get
            {
                return Entity != null ? Entity.IsCancelled : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public System.DateTime CreatedDate
        {
            get
            {
                // Without an entity this reads as DateTime.MinValue, the same value an unset
                // non-nullable date holds.
                return Entity != null ? Entity.CreatedDate : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string CreatedByUsrName
        {
            get
            {
                return Entity != null ? Entity.CreatedByUsrName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByUsrName, value))
                    {
                        Entity.CreatedByUsrName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedByUsrName);
                }
            }
        }
        #endregion

        public CrewCentralisedRequestMemoDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new CrewCentralisedRequestMemoDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The command exists here only if RemoveNotesCommand was read before this point;
            // otherwise there is nothing to refresh, and the first read creates the command later.
            if (_removeNotesCommand != null)
            {
                _removeNotesCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
