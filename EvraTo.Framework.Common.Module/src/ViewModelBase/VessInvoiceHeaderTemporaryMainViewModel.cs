/*
 * Exposes each field of a VessInvoiceHeaderTemporaryMain entity as a bindable property that reads
 * from, and writes through to, the Entity wrapped by BaseEntityWrapper. Every setter follows the
 * same sequence: it returns silently when no entity is wrapped, then compares the old and new
 * values with object.Equals. Only on a real change does it write the field, call
 * AddConditionalIsDirty and, for Attribute and CurrencyId, call a partial hook; it then raises
 * PropertyChanged whether or not anything changed. Getters return null or the type's default when
 * no entity is wrapped. The constructors either wrap a supplied entity or create a new one, and
 * pass the dirty-marking start flag on to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VessInvoiceHeaderTemporaryMainViewModel : BaseEntityWrapper<VessInvoiceHeaderTemporaryMain>
    {
        /// <summary>
        /// Setting a different value also calls the OnAttributeChanged hook, so any logic supplied
        /// elsewhere in this partial class runs after the entity already holds the new value and
        /// the dirty mark has been applied.
        /// </summary>
        public int Attribute
        {
            get
            {
                // With no entity the getter yields 0 instead of throwing, so a missing entity
                // reads the same as a stored 0.
                return Entity != null ? Entity.Attribute : default(int);
            }
            set
            {
                // Returning here also skips the notification, so writes made while no entity is
                // wrapped are dropped without any signal.
                if (Entity == null) return;
                // object.Equals boxes both ints and compares their values, so writing the current
                // value, for example 3 over 3, skips the write, the dirty mark and the hook.
                if (!Equals(Entity.Attribute, value))
                {
                    Entity.Attribute = value;
                    AddConditionalIsDirty();
                    // The hook runs after the field write and the dirty mark, so it sees the
                    // entity already updated.
                    OnAttributeChanged();
                }
                // Raised on every write that reaches this point, including unchanged ones, so
                // listeners may get notifications that carry no change.
                RaisePropertyChanged(() => Attribute);
            }
        }

        public string BankDetailId
        {
            get
            {
                // The null-conditional read yields null when no entity is wrapped, which a caller
                // cannot tell apart from a stored null.
                return Entity?.BankDetailId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.BankDetailId, value))
                {
                    Entity.BankDetailId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankDetailId);
            }
        }

        public string CountryId
        {
            get
            {
                return Entity?.CountryId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CountryId, value))
                {
                    Entity.CountryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CountryId);
            }
        }

        /// <summary>
        /// CurrencyId is the only string property here with a change hook; OnCurrencyIdChanged
        /// fires once per real change and not on repeated writes of the same code.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity?.CurrencyId;
            }
            set
            {
                if (Entity == null) return;
                // Strings compare by content, so assigning an equal but separate string instance
                // counts as no change, while null and an empty string are different values and do
                // count as a change.
                if (!Equals(Entity.CurrencyId, value))
                {
                    Entity.CurrencyId = value;
                    AddConditionalIsDirty();
                    OnCurrencyIdChanged();
                }
                RaisePropertyChanged(() => CurrencyId);
            }
        }

        public string DefaultTaxCode
        {
            get
            {
                return Entity?.DefaultTaxCode;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefaultTaxCode, value))
                {
                    Entity.DefaultTaxCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefaultTaxCode);
            }
        }

        public string DepartmentId
        {
            get
            {
                return Entity?.DepartmentId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentId, value))
                {
                    Entity.DepartmentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        /// <summary>
        /// DestinationCompanyId and DestinationCoyId are separate entity fields; each setter
        /// touches only its own field and never updates the other.
        /// </summary>
        public string DestinationCompanyId
        {
            get
            {
                return Entity?.DestinationCompanyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DestinationCompanyId, value))
                {
                    Entity.DestinationCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DestinationCompanyId);
            }
        }

        public string DestinationCoyId
        {
            get
            {
                return Entity?.DestinationCoyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DestinationCoyId, value))
                {
                    Entity.DestinationCoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DestinationCoyId);
            }
        }

        public string IndId
        {
            get
            {
                return Entity?.IndId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndId, value))
                {
                    Entity.IndId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndId);
            }
        }

        public string InvId
        {
            get
            {
                return Entity?.InvId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InvId, value))
                {
                    Entity.InvId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvId);
            }
        }

        public string InvoiceAddressPreamble
        {
            get
            {
                return Entity?.InvoiceAddressPreamble;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InvoiceAddressPreamble, value))
                {
                    Entity.InvoiceAddressPreamble = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceAddressPreamble);
            }
        }

        public string InvoiceCustomerRefNumber
        {
            get
            {
                return Entity?.InvoiceCustomerRefNumber;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InvoiceCustomerRefNumber, value))
                {
                    Entity.InvoiceCustomerRefNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceCustomerRefNumber);
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so assigning the same instant with a
        /// different Kind is treated as no change and the stored Kind stays; null against any date
        /// counts as a change.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get
            {
                return Entity?.InvoiceDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InvoiceDate, value))
                {
                    Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceDate);
            }
        }

        public string InvoiceNumber
        {
            get
            {
                return Entity?.InvoiceNumber;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InvoiceNumber, value))
                {
                    Entity.InvoiceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceNumber);
            }
        }

        public DateTime? IssueDate
        {
            get
            {
                return Entity?.IssueDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IssueDate, value))
                {
                    Entity.IssueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IssueDate);
            }
        }

        public string NoteDescription
        {
            get
            {
                return Entity?.NoteDescription;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NoteDescription, value))
                {
                    Entity.NoteDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NoteDescription);
            }
        }

        /// <summary>
        /// Like Attribute this is a non-nullable int, so with no entity it reads as 0, the same as
        /// a stored 0.
        /// </summary>
        public int PaymentTerm
        {
            get
            {
                return Entity != null ? Entity.PaymentTerm : default(int);
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PaymentTerm, value))
                {
                    Entity.PaymentTerm = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentTerm);
            }
        }

        public string PONumber
        {
            get
            {
                return Entity?.PONumber;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PONumber, value))
                {
                    Entity.PONumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PONumber);
            }
        }

        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PortId, value))
                {
                    Entity.PortId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortId);
            }
        }

        /// <summary>
        /// SourceCompanyId and SourceCoyId are stored independently; writing one leaves the other
        /// unchanged.
        /// </summary>
        public string SourceCompanyId
        {
            get
            {
                return Entity?.SourceCompanyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceCompanyId, value))
                {
                    Entity.SourceCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SourceCompanyId);
            }
        }

        public string SourceCoyId
        {
            get
            {
                return Entity?.SourceCoyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceCoyId, value))
                {
                    Entity.SourceCoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SourceCoyId);
            }
        }

        public DateTime? TaxPointDate
        {
            get
            {
                return Entity?.TaxPointDate;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaxPointDate, value))
                {
                    Entity.TaxPointDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TaxPointDate);
            }
        }

        /// <summary>
        /// Boxed decimals compare by numeric value, not by scale: writing 1.00 over a stored 1.0 is
        /// seen as equal, so the entity keeps 1.0 and is not marked dirty.
        /// </summary>
        public decimal? Total
        {
            get
            {
                return Entity?.Total;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Total, value))
                {
                    Entity.Total = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Total);
            }
        }

        public string Voucher
        {
            get
            {
                return Entity?.Voucher;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Voucher, value))
                {
                    Entity.Voucher = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Voucher);
            }
        }

        /// <summary>
        /// Two view models count as equal when their InvId values are equal by object.Equals,
        /// whatever their other fields hold; two with a null InvId also compare equal. This
        /// overload is chosen only where the argument's static type is this class.
        /// </summary>
        public bool Equals(VessInvoiceHeaderTemporaryMainViewModel vm)
        {
            return Equals(vm.InvId, InvId);
        }
        /// <summary>
        /// If no other part of this partial class gives these hooks a body, their calls in the
        /// setters do nothing.
        /// </summary>
        partial void OnAttributeChanged();
        partial void OnCurrencyIdChanged();

        /// <summary>
        /// Wraps an existing entity with dirty marking starting on, by forwarding true to the
        /// three-argument overload.
        /// </summary>
        public VessInvoiceHeaderTemporaryMainViewModel(VessInvoiceHeaderTemporaryMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that creates a new entity
        /// passes true; the last argument is true in both.
        /// </summary>
        public VessInvoiceHeaderTemporaryMainViewModel(VessInvoiceHeaderTemporaryMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a new entity with dirty marking on, through the two-argument overload below.
        /// </summary>
        public VessInvoiceHeaderTemporaryMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VessInvoiceHeaderTemporaryMain.
        /// </summary>
        public VessInvoiceHeaderTemporaryMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VessInvoiceHeaderTemporaryMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public VessInvoiceHeaderTemporaryMainViewModel()
        {
        }
    }
}
