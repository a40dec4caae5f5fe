///<summary>
///
///  This is a custom support class for the EvraTo.Framework.Common.Module project.
///  Provides a wrapper around EvraTo.Contracts.Custom.EntityPurchasing.EntityOrderInvoiceComparatorDetail.
///  This is used as a base for the respective ViewModel and provides an abstraction over the base entity.
///
///</summary>
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one comparator record so the comparison screen can bind to it. Every property follows
    /// the same rules. With no wrapped record, reads give the type's default and writes are dropped
    /// without notice. With a record, a write marks the wrapper dirty only when the value differs,
    /// but it always raises a change notification.
    /// </summary>
    public class EntityOrderInvoiceComparatorDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityOrderInvoiceComparatorDetail>
    {
        public EntityOrderInvoiceComparatorDetailViewModel(EvraTo.Contracts.Custom.EntityPurchasing.EntityOrderInvoiceComparatorDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Custom Properties
        /// <summary>
        /// The Invoice Status.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.InvoiceStatus<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< int> InvoiceStatus
        {
            // With no record this returns null rather than a status value, so bindings show an
            // empty field rather than a status.
            get { return Entity == null ? default(System.Nullable< int>) : Entity.InvoiceStatus; }
            set
            {
                // Without a record the setter does nothing: no dirty mark and no notification. A
                // bound editor can therefore show a value that was never stored.
                if (Entity != null)
                {
                    // object.Equals boxes both nullable values. Two nulls compare equal, and null
                    // against any number compares unequal. Setting 5 over 5 leaves the dirty state
                    // untouched.
                    if(!object.Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        // Dirty is raised only inside the changed branch. Re-entering the current
                        // value never makes the record look edited.
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so views are notified on every write to
                    // a live record, even when nothing changed. Listeners must tolerate repeat
                    // notifications.
                    this.RaisePropertyChanged(()=> this.InvoiceStatus);
                }
            }
        }

        /// <summary>
        /// The supplier id of the vendor.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.SupplierId<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String SupplierId
        {
            get { return Entity == null ? default(System.String) : Entity.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive. Changing "abc" to
                    // "ABC" marks the record dirty. Replacing null with an empty string also
                    // counts as a change.
                    if(!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.SupplierId);
                }
            }
        }

        /// <summary>
        /// The supplier name of the supplier.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.SupplierName<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String SupplierName
        {
            get { return Entity == null ? default(System.String) : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.SupplierName);
                }
            }
        }

        /// <summary>
        /// The Order identifier.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.OrderNumber<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String OrderNumber
        {
            get { return Entity == null ? default(System.String) : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.OrderNumber);
                }
            }
        }

        /// <summary>
        /// The Invoice Currency.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.InvoiceCurrency<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String InvoiceCurrency
        {
            get { return Entity == null ? default(System.String) : Entity.InvoiceCurrency; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InvoiceCurrency);
                }
            }
        }

        /// <summary>
        /// The Invoice Total Amount.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.TotalAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> TotalAmount
        {
            // Amounts stay nullable end to end, so a missing total reads as null rather than zero.
            // Any sum built on these must treat null explicitly.
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores trailing zeros. Writing 10.00 over 10.0 counts as
                    // no change, no dirty mark is added, and the stored scale stays as before.
                    if(!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.TotalAmount);
                }
            }
        }

        /// <summary>
        /// The Materials Services Amount.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.MaterialsServicesAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> MaterialsServicesAmount
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.MaterialsServicesAmount; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.MaterialsServicesAmount, value))
                    {
                        Entity.MaterialsServicesAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.MaterialsServicesAmount);
                }
            }
        }

        /// <summary>
        /// The Invoice Freigt Amount.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.FreightAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> FreightAmount
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.FreightAmount; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.FreightAmount, value))
                    {
                        Entity.FreightAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.FreightAmount);
                }
            }
        }

        /// <summary>
        /// The Tax 1.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.Tax1<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> Tax1
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.Tax1; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Tax1, value))
                    {
                        Entity.Tax1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Tax1);
                }
            }
        }

        /// <summary>
        /// The Tax 2.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.Tax2<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> Tax2
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.Tax2; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Tax2, value))
                    {
                        Entity.Tax2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Tax2);
                }
            }
        }

        /// <summary>
        /// The Tax 3.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.Tax3<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> Tax3
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.Tax3; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Tax3, value))
                    {
                        Entity.Tax3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Tax3);
                }
            }
        }

        /// <summary>
        /// The Document Source Type.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.Source<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String Source
        {
            get { return Entity == null ? default(System.String) : Entity.Source; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Source);
                }
            }
        }

        /// <summary>
        /// The Date of the invoice.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.InvoiceDate<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.DateTime InvoiceDate
        {
            // This date is not nullable. Without a record the getter returns DateTime.MinValue (1
            // January 0001) instead of null, and a date control will display that value.
            get { return Entity == null ? default(System.DateTime) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed DateTime values and compare by ticks. A value that
                    // differs only in DateTimeKind, with the same ticks, is treated as unchanged.
                    if(!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InvoiceDate);
                }
            }
        }

        /// <summary>
        /// The Date the invoice becomes Payable.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.DueDate<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< System.DateTime> DueDate
        {
            // Unlike InvoiceDate, the due date can be null, and null is also what is returned when
            // there is no record.
            get { return Entity == null ? default(System.Nullable< System.DateTime>) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DueDate);
                }
            }
        }

        /// <summary>
        /// The Warning Type for Comparator page if document has any Warning.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.ComparatorWarningType<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.EntityComparatorWarningPriority ComparatorWarningType
        {
            // Without a record this returns the enum's zero value, which may or may not be a named
            // member. Callers cannot tell "no record" apart from that value.
            get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.EntityComparatorWarningPriority) : Entity.ComparatorWarningType; }
            set
            {
                if (Entity != null)
                {
                    // Enums compare by underlying value. Assigning the same member again leaves
                    // the dirty state unchanged.
                    if(!object.Equals(Entity.ComparatorWarningType, value))
                    {
                        Entity.ComparatorWarningType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.ComparatorWarningType);
                }
            }
        }

        /// <summary>
        /// Exposes the record's document identifier with the same null and dirty rules as the other
        /// properties.
        /// </summary>
        public System.String DocumentIdentifier
        {
            get { return Entity == null ? default(System.String) : Entity.DocumentIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DocumentIdentifier, value))
                    {
                        Entity.DocumentIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DocumentIdentifier);
                }
            }
        }

        /// <summary>
        /// The Invoice Total Amount in USD.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.TotalAmountInUSD<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> TotalAmountInUSD
        {
            // Kept separately from TotalAmount. Nothing here converts between the two, so editing
            // one never updates the other.
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.TotalAmountInUSD; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.TotalAmountInUSD, value))
                    {
                        Entity.TotalAmountInUSD = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.TotalAmountInUSD);
                }
            }
        }

        /// <summary>
        /// The Invoice Freight Amount in USD.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.FreightInUSD<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> FreightInUSD
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.FreightInUSD; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.FreightInUSD, value))
                    {
                        Entity.FreightInUSD = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.FreightInUSD);
                }
            }
        }

        /// <summary>
        /// The Invoice Comparator Status.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.StatusInComparator<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus StatusInComparator
        {
            // Without a record this reads as the enum's zero value, not as an absent status.
            get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus) : Entity.StatusInComparator; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.StatusInComparator, value))
                    {
                        Entity.StatusInComparator = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.StatusInComparator);
                }
            }
        }

        /// <summary>
        /// The Payment Terms.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.PaymentTerms<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< int> PaymentTerms
        {
            get { return Entity == null ? default(System.Nullable< int>) : Entity.PaymentTerms; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.PaymentTerms, value))
                    {
                        Entity.PaymentTerms = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.PaymentTerms);
                }
            }
        }

        /// <summary>
        /// Is this invoice authorised or not.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.IsAuthorised<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Boolean IsAuthorised
        {
            // Without a record this reads as false, so an unloaded row looks unauthorised.
            get { return Entity == null ? default(System.Boolean) : Entity.IsAuthorised; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.IsAuthorised);
                }
            }
        }

        /// <summary>
        /// Part Invoice is checked whne Purchaser Authorise some Materials and leave some remaining for the Next Invoice.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.IsPartInvoice<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Boolean IsPartInvoice
        {
            // Reads false when there is no record, just like IsAuthorised.
            get { return Entity == null ? default(System.Boolean) : Entity.IsPartInvoice; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.IsPartInvoice, value))
                    {
                        Entity.IsPartInvoice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.IsPartInvoice);
                }
            }
        }

        /// <summary>
        /// The Authorisation Level that is denoting the Authroisation is how many steps completed for Final Authorisation.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.AuthorisationLevel<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Int32 AuthorisationLevel
        {
            // This is a plain int. Without a record it reads 0, the same value a real record at
            // level 0 would give.
            get { return Entity == null ? default(System.Int32) : Entity.AuthorisationLevel; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.AuthorisationLevel, value))
                    {
                        Entity.AuthorisationLevel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.AuthorisationLevel);
                }
            }
        }

        /// <summary>
        /// The Dispute Reason when Invoice is Disputed for non Understanding.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.DisputeReason<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String DisputeReason
        {
            get { return Entity == null ? default(System.String) : Entity.DisputeReason; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DisputeReason, value))
                    {
                        Entity.DisputeReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DisputeReason);
                }
            }
        }

        /// <summary>
        /// Comments when Invoice is Disputed containing Reason for non Understanding.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.DisputeComment<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String DisputeComment
        {
            get { return Entity == null ? default(System.String) : Entity.DisputeComment; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DisputeComment, value))
                    {
                        Entity.DisputeComment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DisputeComment);
                }
            }
        }

        /// <summary>
        /// The account id of user when Invoice is disputed.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.DisputedBy<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String DisputedBy
        {
            get { return Entity == null ? default(System.String) : Entity.DisputedBy; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DisputedBy, value))
                    {
                        Entity.DisputedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DisputedBy);
                }
            }
        }

        /// <summary>
        /// The Date when Invoice is disputed.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.DisputedDate<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< System.DateTime> DisputedDate
        {
            get { return Entity == null ? default(System.Nullable< System.DateTime>) : Entity.DisputedDate; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DisputedDate, value))
                    {
                        Entity.DisputedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DisputedDate);
                }
            }
        }

        /// <summary>
        /// Flag describing if this is the final invoice.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.IsFinalInvoice<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Boolean IsFinalInvoice
        {
            // Reads false when there is no record.
            get { return Entity == null ? default(System.Boolean) : Entity.IsFinalInvoice; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.IsFinalInvoice, value))
                    {
                        Entity.IsFinalInvoice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.IsFinalInvoice);
                }
            }
        }

        /// <summary>
        /// The Type of Invoice.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.JournalTypeId<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String JournalTypeId
        {
            get { return Entity == null ? default(System.String) : Entity.JournalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.JournalTypeId, value))
                    {
                        Entity.JournalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.JournalTypeId);
                }
            }
        }

        /// <summary>
        /// Holds a nested object. The change check calls that object's Equals. If the same instance
        /// is assigned again after its contents were edited, the equality holds, so no dirty mark
        /// is added, although views are still notified.
        /// </summary>
        public EvraTo.Contracts.Custom.EntityPurchasing.EntityComparatorOrderDetail ComparatorOrderDetail
        {
            get { return Entity == null ? default(EvraTo.Contracts.Custom.EntityPurchasing.EntityComparatorOrderDetail) : Entity.ComparatorOrderDetail; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ComparatorOrderDetail, value))
                    {
                        // Only the reference is stored. Later changes made through the nested
                        // object do not pass through this wrapper, so they never mark it dirty.
                        Entity.ComparatorOrderDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.ComparatorOrderDetail);
                }
            }
        }

        /// <summary>
        /// The Tax 4.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.Tax4<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> Tax4
        {
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.Tax4; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Tax4, value))
                    {
                        Entity.Tax4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Tax4);
                }
            }
        }

        /// <summary>
        /// The Total Tax amount in Invoice.<br/>
        /// Table field:<br/>
        /// parts.EntityOrderInvoiceComparatorDetail.InvoiceTaxAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> InvoiceTaxAmount
        {
            // Stored independently of Tax1 to Tax4. No total is recalculated here when a single
            // tax is edited.
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.InvoiceTaxAmount; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.InvoiceTaxAmount, value))
                    {
                        Entity.InvoiceTaxAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InvoiceTaxAmount);
                }
            }
        }
        #endregion
    }
}
