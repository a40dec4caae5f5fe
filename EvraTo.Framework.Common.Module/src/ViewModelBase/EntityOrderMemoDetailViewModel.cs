/*
 * Wraps an EntityOrderMemoDetail entity for data binding, with one property for each memo field.
 * Reads return null when there is no entity, except IsReplied, which returns false. A set with no
 * entity is ignored and raises nothing. Otherwise the entity field is updated and the wrapper
 * marked dirty only when the value actually changes, while the property-changed notification is
 * raised on every set. The class has no derived values, commands or cleanup of its own.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityOrderMemoDetailViewModel : BaseEntityWrapper<EntityOrderMemoDetail>
    {
        /// <summary>
        /// Every setter in this class follows this shape, so a change to the dirty or notification
        /// rules has to be made in each of them.
        /// </summary>
        public string MemoId
        {
            get => Entity?.MemoId;
            set
            {
                if (Entity == null) { return; }
                // Strings are compared by content, so assigning equal text again notifies the view
                // but does not mark the wrapper dirty.
                if (!Equals(Entity.MemoId, value))
                {
                    this.Entity.MemoId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoId);
            }
        }

        public string MemoFrom
        {
            get => Entity?.MemoFrom;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoFrom, value))
                {
                    this.Entity.MemoFrom = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoFrom);
            }
        }

        public string MemoTo
        {
            get => Entity?.MemoTo;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoTo, value))
                {
                    this.Entity.MemoTo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoTo);
            }
        }

        public string MemoTitle
        {
            get => Entity?.MemoTitle;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoTitle, value))
                {
                    this.Entity.MemoTitle = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoTitle);
            }
        }

        public string MemoMessage
        {
            get => Entity?.MemoMessage;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoMessage, value))
                {
                    this.Entity.MemoMessage = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoMessage);
            }
        }

        /// <summary>
        /// Nullable DateTime equality compares ticks only, so two values with the same ticks but a
        /// different DateTimeKind count as unchanged and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? MemoDate
        {
            get => Entity?.MemoDate;
            set
            {
                if (Entity == null) { return; }
                // Null against a date counts as a change, and null against null does not.
                if (!Equals(Entity.MemoDate, value))
                {
                    this.Entity.MemoDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoDate);
            }
        }

        /// <summary>
        /// Returns false when there is no Entity, so a view shows an unloaded memo as not replied.
        /// </summary>
        public bool IsReplied
        {
            get => Entity?.IsReplied ?? false;
            set
            {
                if (Entity == null) { return; }
                // Both sides are boxed before comparison, so equal bool values compare as
                // unchanged.
                if (!Equals(Entity.IsReplied, value))
                {
                    this.Entity.IsReplied = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsReplied);
            }
        }

        public string CategoryId
        {
            get => Entity?.CategoryId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.CategoryId, value))
                {
                    this.Entity.CategoryId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CategoryId);
            }
        }

        /// <summary>
        /// Named CategoryDescripton here as on the entity; renaming it would break bindings that
        /// use this name.
        /// </summary>
        public string CategoryDescripton
        {
            get => Entity?.CategoryDescripton;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.CategoryDescripton, value))
                {
                    this.Entity.CategoryDescripton = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CategoryDescripton);
            }
        }

        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.CoyId, value))
                {
                    this.Entity.CoyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CoyId);
            }
        }

        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.OrderNumber, value))
                {
                    this.Entity.OrderNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderNumber);
            }
        }

        public string MemoToUserId
        {
            get => Entity?.MemoToUserId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoToUserId, value))
                {
                    this.Entity.MemoToUserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoToUserId);
            }
        }

        public string MemoToCompanyId
        {
            get => Entity?.MemoToCompanyId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MemoToCompanyId, value))
                {
                    this.Entity.MemoToCompanyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MemoToCompanyId);
            }
        }

        public string Justification
        {
            get => Entity?.Justification;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.Justification, value))
                {
                    this.Entity.Justification = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Justification);
            }
        }

        /// <summary>
        /// Unlike IsReplied this stays nullable, so null can mean no entity or an entity that holds
        /// no answer.
        /// </summary>
        public bool? IsBudgetExceed
        {
            get => Entity?.IsBudgetExceed;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.IsBudgetExceed, value))
                {
                    this.Entity.IsBudgetExceed = value;
                    AddConditionalIsDirty();
                }

                // Raised even when the value is unchanged, but never when there is no Entity,
                // because the guard returns first.
                RaisePropertyChanged(() => IsBudgetExceed);
            }
        }
    }
}
