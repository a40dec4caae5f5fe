/*
 * Wraps a MemoDetail entity for binding and adds a remove action. RemoveNoteCommand runs
 * RemoveNote, which hands this wrapper to whatever is set in RemoveNotesReqeusted and then cleans
 * up, but only while MemoId is null. The constructors for an existing entity pass false to the
 * base, while those for a new entity create an empty MemoDetail and pass true; both default
 * isStartMarkingDirty to true, and the parameterless one supplies no entity. Property accessors
 * read through to Entity, and they only write, call AddConditionalIsDirty and notify when an
 * entity is present.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MemoDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.MemoDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public MemoDetailViewModel(EvraTo.Contracts.Custom.Crew.MemoDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public MemoDetailViewModel(EvraTo.Contracts.Custom.Crew.MemoDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public MemoDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public MemoDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Crew.MemoDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public MemoDetailViewModel()
        {
        }

        /// <summary>
        /// This is a single callback slot: assigning with = replaces any earlier handler, and once
        /// Cleanup sets it to null, RemoveNote does nothing.
        /// </summary>
        public Action<MemoDetailViewModel> RemoveNotesReqeusted;
        /// <summary>
        /// Backing field for the lazily built command. It is null until RemoveNoteCommand is first
        /// read, and null again after Cleanup.
        /// </summary>
        private RelayCommand _removeNoteCommand;
        public string MemoId
        {
            get
            {
                if (Entity != null) return Entity.MemoId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemoId, value))
                    {
                        Entity.MemoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoId);
                }
            }
        }

        public string HeaderId
        {
            get
            {
                if (Entity != null) return Entity.HeaderId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        public string Notes
        {
            get
            {
                if (Entity != null) return Entity.Notes;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string CreatedByName
        {
            get
            {
                if (Entity != null) return Entity.CreatedByName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        /// <summary>
        /// This date is not nullable, so with no entity the getter returns DateTime.MinValue rather
        /// than null, unlike CreatedOnUTC.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                if (Entity != null) return Entity.CreatedDate;
                return default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public DateTime? CreatedOnUTC
        {
            get
            {
                if (Entity != null) return Entity.CreatedOnUTC;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // A Local value and a Utc value with equal ticks compare equal here, so
                    // changing only the Kind is not written and does not reach
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.CreatedOnUTC, value))
                    {
                        Entity.CreatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOnUTC);
                }
            }
        }

        /// <summary>
        /// The command is built on first access and reused after that. A RelayCommand created with
        /// only an execute action can always execute, so the MemoId check lives inside RemoveNote.
        /// </summary>
        public RelayCommand RemoveNoteCommand => _removeNoteCommand ?? (_removeNoteCommand = new RelayCommand(RemoveNote));

        private void RemoveNote()
        {
            // Removal happens only when MemoId is null. With an id set, or with no handler
            // attached, executing the command does nothing at all.
            if (RemoveNotesReqeusted != null && MemoId == null)
            {
                RemoveNotesReqeusted(this);
                // The handler runs first, so it receives this wrapper before anything is torn
                // down. Cleanup then drops the handler and the command, so a second execution is a
                // no-op.
                Cleanup();
            }
        }

        public override void Cleanup()
        {
            // Clearing the handler before base.Cleanup drops this wrapper's reference to the
            // subscriber, and nulling the command lets a later read build a fresh one.
            RemoveNotesReqeusted = null;
            _removeNoteCommand = null;
            base.Cleanup();
        }
    }
}
