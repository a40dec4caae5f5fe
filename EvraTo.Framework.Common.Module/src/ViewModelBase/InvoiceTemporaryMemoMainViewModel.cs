/*
 * Wraps an InvoiceTemporaryMemoMain DTO in a bindable view model whose properties read from the
 * wrapped entity and write back into it. Each setter first checks that an entity is present. It
 * writes the value and calls AddConditionalIsDirty only when the new value differs by
 * object.Equals, then raises a change notification for the property whether or not the value
 * changed. With no entity, reads return null for the strings and IsReplied and DateTime.MinValue
 * for Date. Two constructors wrap an existing entity and two build a fresh one, and the shorter
 * one of each pair passes true for isStartMarkingDirty.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceTemporaryMemoMainViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InvoiceTemporaryMemoMain>
    {
        #region Properties
        /// <summary>
        /// Date is a non-nullable DateTime, so with no entity the getter yields DateTime.MinValue
        /// rather than null, and a missing entity looks like an unset date.
        /// </summary>
        public DateTime Date
        {
            get => Entity == null ? default(DateTime) : Entity.Date;
            set
            {
                // With no entity the assignment is dropped without notice and no notification is
                // raised, so a value written before the entity exists is lost.
                if (Entity != null)
                {
                    // object.Equals boxes both DateTime values and compares ticks only, so a value
                    // that differs only in DateTimeKind counts as equal and does not mark the
                    // wrapper dirty.
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so listeners are notified on
                    // every assignment made while an entity is present, including assignments of
                    // the same value.
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <summary>
        /// Strings compare ordinally and case-sensitively through object.Equals, and null differs
        /// from an empty string, so replacing null with "" marks the wrapper dirty.
        /// </summary>
        public string FromUserId
        {
            get => Entity?.FromUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromUserId, value))
                    {
                        Entity.FromUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromUserId);
                }
            }
        }

        /// <summary>
        /// FromUserName is stored independently of FromUserId, and the MemoNoteType and ToUser
        /// pairs work the same way; no setter here updates one member of a pair from the other, so
        /// a caller changing an id also sets its name.
        /// </summary>
        public string FromUserName
        {
            get => Entity?.FromUserName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromUserName, value))
                    {
                        Entity.FromUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromUserName);
                }
            }
        }

        public string InvoiceId
        {
            get => Entity?.InvoiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceId, value))
                    {
                        Entity.InvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }

        /// <summary>
        /// IsReplied is nullable, so null, false and true are three distinct states; changing null
        /// to false counts as a change and marks the wrapper dirty.
        /// </summary>
        public bool? IsReplied
        {
            get => Entity == null ? default(bool?) : Entity.IsReplied;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReplied, value))
                    {
                        Entity.IsReplied = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReplied);
                }
            }
        }

        public string MemoNoteTypeId
        {
            get => Entity?.MemoNoteTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MemoNoteTypeId, value))
                    {
                        Entity.MemoNoteTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoNoteTypeId);
                }
            }
        }

        public string MemoNoteTypeName
        {
            get => Entity?.MemoNoteTypeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MemoNoteTypeName, value))
                    {
                        Entity.MemoNoteTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoNoteTypeName);
                }
            }
        }

        public string Message
        {
            get => Entity?.Message;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Message, value))
                    {
                        Entity.Message = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Message);
                }
            }
        }

        /// <summary>
        /// SalesInvoiceMemoId is the only key Equals(InvoiceTemporaryMemoMainViewModel) compares,
        /// so changing it changes which wrappers count as equal.
        /// </summary>
        public string SalesInvoiceMemoId
        {
            get => Entity?.SalesInvoiceMemoId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SalesInvoiceMemoId, value))
                    {
                        Entity.SalesInvoiceMemoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvoiceMemoId);
                }
            }
        }

        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string ToCompanyId
        {
            get => Entity?.ToCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToCompanyId, value))
                    {
                        Entity.ToCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToCompanyId);
                }
            }
        }

        public string ToUserId
        {
            get => Entity?.ToUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToUserId, value))
                    {
                        Entity.ToUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToUserId);
                }
            }
        }

        public string ToUserName
        {
            get => Entity?.ToUserName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToUserName, value))
                    {
                        Entity.ToUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToUserName);
                }
            }
        }
        #endregion

        /// <summary>
        /// This is an overload, not an override of Equals(object). Identity is the
        /// SalesInvoiceMemoId alone, so two wrappers with the same id match even when every other
        /// field differs. Two wrappers whose ids are both null also match, and that includes
        /// wrappers with no entity.
        /// </summary>
        public bool Equals(InvoiceTemporaryMemoMainViewModel vm)
        {
            return Equals(vm.SalesInvoiceMemoId, SalesInvoiceMemoId);
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public InvoiceTemporaryMemoMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceTemporaryMemoMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the constructor that builds a new
        /// InvoiceTemporaryMemoMain; apart from the entity, that is the only difference between the
        /// two base calls.
        /// </summary>
        public InvoiceTemporaryMemoMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceTemporaryMemoMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a wrapper around a new, empty entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public InvoiceTemporaryMemoMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceTemporaryMemoMain.
        /// </summary>
        public InvoiceTemporaryMemoMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.DtoClasses.InvoiceTemporaryMemoMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceTemporaryMemoMainViewModel()
        {
        }
    }
}
