/*
 * Wraps a PayScaleAccountMappingDetail entity so that each of its fields can be bound as a
 * property that reads from and writes straight to that entity. Every property follows one pattern.
 * The getter yields null, or the type's default, when no entity is set. The setter does nothing in
 * that case; otherwise it stores a changed value, calls AddConditionalIsDirty and calls
 * RaisePropertyChanged. This class keeps no values of its own, so the entity is the only store.
 * The three constructors choose between a fresh entity flagged as new and a supplied entity whose
 * flag the caller gives.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Derives from BaseEntityWrapper&lt;PayScaleAccountMappingDetail&gt;, which supplies the
    /// Entity property used throughout. Every member declared here passes through to one field of
    /// that entity.
    /// </summary>
    public class PayScaleAccountMappingDetailViewModel: BaseEntityWrapper<PayScaleAccountMappingDetail>
    {
        public string PayScaleAccountMappingId
        {
            get
            {
                // With no entity the getter returns null instead of failing, so a binding can read
                // before an entity exists. Every string and nullable property below behaves the
                // same way.
                return Entity == null ? null : Entity.PayScaleAccountMappingId;
            }
            set
            {
                // When Entity is null the assignment is dropped and no notification is raised, so
                // a bound control gets no signal that its write was lost.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the same text again never reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.PayScaleAccountMappingId, value))
                    {
                        Entity.PayScaleAccountMappingId = value;
                        // Only a real change reaches this call, and it is the only link in this
                        // class between an edit and the base class's dirty handling.
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so it fires on every
                    // assignment while an entity is present, even when the value did not change.
                    RaisePropertyChanged(() => this.PayScaleAccountMappingId);
                }
            }
        }
        public string ClientIdentifier
        {
            get
            {
                return Entity == null ? null : Entity.ClientIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientIdentifier, value))
                    {
                        Entity.ClientIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClientIdentifier);
                }
            }
        }

        public string PayScaleItemId
        {
            get
            {
                return Entity == null ? null : Entity.PayScaleItemId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleItemId, value))
                    {
                        Entity.PayScaleItemId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayScaleItemId);
                }
            }
        }

        public string PayScaleItemName
        {
            get
            {
                return Entity == null ? null : Entity.PayScaleItemName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleItemName, value))
                    {
                        Entity.PayScaleItemName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayScaleItemName);
                }
            }
        }

        public string AccountCodeId
        {
            get
            {
                return Entity == null ? null : Entity.AccountCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeId, value))
                    {
                        Entity.AccountCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountCodeId);
                }
            }
        }

        public string AccountCode
        {
            get
            {
                return Entity == null ? null : Entity.AccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }

        public string AccountDecription
        {
            get
            {
                return Entity == null ? null : Entity.AccountDecription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDecription, value))
                    {
                        Entity.AccountDecription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountDecription);
                }
            }
        }

        public bool IsCancelled
        {
            get
            {
                // For a non-nullable bool the no-entity fallback is default(bool), which is false,
                // so a missing entity reads the same as a record that is not cancelled.
                return Entity == null ? default(bool) : Entity.IsCancelled;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so assigning true
                    // over true counts as no change and does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCancelled);
                }
            }
        }

        public bool? Deduction
        {
            get
            {
                // Deduction has three states. Null comes back both when the entity has no value
                // and when there is no entity, and this property cannot tell the two apart.
                return Entity == null ? null : Entity.Deduction;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Deduction, value))
                    {
                        Entity.Deduction = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Deduction);
                }
            }
        }
        public string Comment
        {
            get
            {
                return Entity == null ? null : Entity.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public bool? IsCommentRequiredInPortage
        {
            get
            {
                return Entity == null ? null : Entity.IsCommentRequiredInPortage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCommentRequiredInPortage, value))
                    {
                        Entity.IsCommentRequiredInPortage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCommentRequiredInPortage);
                }
            }
        }
        public string ClientPayscaleItemAccountingName
        {
            get
            {
                return Entity == null ? null : Entity.ClientPayscaleItemAccountingName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientPayscaleItemAccountingName, value))
                    {
                        Entity.ClientPayscaleItemAccountingName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClientPayscaleItemAccountingName);
                }
            }
        }

        /// <summary>
        /// Same shape as IsCancelled: it reads false with no entity, and setting it without an
        /// entity has no effect.
        /// </summary>
        public bool IsSumTransaction
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsSumTransaction;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSumTransaction, value))
                    {
                        Entity.IsSumTransaction = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsSumTransaction);
                }
            }
        }


        /// <summary>
        /// Creates a new empty entity, passes no navigation context, and passes true as the third
        /// base argument, which the three-argument constructor below names isNew.
        /// </summary>
        public PayScaleAccountMappingDetailViewModel()
            : base(new PayScaleAccountMappingDetail(), null, true)
        {
        }

        /// <summary>
        /// Same as the parameterless form, but keeps the given navigation context.
        /// </summary>
        public PayScaleAccountMappingDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new PayScaleAccountMappingDetail(), context, true)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller, who states through isNew whether the base should
        /// treat it as new.
        /// </summary>
        public PayScaleAccountMappingDetailViewModel(PayScaleAccountMappingDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
