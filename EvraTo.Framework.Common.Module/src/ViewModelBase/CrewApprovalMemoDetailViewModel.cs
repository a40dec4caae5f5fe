/*
 * Wraps one CrewApprovalMemoDetail entity as a bindable view model. Each entity property reads
 * through to the wrapped entity and writes back to it. A write calls AddConditionalIsDirty only
 * when the value differs, and raises PropertyChanged after every write while an entity is present.
 * A note row can also ask its owner to drop it: RemoveNoteCommand runs RemoveNote, which invokes
 * the RemoveNotesReqeusted delegate with this wrapper and then calls Cleanup. The command is
 * enabled, and RemoveNote acts, only while AmeId is null, empty or whitespace, and the owner must
 * assign the delegate before the command can do anything.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewApprovalMemoDetailViewModel : BaseEntityWrapper<CrewApprovalMemoDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewApprovalMemoDetailViewModel(CrewApprovalMemoDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewApprovalMemoDetailViewModel(CrewApprovalMemoDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewApprovalMemoDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewApprovalMemoDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewApprovalMemoDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CrewApprovalMemoDetailViewModel()
        {
        }

        /// <summary>
        /// Asks the owner to take this note out of its list.
        /// </summary>
        public System.Action<CrewApprovalMemoDetailViewModel> RemoveNotesReqeusted;

        #region properties

        /// <summary>
        /// Backing field for RemoveNoteCommand; it stays null until the property is first read.
        /// </summary>
        private RelayCommand _removeNoteCommand;
        public RelayCommand RemoveNoteCommand
        {
            get
            {
                // The command is built on first read and then cached, so every binding shares one
                // instance. CanRemoveNote is passed as its can-execute check, so the command
                // reports itself disabled whenever AmeId holds text.
                return this._removeNoteCommand ?? (this._removeNoteCommand = new RelayCommand(this.RemoveNote, this.CanRemoveNote));
            }
        }

        /// <summary>
        /// Runs when the command executes. The owner does the actual removal through the delegate;
        /// this method only signals it and then cleans up.
        /// </summary>
        private void RemoveNote()
        {
            // The check is repeated here because the command's Execute can be called without first
            // asking CanExecute; with AmeId set, nothing happens.
            if (this.CanRemoveNote())
            {
                // With no delegate assigned the call does nothing and Cleanup is skipped, so the
                // wrapper stays usable.
                if (RemoveNotesReqeusted != null)
                {
                    this.RemoveNotesReqeusted(this);
                    // Cleanup comes after the delegate, so the owner still sees an intact wrapper
                    // while it takes it out of its list.
                    this.Cleanup();
                }
            }
        }

        private bool CanRemoveNote()
        {
            // For example, an AmeId of null, "" or "   " gives true and allows removal, while any
            // value containing a non-whitespace character gives false.
            return string.IsNullOrWhiteSpace(AmeId);
        }

        #endregion properties        


        #region Entity Properties

        /// <summary>
        /// Every entity property below follows one pattern. The getter returns the type's default
        /// when there is no entity, and the setter does nothing at all, not even notify, when there
        /// is none.
        /// </summary>
        public string AmeId
        {
            get
            {
                return this.Entity != null ? this.Entity.AmeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares string content here, so assigning an equal string
                    // leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.AmeId, value))
                    {
                        this.Entity.AmeId = value;
                        this.AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value was equal and nothing was
                    // marked dirty, so bindings refresh on every assignment.
                    this.RaisePropertyChanged(() => this.AmeId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string ServiceId
        {
            get
            {
                return this.Entity != null ? this.Entity.ServiceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceId, value))
                    {
                        this.Entity.ServiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceId);
                }
            }
        }

        public string PlanningStatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.PlanningStatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningStatusId, value))
                    {
                        this.Entity.PlanningStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PlanningStatusId);
                }
            }
        }

        public string Notes
        {
            get
            {
                return this.Entity != null ? this.Entity.Notes : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Notes, value))
                    {
                        this.Entity.Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        public bool IsCancelled
        {
            get
            {
                // Reads as false when no entity is wrapped, which looks the same as an entity
                // whose flag is false.
                return this.Entity != null ? this.Entity.IsCancelled : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed, so object.Equals compares their values: setting true
                    // over true marks nothing dirty.
                    if (!object.Equals(this.Entity.IsCancelled, value))
                    {
                        this.Entity.IsCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCancelled);
                }
            }
        }

        public System.DateTime CreatedDate
        {
            get
            {
                // Without an entity this returns default(DateTime), which equals
                // DateTime.MinValue, rather than null, since the type is not nullable.
                return this.Entity == null ? new System.DateTime() : this.Entity.CreatedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as equal and is not marked dirty.
                    if (!object.Equals(this.Entity.CreatedDate, value))
                    {
                        this.Entity.CreatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedDate);
                }
            }
        }

        public string CreatedByUsrName
        {
            get
            {
                return this.Entity != null ? this.Entity.CreatedByUsrName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedByUsrName, value))
                    {
                        this.Entity.CreatedByUsrName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedByUsrName);
                }
            }
        }

        #endregion Entity Properties
    }
}
