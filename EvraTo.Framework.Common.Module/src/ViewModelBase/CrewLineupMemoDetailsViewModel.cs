/*
 * Wraps a CrewLineupMemoDetails entity as a bindable note and lets the note ask its owner to
 * remove it. The owner subscribes to RemoveNotesRequested; RemoveNoteCommand, built on first read,
 * runs RemoveNote, which hands the note to that delegate and then tears it down through Cleanup.
 * The property setters share one pattern: write to the entity and call AddConditionalIsDirty only
 * on a real change, raise PropertyChanged on every assignment, and ignore writes while Entity is
 * null.
 */
using System;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared.Data;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewLineupMemoDetailsViewModel : BaseEntityWrapper<CrewLineupMemoDetails>
    {
        /// <summary>
        /// Asks the owner to take this note out of its list.
        /// </summary>
        public System.Action<CrewLineupMemoDetailsViewModel> RemoveNotesRequested;

        /// <summary>
        /// Clearing the delegate releases the owner's handler, and clearing the command field means
        /// a later read of RemoveNoteCommand builds a new command instead of returning the old one;
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            RemoveNotesRequested = null;

            _removeNoteCommand = null;
            base.Cleanup();
        }

        private RelayCommand _removeNoteCommand;
        public RelayCommand RemoveNoteCommand
        {
            get
            {
                // The null-coalescing assignment caches the command, so every read returns the
                // same instance until Cleanup clears the field.
                return _removeNoteCommand
                    ?? (_removeNoteCommand = new RelayCommand(RemoveNote));
            }
        }
        private void RemoveNote()
        {
            // With no subscriber the command does nothing at all, not even Cleanup, so the note
            // stays intact.
            if (RemoveNotesRequested != null)
            {
                // The owner is called before Cleanup, so its handler still sees the delegate and
                // command in place; after Cleanup the delegate is null, so running the command
                // again returns early.
                RemoveNotesRequested(this);
                Cleanup();
            }
        }
        #region Public Properties

        public string LmmId
        {
            get { return Entity?.LmmId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LmmId, value))
                    {
                        Entity.LmmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LmmId);
                }
            }
        }

        public string LineupId
        {
            get { return Entity?.LineupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LineupId);
                }
            }
        }

        public int CommentType
        {
            // With no entity this yields 0 rather than failing; object.Equals boxes both ints and
            // compares their values, so writing the same number flags nothing dirty.
            get { return Entity?.CommentType ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CommentType, value))
                    {
                        Entity.CommentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CommentType);
                }
            }
        }        

        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        public bool IsCancelled
        {
            // With no entity this yields false, which a binding cannot tell apart from a note that
            // is not cancelled.
            get { return Entity?.IsCancelled ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCancelled);
                }
            }
        }

        public DateTime CreatedDate
        {
            // With no entity this yields default(DateTime), the same value as DateTime.MinValue,
            // rather than null.
            get { return Entity?.CreatedDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedDate);
                }
            }
        }

        public string CreatedByUsrName
        {
            get { return Entity?.CreatedByUsrName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByUsrName, value))
                    {
                        Entity.CreatedByUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedByUsrName);
                }
            }
        }

        #endregion
    }
}
