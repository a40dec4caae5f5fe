/*
 * Wraps an OfficeMocTaskDocumentChecklist entity for binding. Most properties read and write
 * straight through to Entity, while IsDuplicate and SelectedType are held on the view model
 * itself. Each entity-backed setter does nothing when no entity is attached. Otherwise it writes
 * and marks the wrapper dirty only on a real change, and then raises PropertyChanged either way. A
 * status change also raises external changes, which Cleanup detaches, and constructors that take a
 * context run OnInitialised to create validations.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange
{
    public partial class OfficeMocTaskDocumentChecklistViewModel : BaseEntityWrapper<OfficeMocTaskDocumentChecklist>
    {

        #region Fields
        #endregion
        #region Public Events

        #endregion

        #region Public Properties
        /// <summary>
        /// Kept on the view model rather than the entity, so changing it never touches Entity and
        /// never calls AddConditionalIsDirty; Set raises the notification.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        public OfficeMOCAttributeLookup SelectedType
        {
            get { return _selectedType; }
            set
            {
                // Set reports whether the stored value changed, so OnSelectedTypeChanged runs only
                // on a real change; assigning the same lookup twice triggers it once.
                if (Set(() => SelectedType, ref _selectedType, value))
                { OnSelectedTypeChanged(); }
            }
        }

        /// <summary>
        /// Get or set Checklist Status Id
        /// </summary>
        public string ChecklistStatusId
        {
            get
            {
                // With no entity attached, every entity-backed getter falls back to the type
                // default: null for strings and false for bools.
                return Entity != null ? Entity.ChecklistStatusId : default(string);
            }
            set
            {
                // Assignments made while Entity is null are dropped with no notification at all.
                if (Entity != null)
                {
                    // Static Equals compares by value, so assigning an equal string leaves both
                    // the entity and the dirty state untouched.
                    if (!Equals(Entity.ChecklistStatusId, value))
                    {
                        Entity.ChecklistStatusId = value;
                        base.AddConditionalIsDirty();
                        // Runs only after the new value is stored on the entity, so
                        // RaiseExternalChanges listeners see the updated status.
                        OnChecklistStatusIdChanged();
                    }
                    // Raised even when the value was unchanged. For example, setting
                    // ChecklistStatusId from "A" to "A" skips the dirty mark and the external
                    // changes but still notifies bindings.
                    RaisePropertyChanged(() => ChecklistStatusId);
                }
            }
        }

        /// <summary>
        /// Get or set Mtc Id
        /// </summary>
        public string MtcId
        {
            get
            {
                return Entity != null ? Entity.MtcId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtcId, value))
                    {
                        Entity.MtcId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MtcId);
                }
            }
        }

        /// <summary>
        /// Get or set Ves Id
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Get or set Mtd Id
        /// </summary>
        public string MtdId
        {
            get
            {
                return Entity != null ? Entity.MtdId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MtdId);
                }
            }
        }

        /// <summary>
        /// Get or set Moa Id Checklist
        /// </summary>
        public string MoaIdChecklist
        {
            get
            {
                return Entity != null ? Entity.MoaIdChecklist : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaIdChecklist, value))
                    {
                        Entity.MoaIdChecklist = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MoaIdChecklist);
                }
            }
        }

        /// <summary>
        /// Get or set Moa Description Checklist
        /// </summary>
        public string ChecklistDescription
        {
            get
            {
                return Entity != null ? Entity.ChecklistDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChecklistDescription, value))
                    {
                        Entity.ChecklistDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChecklistDescription);
                }
            }
        }

        /// <summary>
        /// Get or set Description
        /// </summary>
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Get or set Is Required
        /// </summary>
        public bool IsRequired
        {
            get
            {
                return Entity != null ? Entity.IsRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed before comparison and Equals still compares them by
                    // value, so setting true over true only raises the notification.
                    if (!Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }

        /// <summary>
        /// Get or set Is Deleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Wraps an existing entity with dirty marking on by default. The base receives false where
        /// the context-only constructor passes true, which is the only other difference between the
        /// two paths.
        /// </summary>
        public OfficeMocTaskDocumentChecklistViewModel(OfficeMocTaskDocumentChecklist entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public OfficeMocTaskDocumentChecklistViewModel(OfficeMocTaskDocumentChecklist entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public OfficeMocTaskDocumentChecklistViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity, so a new checklist row starts with every entity-backed property
        /// at its default.
        /// </summary>
        public OfficeMocTaskDocumentChecklistViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeMocTaskDocumentChecklist(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Calls no context-taking base constructor and skips OnInitialised, so an instance made
        /// this way has no validations created.
        /// </summary>
        public OfficeMocTaskDocumentChecklistViewModel()
        {
        }
        #endregion Public Methods

        #region Methods
        /// <summary>
        /// <see cref="BaseEntityWrapper">
        /// </see>Specific
        /// </summary>
        private void OnInitialised()
        {
            // Called by each context-taking constructor after the base constructor has attached
            // the entity.
            CreateValidations();
        }

        /// <summary>
        /// Checklist Status Id Changed Event
        /// </summary>
        private void OnChecklistStatusIdChanged()
        {
            RaiseExternalChanges();
        }
        #endregion
        
        #region Overrides of BaseViewModel

        /// <summary>
        /// Releases the external change handler.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared before base cleanup so that no external-change handler stays attached to
            // this instance.
            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
