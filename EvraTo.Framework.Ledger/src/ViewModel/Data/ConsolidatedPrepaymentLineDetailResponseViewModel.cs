/*
 * Exposes each field of a wrapped ConsolidatedPrepaymentLineDetailResponse as a bindable property
 * for editing. Every getter reads the entity field, or the type default when Entity is unset.
 * Every setter returns early without an entity; otherwise it writes the field, calls
 * AddConditionalIsDirty only when object.Equals finds a difference, and then raises
 * PropertyChanged. The view model keeps no field values of its own, so the entity is the single
 * store of state and changes made here are visible through it. The constructors decide whether the
 * caller supplies the entity or a new one is created, and whether dirty marking starts at once; no
 * property touches any other.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;


namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Wraps a ConsolidatedPrepaymentLineDetailResponse so each field can be bound and edited;
    /// every setter writes straight through to the wrapped entity.
    /// </summary>
    public class ConsolidatedPrepaymentLineDetailResponseViewModel : BaseEntityWrapper<ConsolidatedPrepaymentLineDetailResponse>
    {
        /// <summary>
        /// Sets the pattern that every property below repeats: read with a null guard, write with a
        /// change check, then notify. A new field added to the entity needs its own copy of this
        /// block to be editable here.
        /// </summary>
        public string VRC_ID
        {
            // With no entity the getter returns the type default (null for strings), so bindings
            // show blank rather than throwing.
            get { return Entity == null ? default(string) : Entity.VRC_ID; }
            // Steps run in a fixed order: guard, compare, write, mark dirty, notify. Moving the
            // notification ahead of the write would let listeners read the old value.
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised, so the bound control keeps its displayed value.
                if (Entity == null) return;
                // Dirty marking happens only on a real change; assigning the same value leaves the
                // dirty state alone but still raises PropertyChanged below.
                if (!object.Equals(Entity.VRC_ID, value))
                {
                    // The entity is written before the notification, so a handler that re-reads
                    // VRC_ID through the getter gets the new value.
                    Entity.VRC_ID = value;
                    AddConditionalIsDirty();
                }
                // Raised even when the value is unchanged, so a control that reformatted its input
                // is pushed back to the stored value.
                RaisePropertyChanged(() => VRC_ID);
            }
        }
        public string InhId
        {
            get { return Entity == null ? default(string) : Entity.InhId; }
            set
            {
                if (Entity == null) return;
                // object.Equals on strings compares ordinally and case-sensitively, so replacing
                // "ab" with "AB" marks the row dirty, and null against "" also counts as a change.
                if (!object.Equals(Entity.InhId, value))
                {
                    Entity.InhId = value;
                    AddConditionalIsDirty();
                }
                // The lambda supplies the property name for the notification; a block copied from
                // another property with its lambda left unchanged would notify the wrong property
                // while this one's control stayed stale.
                RaisePropertyChanged(() => InhId);
            }
        }
        public string IndId
        {
            get { return Entity == null ? default(string) : Entity.IndId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.IndId, value))
                {
                    Entity.IndId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndId);
            }
        }
        public string FipId
        {
            get { return Entity == null ? default(string) : Entity.FipId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.FipId, value))
                {
                    Entity.FipId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FipId);
            }
        }
        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }
        /// <summary>
        /// CoyName is not looked up from CoyId here; the two can be set to values that do not
        /// match, and both are kept as given.
        /// </summary>
        public string CoyName
        {
            get { return Entity == null ? default(string) : Entity.CoyName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CoyName, value))
                {
                    Entity.CoyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyName);
            }
        }
        /// <summary>
        /// VoucherNumber is kept as text, so leading zeros and spacing survive, and "0012" and "12"
        /// count as different values that mark the row dirty.
        /// </summary>
        public string VoucherNumber
        {
            get { return Entity == null ? default(string) : Entity.VoucherNumber; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VoucherNumber, value))
                {
                    Entity.VoucherNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoucherNumber);
            }
        }
        public string SupplierId
        {
            get { return Entity == null ? default(string) : Entity.SupplierId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.SupplierId, value))
                {
                    Entity.SupplierId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierId);
            }
        }
        public string SupplierName
        {
            get { return Entity == null ? default(string) : Entity.SupplierName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.SupplierName, value))
                {
                    Entity.SupplierName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierName);
            }
        }
        /// <summary>
        /// DateTime is a value type, so object.Equals boxes both sides and compares by value; an
        /// unchanged date does not mark the row dirty.
        /// </summary>
        public System.DateTime InvoiceDate
        {
            // With no entity this returns DateTime.MinValue rather than null, so a bound date
            // control shows that value instead of a blank.
            get { return Entity == null ? default(System.DateTime) : Entity.InvoiceDate; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.InvoiceDate, value))
                {
                    Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceDate);
            }
        }
        public string AccountCode
        {
            get { return Entity == null ? default(string) : Entity.AccountCode; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountCode, value))
                {
                    Entity.AccountCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCode);
            }
        }
        public string AccountDescription
        {
            get { return Entity == null ? default(string) : Entity.AccountDescription; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountDescription, value))
                {
                    Entity.AccountDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountDescription);
            }
        }
        /// <summary>
        /// Decimal equality ignores trailing zeros, so 10.0 and 10.00 count as equal and do not
        /// mark the row dirty.
        /// </summary>
        public decimal InvoiceAmount
        {
            // With no entity the amount reads as 0, which a binding cannot tell apart from a real
            // zero amount.
            get { return Entity == null ? default(decimal) : Entity.InvoiceAmount; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.InvoiceAmount, value))
                {
                    Entity.InvoiceAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceAmount);
            }
        }
        /// <summary>
        /// Changing CurId does not convert or touch InvoiceAmount; the amount keeps its number
        /// under the new code.
        /// </summary>
        public string CurId
        {
            get { return Entity == null ? default(string) : Entity.CurId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }
        /// <summary>
        /// BaseInvoiceAmount is stored as given and never derived from InvoiceAmount here; changing
        /// either leaves the other as it was.
        /// </summary>
        public decimal BaseInvoiceAmount
        {
            get { return Entity == null ? default(decimal) : Entity.BaseInvoiceAmount; }
            set
            {
                if (Entity == null) return;
                // When the values are equal by decimal rules, the old one stays on the entity, so
                // assigning 5.00 over 5.0 keeps 5.0 and its scale.
                if (!object.Equals(Entity.BaseInvoiceAmount, value))
                {
                    Entity.BaseInvoiceAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BaseInvoiceAmount);
            }
        }
        /// <summary>
        /// BaseCurId is set independently of CurId, so a base amount and its currency code are only
        /// in step if the caller sets both.
        /// </summary>
        public string BaseCurId
        {
            get { return Entity == null ? default(string) : Entity.BaseCurId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.BaseCurId, value))
                {
                    Entity.BaseCurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BaseCurId);
            }
        }
        public string ReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.ReferenceNumber; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.ReferenceNumber, value))
                {
                    Entity.ReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReferenceNumber);
            }
        }
        public string Text
        {
            get { return Entity == null ? default(string) : Entity.Text; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.Text, value))
                {
                    Entity.Text = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Text);
            }
        }
        public string DocumentIdentifier
        {
            get { return Entity == null ? default(string) : Entity.DocumentIdentifier; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.DocumentIdentifier, value))
                {
                    Entity.DocumentIdentifier = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DocumentIdentifier);
            }
        }
        /// <summary>
        /// InhDatePost uses the same value comparison as InvoiceDate but has its own entity field;
        /// the two dates are never synchronised here.
        /// </summary>
        public System.DateTime InhDatePost
        {
            get { return Entity == null ? default(System.DateTime) : Entity.InhDatePost; }
            set
            {
                if (Entity == null) return;
                // DateTime equality compares ticks only and ignores Kind, so a UTC value replacing
                // a Local value with the same ticks is treated as unchanged, and the Kind on the
                // entity stays as before.
                if (!object.Equals(Entity.InhDatePost, value))
                {
                    Entity.InhDatePost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhDatePost);
            }
        }
        public string JournalTypeId
        {
            get { return Entity == null ? default(string) : Entity.JournalTypeId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.JournalTypeId, value))
                {
                    Entity.JournalTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JournalTypeId);
            }
        }
        /// <summary>
        /// Stored as a plain string with no link to DocumentIdentifier kept here, so the two may
        /// differ.
        /// </summary>
        public string InvoiceDocumentEttId
        {
            get { return Entity == null ? default(string) : Entity.InvoiceDocumentEttId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.InvoiceDocumentEttId, value))
                {
                    Entity.InvoiceDocumentEttId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceDocumentEttId);
            }
        }
        /// <summary>
        /// Stored apart from CoyId and CoyName; setting this never changes those, and LineCoyName
        /// below is likewise independent of it.
        /// </summary>
        public string LineCoyId
        {
            get { return Entity == null ? default(string) : Entity.LineCoyId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LineCoyId, value))
                {
                    Entity.LineCoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineCoyId);
            }
        }
        public string LineCoyName
        {
            get { return Entity == null ? default(string) : Entity.LineCoyName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LineCoyName, value))
                {
                    Entity.LineCoyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineCoyName);
            }
        }
        public string AstId
        {
            get { return Entity == null ? default(string) : Entity.AstId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AstId, value))
                {
                    Entity.AstId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AstId);
            }
        }
        /// <summary>
        /// For nullable dates, setting null over null counts as no change; null against a date
        /// counts as a change.
        /// </summary>
        public DateTime? FipStartDate
        {
            // With no entity this returns null, unlike the DateTime properties above, so bound
            // controls show a blank rather than a minimum date.
            get { return Entity == null ? default(System.DateTime?) : Entity.FipStartDate; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.FipStartDate, value))
                {
                    Entity.FipStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FipStartDate);
            }
        }
        /// <summary>
        /// Stored without reference to FipStartDate; the setter accepts any end date regardless of
        /// the start date.
        /// </summary>
        public DateTime? FipEndDate
        {
            get { return Entity == null ? default(System.DateTime?) : Entity.FipEndDate; }
            set
            {
                if (Entity == null) return;
                // Assigning a date over null, or null over a date, both count as changes; for
                // example, clearing a set end date marks the row dirty.
                if (!object.Equals(Entity.FipEndDate, value))
                {
                    Entity.FipEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FipEndDate);
            }
        }
        /// <summary>
        /// Defaults to starting dirty tracking immediately for an existing entity.
        /// </summary>
        public ConsolidatedPrepaymentLineDetailResponseViewModel(ConsolidatedPrepaymentLineDetailResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// The false argument differs from the parameterless-entity overload below, which passes
        /// true when it creates its own entity; both pass true as the last argument.
        /// </summary>
        public ConsolidatedPrepaymentLineDetailResponseViewModel(ConsolidatedPrepaymentLineDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
        /// <summary>
        /// Chains to the context-only overload with true, so a new empty entity is created and
        /// dirty marking starts at once.
        /// </summary>
        public ConsolidatedPrepaymentLineDetailResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a fresh empty ConsolidatedPrepaymentLineDetailResponse, so the Entity null
        /// guards never trip for this overload.
        /// </summary>
        public ConsolidatedPrepaymentLineDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ConsolidatedPrepaymentLineDetailResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Leaves Entity unset; every getter then returns defaults and every setter does nothing
        /// until an entity is supplied.
        /// </summary>
        public ConsolidatedPrepaymentLineDetailResponseViewModel() { }
    }
}
