/*
 * Wraps a HazoccAttributeDetail entity for binding. Each entity-backed property reads through to
 * Entity, and its setter writes back only when an entity exists, calls AddConditionalIsDirty only
 * when the value really changed, and then raises a change notification. Both constructors end in
 * OnInitialised, which copies a non-null AttributeBitValue into separate Yes and No flags and then
 * calls the AddValidations hook. Those two flags live in fields of this class, not on the entity,
 * so after construction they change only through their own setters.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazoccAttributeDetailViewModel : BaseEntityWrapper<HazoccAttributeDetail>
    {
        /// <summary>
        /// Empty hook, virtual so a derived class can register validations. OnInitialised calls it
        /// last, after the Yes/No flags have been taken from the entity.
        /// </summary>
        public virtual void AddValidations()
        {
        }

        /// <summary>
        /// Backing fields for AttributeBitValueYes and AttributeBitValueNo. Both start false, and
        /// both are set together only when the entity's AttributeBitValue has a value.
        /// </summary>
        bool _attributeBitValueYes;
        bool _attributeBitValueNo;
        string _radioButtonGroupName;

        /// <summary>
        /// Wraps a newly created HazoccAttributeDetail and passes isStartMarkingDirty through to
        /// the base. OnInitialised runs in the body, so the base constructor has finished before
        /// AttributeBitValue is read.
        /// </summary>
        public HazoccAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new HazoccAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, passing fixed flags to the base instead of taking
        /// isStartMarkingDirty. It runs the same OnInitialised, so the Yes/No flags reflect the
        /// stored value.
        /// </summary>
        public HazoccAttributeDetailViewModel(HazoccAttributeDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        void OnInitialised()
        {
            // When AttributeBitValue is null, neither flag is touched and both stay false.
            if (AttributeBitValue != null)
            {
                // The null check above keeps this cast from throwing. For example, a stored true
                // gives Yes = true and, below, No = false.
                _attributeBitValueYes = (bool)AttributeBitValue;
                RaisePropertyChanged(() => AttributeBitValueYes);

                // The ! is lifted over bool? and yields bool? again, hence the cast. A stored
                // false gives No = true and Yes = false.
                _attributeBitValueNo = (bool)!AttributeBitValue;
                RaisePropertyChanged(() => AttributeBitValueNo);
            }

            AddValidations();
        }

        /// <summary>
        /// Every entity-backed property below follows this shape. With no Entity, the getter
        /// returns null and the setter does nothing, not even a notification.
        /// </summary>
        public string IhaId
        {
            get { return Entity != null ? Entity.IhaId : null; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals compares strings by value and treats two nulls as
                    // equal, so only a real change reaches AddConditionalIsDirty.
                    if (!Equals(Entity.IhaId, value))
                    {
                        Entity.IhaId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so every set notifies
                    // while an entity exists.
                    RaisePropertyChanged(() => IhaId);
                }
            }
        }
        public string IadId
        {
            get { return Entity != null ? Entity.IadId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IadId);
                }
            }
        }
        public string LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }
        /// <summary>
        /// Changing this after construction does not update AttributeBitValueYes or
        /// AttributeBitValueNo, because OnInitialised copied those from it once.
        /// </summary>
        public bool? AttributeBitValue
        {
            get { return Entity != null ? Entity.AttributeBitValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeBitValue, value))
                    {
                        Entity.AttributeBitValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeBitValue);
                }
            }
        }
        public string AttributeTextValue
        {
            get { return Entity != null ? Entity.AttributeTextValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeTextValue, value))
                    {
                        Entity.AttributeTextValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeTextValue);
                }
            }
        }
        public decimal? AttributeNumericValue
        {
            get { return Entity != null ? Entity.AttributeNumericValue : null; }
            set
            {
                if (Entity != null)
                {
                    // Both decimal? values are boxed and compared numerically, so replacing 1.0m
                    // with 1.00m does not call AddConditionalIsDirty.
                    if (!Equals(Entity.AttributeNumericValue, value))
                    {
                        Entity.AttributeNumericValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeNumericValue);
                }
            }
        }
        public DateTime? AttributeDateTimeValue
        {
            get { return Entity != null ? Entity.AttributeDateTimeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeDateTimeValue, value))
                    {
                        Entity.AttributeDateTimeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeDateTimeValue);
                }
            }
        }
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }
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
        /// <summary>
        /// This property is non-nullable, so with no entity the getter returns false instead of
        /// null.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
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
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }
        public string ShortCode
        {
            get { return Entity != null ? Entity.ShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        public string Hint
        {
            get { return Entity != null ? Entity.Hint : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hint, value))
                    {
                        Entity.Hint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hint);
                }
            }
        }

        /// <summary>
        /// This flag is held only in this view model. Setting it writes nothing to the entity,
        /// leaves AttributeBitValueYes as it was, and does not call AddConditionalIsDirty.
        /// </summary>
        public bool AttributeBitValueNo
        {
            get { return _attributeBitValueNo; }
            set
            {
                _attributeBitValueNo = value;
                RaisePropertyChanged(() => AttributeBitValueNo);
            }
        }

        /// <summary>
        /// Like AttributeBitValueNo, this is a view-only flag that notifies on every set, even when
        /// the value is unchanged.
        /// </summary>
        public bool AttributeBitValueYes
        {
            get { return _attributeBitValueYes; }
            set
            {
                _attributeBitValueYes = value;
                RaisePropertyChanged(() => AttributeBitValueYes);
            }
        }
    }
}
