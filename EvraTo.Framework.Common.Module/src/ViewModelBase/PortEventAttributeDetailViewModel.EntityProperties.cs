/*
 * Holds the constructors and the entity-backed fields of the port event attribute view model. The
 * constructors that take a navigation context chain in pairs, so each instance reaches
 * OnInitialised exactly once, and OnInitialised registers the Value rule through AddValidations.
 * The parameterless constructor skips that step. Each property reads straight from Entity and
 * falls back to its type's default when none is attached. Each setter compares with Equals, writes
 * and calls AddConditionalIsDirty only on a real change, and raises PropertyChanged on every call
 * while an Entity is present, so bound controls refresh even when the value is unchanged.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one port event fuel or tank reading. Validation of Value is handed to the owner
    /// through ValidateAttribute, and changes to Value are reported through ValueChanged.
    /// </summary>
    public partial class PortEventAttributeDetailViewModel : BaseEntityWrapper<PortEventAttributeDetail>
    {

        #region Events

        /// <summary>
        /// Registers the Value rule once per instance. It runs after the base constructor has
        /// attached the entity, so the rule is bound to a wrapper that already has data. Because
        /// the chained constructors have empty bodies, a second registration never happens.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Turns dirty marking on by default and hands off to the three-argument constructor, which
        /// does the initialisation, so OnInitialised is not called twice.
        /// </summary>
        public PortEventAttributeDetailViewModel(PortEventAttributeDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps an existing entity. isStartMarkingDirty goes straight to the base class unchanged,
        /// and what it controls is decided there.
        /// </summary>
        public PortEventAttributeDetailViewModel(PortEventAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context: context, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shortcut for a blank record with dirty marking on. It delegates to the two-argument
        /// constructor, which creates the entity.
        /// </summary>
        public PortEventAttributeDetailViewModel(INavigationContext context) 
            : this(context,true) 
        { }

        /// <summary>
        /// Creates an empty PortEventAttributeDetail and passes isNew: true to the base. That flag
        /// belongs to the wrapper and is separate from the entity's own IsNew property further
        /// down, which this constructor does not set.
        /// </summary>
        public PortEventAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortEventAttributeDetail(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves Entity unset and registers no validation. Every getter then returns its default,
        /// and every setter does nothing.
        /// </summary>
        public PortEventAttributeDetailViewModel() { }

        #endregion

        #region Properties

        /// <summary>
        /// Equals treats null and an empty string as different, so switching RobTypeId between them
        /// counts as a real change and marks the record dirty. The other string fields below behave
        /// the same way.
        /// </summary>
        public string RobTypeId
        {
            get { return Entity != null ? Entity.RobTypeId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobTypeId, value))
                    {
                        Entity.RobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RobTypeId);
                }
            }
        }

        /// <summary>
        /// Display text stored on the entity. An edit to it is tracked for dirty state like any
        /// stored identifier, even though it only names the fuel type.
        /// </summary>
        public string FuelTypeName
        {
            get { return Entity != null ? Entity.FuelTypeName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FuelTypeName, value))
                    {
                        Entity.FuelTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelTypeName);
                }
            }
        }

        /// <summary>
        /// OnValueChanged reads PpeId to decide whether clearing Value marks the reading deleted.
        /// Changing PpeId later does not recompute IsDeleted, because only a real change to Value
        /// does. Set PpeId before clearing Value if the deleted flag should follow it.
        /// </summary>
        public string PpeId
        {
            get { return Entity != null ? Entity.PpeId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpeId, value))
                    {
                        Entity.PpeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpeId);
                }
            }
        }

        /// <summary>
        /// Identifier of the attribute this reading belongs to. It is stored as given, and no
        /// format check runs here.
        /// </summary>
        public string AttributeId
        {
            get { return Entity != null ? Entity.AttributeId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeId, value))
                    {
                        Entity.AttributeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeId);
                }
            }
        }

        /// <summary>
        /// The bool is boxed for Equals, so assigning false over false is not a change. Without an
        /// Entity the getter reports false, which looks the same as a stored false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return Entity != null ? Entity.IsReadOnly : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReadOnly, value))
                    {
                        Entity.IsReadOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReadOnly);
                }
            }
        }

        /// <summary>
        /// Stored beside IsReadOnly on the entity. Nothing in this class links the two flags or
        /// makes one follow the other.
        /// </summary>
        public bool IsViewOnly
        {
            get { return Entity != null ? Entity.IsViewOnly : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsViewOnly, value))
                    {
                        Entity.IsViewOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsViewOnly);
                }
            }
        }

        /// <summary>
        /// Returns 0 when no Entity is attached, which cannot be told apart from a real index of 0.
        /// Reassigning the same index leaves the dirty state untouched.
        /// </summary>
        public int SortIndex
        {
            get { return Entity != null ? Entity.SortIndex : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }

        /// <summary>
        /// Also written by OnValueChanged whenever Value changes, so a value set afterwards can
        /// overwrite a flag set here.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Event type key carried on the reading row. It is stored as given, with no lookup or
        /// check against known event types.
        /// </summary>
        public string PpfId
        {
            get { return Entity != null ? Entity.PpfId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }

        /// <summary>
        /// Passed through to the entity unchanged. Assigning an equal string is ignored for dirty
        /// tracking.
        /// </summary>
        public string SpaId
        {
            get { return Entity != null ? Entity.SpaId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string AttributeName
        {
            get { return Entity != null ? Entity.AttributeName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        /// <summary>
        /// TankId and GrdId identify the tank and grade; TankName and GradeName hold their display
        /// text. The wrapper does not keep the id and name pairs in step.
        /// </summary>
        public string TankId
        {
            get { return Entity != null ? Entity.TankId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }

        public string GrdId
        {
            get { return Entity != null ? Entity.GrdId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        /// <summary>
        /// Display name only. Editing it marks the row dirty, just as changing TankId does.
        /// </summary>
        public string TankName
        {
            get { return Entity != null ? Entity.TankName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankName);
                }
            }
        }

        public string GradeName
        {
            get { return Entity != null ? Entity.GradeName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GradeName, value))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeName);
                }
            }
        }


        /// <summary>
        /// Stored as given. Like the other identifiers, null and an empty string are different
        /// values here.
        /// </summary>
        public string PsfId
        {
            get { return Entity != null ? Entity.PsfId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        /// <summary>
        /// Free text stored on the entity. No length or blank check runs in this class.
        /// </summary>
        public string Reason
        {
            get { return Entity != null ? Entity.Reason : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        /// <summary>
        /// The entity's own new-record flag, separate from the isNew passed to the base
        /// constructor. Setting it to true on a loaded row counts as a real change and marks the
        /// wrapper dirty.
        /// </summary>
        public bool IsNew
        {
            get { return Entity != null ? Entity.IsNew : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNew, value))
                    {
                        Entity.IsNew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNew);
                }
            }
        }

        #endregion
        #region Methods
        #endregion

    }
}
