/*
 * Wraps an EntityPrepaymentLineDetailResponse contract object for data binding. Each of its fields
 * is exposed as a property that reads and writes straight through to the wrapped Entity. The
 * constructors either take an existing entity or create an empty one, and each forwards an
 * isStartMarkingDirty flag to BaseEntityWrapper. Every setter follows the same pattern: it does
 * nothing when Entity is null; it writes and calls AddConditionalIsDirty only when object.Equals
 * reports a difference; and it then raises change notification for that property. No values are
 * cached in the wrapper, so changes made directly on the entity show through the getters, but the
 * wrapper raises no notification for them.
 */
using System;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EntityPrepaymentLineDetailResponse = EvraTo.Contracts.Custom.Accounts.EntityPrepaymentLineDetailResponse;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// The wrapper adds no fields of its own, so the entity passed in remains the only store of the
    /// data these properties show.
    /// </summary>
    public class EntityPrepaymentLineDetailResponseViewModel : BaseEntityWrapper<EntityPrepaymentLineDetailResponse>
    {
        #region Constructor
        /// <summary>
        /// Shorthand for wrapping an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public EntityPrepaymentLineDetailResponseViewModel(EntityPrepaymentLineDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps the given entity as is and passes false as the base's third argument, whereas the
        /// two constructors that create a fresh entity pass true there.
        /// </summary>
        public EntityPrepaymentLineDetailResponseViewModel(EntityPrepaymentLineDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        /// <summary>
        /// Shorthand for creating a fresh entity with isStartMarkingDirty set to true.
        /// </summary>
        public EntityPrepaymentLineDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty EntityPrepaymentLineDetailResponse, so each string, decimal? and
        /// DateTime? property reads as its default until it is set.
        /// </summary>
        public EntityPrepaymentLineDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntityPrepaymentLineDetailResponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so if Entity is left null, every getter below returns null
        /// and every setter discards its value without marking or notifying.
        /// </summary>
        public EntityPrepaymentLineDetailResponseViewModel()
        {
        }

        #endregion


        #region Properties

        public string InhId
        {
            // The null-conditional read turns a missing Entity into null rather than an exception.
            get { return Entity?.InhId; }
            set
            {
                // With no Entity there is nowhere to store the value, so the assignment is dropped
                // silently and no PropertyChanged event fires.
                if (Entity != null)
                {
                    // For strings, object.Equals is an ordinal, case-sensitive comparison, so
                    // changing "abc" to "ABC" counts as a change, and null and an empty string are
                    // treated as different values.
                    if (!object.Equals(Entity.InhId, value))
                    {
                        Entity.InhId = value;
                        // Called only on a real change, so assigning the current value again never
                        // marks the wrapper dirty, and the entity already holds the new value when
                        // this runs.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so bindings are notified even when the
                    // same value is assigned again.
                    RaisePropertyChanged(() => InhId);
                }
            }
        }
        public string IndId
        {
            get { return Entity?.IndId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndId);
                }
            }
        }
        public string FipId
        {
            get { return Entity?.FipId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FipId, value))
                    {
                        Entity.FipId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FipId);
                }
            }
        }
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string VoucherNumber
        {
            get { return Entity?.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        public string SupplierId
        {
            get { return Entity?.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        /// <summary>
        /// SupplierName sits beside SupplierId with no lookup between them, so setting one leaves
        /// the other untouched.
        /// </summary>
        public string SupplierName
        {
            get { return Entity?.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        public string AccountDescription
        {
            get { return Entity?.AccountDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        public string CurId
        {
            get { return Entity?.CurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        public decimal? InvoiceAmount
        {
            get { return Entity?.InvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    // For decimal? the comparison is by numeric value, not scale. Setting 10.00
                    // over a stored 10.0 counts as equal, so the entity keeps 10.0 and nothing is
                    // marked dirty.
                    if (!object.Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }
        /// <summary>
        /// Stored independently of InvoiceAmount and BaseCurId, since nothing here converts or
        /// recalculates one from the others, so each has to be set on its own.
        /// </summary>
        public decimal? BaseInvoiceAmount
        {
            get { return Entity?.BaseInvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseInvoiceAmount, value))
                    {
                        Entity.BaseInvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseInvoiceAmount);
                }
            }
        }
        public string BaseCurId
        {
            get { return Entity?.BaseCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseCurId, value))
                    {
                        Entity.BaseCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseCurId);
                }
            }
        }
        public string ReferenceNumber
        {
            get { return Entity?.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        public string Text
        {
            get { return Entity?.Text; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }
        public string DocumentIdentifier
        {
            get { return Entity?.DocumentIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentIdentifier, value))
                    {
                        Entity.DocumentIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentIdentifier);
                }
            }
        }
        public string JournalTypeId
        {
            get { return Entity?.JournalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalTypeId, value))
                    {
                        Entity.JournalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeId);
                }
            }
        }
        public string InvoiceDocumentEttId
        {
            get { return Entity?.InvoiceDocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocumentEttId, value))
                    {
                        Entity.InvoiceDocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentEttId);
                }
            }
        }
        public string AstId
        {
            get { return Entity?.AstId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstId);
                }
            }
        }
        public DateTime? FipStartDate
        {
            get { return Entity?.FipStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Assigning the same instant with a
                    // different DateTimeKind, for example Utc instead of Local, is therefore seen
                    // as no change, and the entity keeps its old Kind.
                    if (!object.Equals(Entity.FipStartDate, value))
                    {
                        Entity.FipStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FipStartDate);
                }
            }
        }
        /// <summary>
        /// No check ties this to FipStartDate, so an end date before the start date is stored as
        /// given.
        /// </summary>
        public DateTime? FipEndDate
        {
            get { return Entity?.FipEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FipEndDate, value))
                    {
                        Entity.FipEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FipEndDate);
                }
            }
        }
        public DateTime? InhDatePost
        {
            get { return Entity?.InhDatePost; }
            set
            {
                if (Entity != null)
                {
                    // A null assigned over a stored date is a change and marks the wrapper dirty;
                    // null assigned over null is not a change.
                    if (!object.Equals(Entity.InhDatePost, value))
                    {
                        Entity.InhDatePost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDatePost);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            get { return Entity?.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        // Writing before AddConditionalIsDirty is the same order every setter here
                        // uses, so the dirty logic always runs after the entity has been updated.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        #endregion
    }
}
