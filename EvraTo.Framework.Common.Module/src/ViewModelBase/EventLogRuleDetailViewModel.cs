/*
 * Wraps an EventLogRuleDetail so a view can bind to and edit its fields, and adds mandatory-field
 * checks plus a separate nullable choice for the action-required flag. Each entity-backed property
 * reads through to Entity, returning null or false when there is none. Its setter writes only a
 * changed value, calls AddConditionalIsDirty for it, and raises change notification even when the
 * value was equal. The context-taking constructors run OnInitialised after the base constructor to
 * seed SelectedActionRequired and register the checks; the parameterless constructor skips both.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EventLogRuleDetailViewModel : BaseEntityWrapper<EventLogRuleDetail>
    {
        /// <summary>
        /// Backing field for SelectedActionRequired; it stays null until OnInitialised copies
        /// ActionRequired into it or the view sets it, and null is the value its mandatory check
        /// rejects.
        /// </summary>
        private bool? _selectedActionRequired = null;
        /// <summary>
        /// Nullable rule id read in OnInitialised to decide whether SelectedActionRequired is
        /// seeded from the entity.
        /// </summary>
        public int? EventLogRuleId
        {
            get
            {                
                return Entity != null ? Entity.EventLogRuleId : default(int?);
            }
            set
            {
                // Without an entity the setter does nothing at all, not even notify, so the
                // assigned value is dropped.
                if(Entity != null)
                {
                    // object.Equals compares the boxed values, so two nulls or two equal ids count
                    // as unchanged and skip AddConditionalIsDirty.
                    if (!object.Equals(Entity.EventLogRuleId, value))
                    {
                        Entity.EventLogRuleId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every set that has an entity, including a repeated value, so
                    // bindings are refreshed either way.
                    RaisePropertyChanged(() => EventLogRuleId);
                }
            }
        }
        /// <summary>
        /// Mandatory under the IsNullOrEmpty check registered below: null and "" fail,
        /// whitespace-only text passes.
        /// </summary>
        public string EventLogText
        {
            get
            {
                return Entity != null ? Entity.EventLogText : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventLogText, value))
                    {
                        Entity.EventLogText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventLogText);
                }
            }
        }
        /// <summary>
        /// Mandatory under the same IsNullOrEmpty rule as EventLogText.
        /// </summary>
        public string Functionality
        {
            get
            {
                return Entity != null ? Entity.Functionality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Functionality, value))
                    {
                        Entity.Functionality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Functionality);
                }
            }
        }
        public string EventLogType
        {
            get
            {
                return Entity != null ? Entity.EventLogType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventLogType, value))
                    {
                        Entity.EventLogType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventLogType);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false, which a bound control cannot tell apart from an
        /// inactive rule.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Non-nullable flag on the entity; the form edits SelectedActionRequired instead, and
        /// nothing in this class copies that choice back here.
        /// </summary>
        public bool ActionRequired
        {
            get
            {
                return Entity != null ? Entity.ActionRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionRequired, value))
                    {
                        Entity.ActionRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionRequired);
                }
            }
        }
        public string ActionCode
        {
            get
            {
                return Entity != null ? Entity.ActionCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionCode, value))
                    {
                        Entity.ActionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionCode);
                }
            }
        }
        public string ActionComment
        {
            get
            {
                return Entity != null ? Entity.ActionComment : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionComment, value))
                    {
                        Entity.ActionComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionComment);
                }
            }
        }
        public string CreatedBy
        {
            get
            {
                return Entity != null ? Entity.CreatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get
            {                
                return Entity != null ? Entity.CreatedOn : default(DateTime?);
            }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            get
            {                
                return Entity != null ? Entity.UpdatedOn : default(DateTime?);
            }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #region Additional Custom Code
        /// <summary>
        /// Called at the end of each context-taking constructor, after the base constructor, so the
        /// reads here go through the entity it received.
        /// </summary>
        private void OnInitialised()
        {
            // Only an id of exactly 0 skips seeding: id 5 with ActionRequired true sets the choice
            // to true, id 0 leaves it null so the user must pick, and a null id compares unequal
            // to 0 and is seeded too.
            if (EventLogRuleId != 0)
            {
                _selectedActionRequired = ActionRequired;
                // The field is written directly, bypassing the setter, so this raise is what tells
                // a bound view about the seeded value.
                RaisePropertyChanged(() => SelectedActionRequired);
            }
            // Registered only from here, so instances built by the parameterless constructor carry
            // no field checks.
            AddPropertyValidations();
        }
        #endregion
        #region Property Validations
        /// <summary>
        /// Registers four checks keyed by property; each delegate returns the message when its rule
        /// fails and null when it passes.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => EventLogText, delegate
            {
                return string.IsNullOrEmpty(EventLogText) ? "Field is mandatory." : null;
            });

            // Checks the nullable choice, not the entity flag: false is a valid answer, only an
            // unanswered null fails.
            AddPropertyValidation(() => SelectedActionRequired, delegate
            {
                return !SelectedActionRequired.HasValue ? "Field is mandatory." : null;
            });

            AddPropertyValidation(() => Functionality, delegate
            {
                return string.IsNullOrEmpty(Functionality) ? "Field is mandatory." : null;
            });
            AddPropertyValidation(() => EventLogType, delegate
            {
                return string.IsNullOrEmpty(EventLogType) ? "Field is mandatory." : null;
            });
        }
        #endregion

        /// <summary>
        /// Nullable counterpart of ActionRequired that lets the form start unanswered; it lives
        /// only in this wrapper.
        /// </summary>
        public bool? SelectedActionRequired
        {
            get { return _selectedActionRequired; }
            set
            {
                // Unlike the entity-backed setters it never compares values or calls
                // AddConditionalIsDirty, so picking a value leaves the entity untouched.
                _selectedActionRequired = value;
                RaisePropertyChanged(() => SelectedActionRequired);
            }
        }

        #region Constructors

        public EventLogRuleDetailViewModel(EventLogRuleDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here, where the caller supplies the entity, and true in
        /// the overload that creates a new EventLogRuleDetail.
        /// </summary>
        public EventLogRuleDetailViewModel(EventLogRuleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public EventLogRuleDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public EventLogRuleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EventLogRuleDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not run, so SelectedActionRequired stays null and no validations are
        /// registered.
        /// </summary>
        public EventLogRuleDetailViewModel()
        {
        }

        #endregion
    }
}
