/*
 * Wraps a SalesInvoiceRequest entity in a view model whose properties read from and write straight
 * through to that entity, so bindings edit the request in place. Every getter handles a missing
 * Entity by returning null, false or the enum default, and every setter does nothing when Entity
 * is null. When a setter gets a value that differs by Equals from the stored one, it writes the
 * entity and calls AddConditionalIsDirty, and PropertyChanged is raised afterwards whether or not
 * the value changed. The two invoice-date setters also call partial hooks after a real change. The
 * constructors either build a fresh request or wrap a given one.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SalesInvoiceRequestViewModel : BaseEntityWrapper<SalesInvoiceRequest>
    {
        #region Constructor
        /// <summary>
        /// Builds a new, empty SalesInvoiceRequest for the base wrapper and then calls the
        /// OnCreated hook. It is the only constructor here that calls OnCreated, and the
        /// context-only constructor reaches it by chaining.
        /// </summary>
        public SalesInvoiceRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesInvoiceRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Every property below uses the same pattern. Assigning "X" when AccountingCompanyId
        /// already holds "X" skips the write and AddConditionalIsDirty but still raises
        /// PropertyChanged. Assigning while Entity is null drops the value and raises nothing.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string CustomerId
        {
            get { return Entity?.CustomerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }

        public string InvoiceId
        {
            get { return Entity?.InvoiceId; }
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
        /// Status is a value type, so with no Entity the getter returns default(SalesInvoiceStatus)
        /// rather than null. Equals boxes both enum values and compares them, so reassigning the
        /// current status marks nothing dirty.
        /// </summary>
        public SalesInvoiceStatus Status
        {
            get { return Entity != null ? Entity.Status : default(SalesInvoiceStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// The entity can hold no date here. Equals treats null and a date as different, so
        /// clearing a set date counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public DateTime? FromInvoiceDate
        {
            get { return Entity?.FromInvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromInvoiceDate, value))
                    {
                        Entity.FromInvoiceDate = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change: the entity already holds the new date,
                        // AddConditionalIsDirty has run, and PropertyChanged has not yet been
                        // raised. A partial method with no implementing declaration is dropped
                        // together with this call.
                        OnFromInvoiceDateChanged();
                    }

                    RaisePropertyChanged(() => FromInvoiceDate);
                }
            }
        }

        public DateTime? ToInvoiceDate
        {
            get { return Entity?.ToInvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToInvoiceDate, value))
                    {
                        Entity.ToInvoiceDate = value;
                        AddConditionalIsDirty();
                        // Mirrors the FromInvoiceDate setter: OnToInvoiceDateChanged sees the new
                        // ToInvoiceDate already stored and runs before the notification.
                        OnToInvoiceDateChanged();
                    }

                    RaisePropertyChanged(() => ToInvoiceDate);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get { return Entity?.FromDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }

        public DateTime? ToDueDate
        {
            get { return Entity?.ToDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDueDate, value))
                    {
                        Entity.ToDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToDueDate);
                }
            }
        }

        /// <summary>
        /// The Fetch flags below are plain bools that read as false when there is no Entity, so a
        /// binding cannot tell a missing entity from a cleared flag.
        /// </summary>
        public bool FetchManagementType
        {
            get { return Entity?.FetchManagementType ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchManagementType, value))
                    {
                        Entity.FetchManagementType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchManagementType);
                }
            }
        }

        public bool FetchOwner
        {
            get { return Entity?.FetchOwner ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchOwner, value))
                    {
                        Entity.FetchOwner = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchOwner);
                }
            }
        }

        public bool FetchResponsibleOffice
        {
            get { return Entity?.FetchResponsibleOffice ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchResponsibleOffice, value))
                    {
                        Entity.FetchResponsibleOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchResponsibleOffice);
                }
            }
        }

        public bool FetchVessel
        {
            get { return Entity?.FetchVessel ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchVessel, value))
                    {
                        Entity.FetchVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchVessel);
                }
            }
        }

        public bool FetchNotes
        {
            get { return Entity?.FetchNotes ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchNotes, value))
                    {
                        Entity.FetchNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchNotes);
                }
            }
        }

        public bool FetchIsMultiFlag
        {
            get { return Entity?.FetchIsMultiFlag ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchIsMultiFlag, value))
                    {
                        Entity.FetchIsMultiFlag = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchIsMultiFlag);
                }
            }
        }

        /// <summary>
        /// GetCreditNote is a nullable bool and, unlike the Fetch flags, reads null when there is
        /// no Entity or when the entity holds null. This gives three states: true, false and null.
        /// Equals(null, null) is true, so assigning null over null is not a change.
        /// </summary>
        public bool? GetCreditNote
        {
            get { return Entity?.GetCreditNote; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GetCreditNote, value))
                    {
                        Entity.GetCreditNote = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GetCreditNote);
                }
            }
        }

        public bool FetchEffectiveClient
        {
            get { return Entity?.FetchEffectiveClient ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchEffectiveClient, value))
                    {
                        Entity.FetchEffectiveClient = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchEffectiveClient);
                }
            }
        }

        /// <summary>
        /// Three-state like GetCreditNote: it has no false fallback, so a missing Entity reads as
        /// null.
        /// </summary>
        public bool? FetchReversedByCreditNote
        {
            get { return Entity?.FetchReversedByCreditNote; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FetchReversedByCreditNote, value))
                    {
                        Entity.FetchReversedByCreditNote = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FetchReversedByCreditNote);
                }
            }
        }

        #endregion
        /// <summary>
        /// Hooks invoked from the FromInvoiceDate and ToInvoiceDate setters. They take no
        /// parameters, so an implementation reads the new date from the property itself.
        /// </summary>
        partial void OnFromInvoiceDateChanged();
        partial void OnToInvoiceDateChanged();

        /// <summary>
        /// Wraps an existing request, passing true for isStartMarkingDirty through the
        /// three-argument constructor. Neither constructor that takes an entity calls OnCreated.
        /// </summary>
        public SalesInvoiceRequestViewModel(SalesInvoiceRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Differs from the new-entity constructor only in the entity it passes and in the third
        /// base argument, which is false instead of true.
        /// </summary>
        public SalesInvoiceRequestViewModel(SalesInvoiceRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the first constructor with isStartMarkingDirty set to true, so it also creates
        /// a new request and runs OnCreated.
        /// </summary>
        public SalesInvoiceRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        // important for XAML designer
        public SalesInvoiceRequestViewModel()
        {
        }
    }
}
