/*
 * Exposes one supplier-invoice record to a view as bindable properties that read from the wrapped
 * Entity and write straight back into it. Each setter compares the stored and incoming values,
 * writes and calls AddConditionalIsDirty only on a difference, then raises a change for that one
 * property. The base wrapper's dirty tracking and the view's refresh therefore both run through
 * these setters. DocId and IsDocumentAvailable are recomputed from DocumentId on every read. The
 * class holds no values of its own; everything lives on the record given to the constructor.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one supplier invoice record for binding; every setter writes straight through to the
    /// wrapped entity, so edits land on the record itself rather than on a copy held here.
    /// </summary>
    public class EntityPurchaseLedgerInvoiceListViewModel : BaseEntityWrapper<EntityPurchaseLedgerInvoiceList>
    {
        /// <summary>
        /// Because every member checks Entity for null, a wrapper without an Entity reads as null,
        /// 0, "No" or "" and ignores all writes.
        /// </summary>
        public EntityPurchaseLedgerInvoiceListViewModel()
        {
        }

        /// <summary>
        /// Both arguments go to the base unchanged. This class adds no null check, so a null entity
        /// is not rejected here and only sends each member down its null branch.
        /// </summary>
        public EntityPurchaseLedgerInvoiceListViewModel(EntityPurchaseLedgerInvoiceList entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Text flag derived only from whether DocumentId is non-empty: null Entity, null or ""
        /// DocumentId all give "No".
        /// </summary>
        public string DocId { get { return (Entity != null && !string.IsNullOrEmpty(Entity.DocumentId)) ? "Yes" : "No"; } }
        /// <summary>
        /// Same test as DocId but yields "Y" or an empty string, so the two flags always agree;
        /// neither raises change notification when DocumentId is set, so bound views refresh them
        /// only if something else re-reads them.
        /// </summary>
        public string IsDocumentAvailable { get { return (Entity != null && !string.IsNullOrEmpty(Entity.DocumentId)) ? "Y" : ""; } }

        #region Properties

        /// <summary>
        /// Every setter below follows one pattern: with no Entity the value is silently dropped and
        /// nothing is raised; otherwise the record is written and marked dirty only when the value
        /// really differs.
        /// </summary>
        public string InhId
        {
            // The null-conditional read returns null for a missing Entity instead of throwing, so
            // a bound field shows empty.
            get { return Entity?.InhId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and null as equal and compares boxed values by
                    // value, so re-entering the same text or date never marks the record changed.
                    if (!object.Equals(Entity.InhId, value))
                    {
                        Entity.InhId = value;
                        // The dirty mark is added only after the write, so it always follows a
                        // value that is already stored on the record.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still gets re-read; only the dirty mark depends on a real change.
                    RaisePropertyChanged(() => InhId);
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
        public int InhStatus
        {
            // A missing Entity reads as 0, which cannot be told apart from a real status of 0.
            get { return Entity?.InhStatus ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. With a stored status of 2,
                    // setting 2 again finds them equal, so nothing is written and no dirty mark is
                    // added, though the change is still raised.
                    if (!object.Equals(Entity.InhStatus, value))
                    {
                        Entity.InhStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhStatus);
                }
            }
        }
        public DateTime? InhDateRec
        {
            get { return Entity?.InhDateRec; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares the full tick value, time of day included. A
                    // stored value of 1 Mar 00:00 and an incoming 1 Mar 09:30 therefore differ,
                    // and the record is marked dirty.
                    if (!object.Equals(Entity.InhDateRec, value))
                    {
                        Entity.InhDateRec = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDateRec);
                }
            }
        }
        public DateTime? InhDateSupInv
        {
            get { return Entity?.InhDateSupInv; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhDateSupInv, value))
                    {
                        Entity.InhDateSupInv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDateSupInv);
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
                    if (!object.Equals(Entity.InhDatePost, value))
                    {
                        Entity.InhDatePost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDatePost);
                }
            }
        }
        /// <summary>
        /// The setters never compare one date with another, so a paid date earlier than the posting
        /// or received date is stored as given.
        /// </summary>
        public DateTime? InhDatePaid
        {
            get { return Entity?.InhDatePaid; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhDatePaid, value))
                    {
                        Entity.InhDatePaid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhDatePaid);
                }
            }
        }
        /// <summary>
        /// Changing the currency here does not touch InhTotalCurr or InhTotalBase; the totals keep
        /// whatever amounts are already stored.
        /// </summary>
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
        public string InhPayNoteNumber
        {
            get { return Entity?.InhPayNoteNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhPayNoteNumber, value))
                    {
                        Entity.InhPayNoteNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhPayNoteNumber);
                }
            }
        }
        public string InhPayRunNumber
        {
            get { return Entity?.InhPayRunNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhPayRunNumber, value))
                    {
                        Entity.InhPayRunNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhPayRunNumber);
                }
            }
        }
        /// <summary>
        /// Nullable so an absent total stays distinct from zero; setting null over a stored value
        /// counts as a change.
        /// </summary>
        public decimal? InhTotalCurr
        {
            get { return Entity?.InhTotalCurr; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is numeric and ignores scale. With 10.0 stored, entering
                    // 10.00 counts as equal, so the record keeps 10.0 and is not marked dirty.
                    if (!object.Equals(Entity.InhTotalCurr, value))
                    {
                        Entity.InhTotalCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhTotalCurr);
                }
            }
        }
        /// <summary>
        /// This is set independently of InhTotalCurr. Nothing here converts between the two, so
        /// editing one leaves the other as stored.
        /// </summary>
        public decimal? InhTotalBase
        {
            get { return Entity?.InhTotalBase; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhTotalBase, value))
                    {
                        Entity.InhTotalBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhTotalBase);
                }
            }
        }
        public string InhText
        {
            get { return Entity?.InhText; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive. "abc" to "ABC" counts as a
                    // change, and so does "" over null, even though both look blank in a view.
                    if (!object.Equals(Entity.InhText, value))
                    {
                        Entity.InhText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhText);
                }
            }
        }
        public string InhSupInv
        {
            get { return Entity?.InhSupInv; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhSupInv, value))
                    {
                        Entity.InhSupInv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhSupInv);
                }
            }
        }
        public string InhAgentAccount
        {
            get { return Entity?.InhAgentAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhAgentAccount, value))
                    {
                        Entity.InhAgentAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhAgentAccount);
                }
            }
        }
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
        /// <summary>
        /// Changing this alters what DocId and IsDocumentAvailable report, but only DocumentId
        /// itself is announced to the view.
        /// </summary>
        public string DocumentId
        {
            get { return Entity?.DocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        // Replacing a null DocumentId with "" counts as a change and marks the
                        // record dirty, yet DocId still reads "No" and IsDocumentAvailable still
                        // reads "". The IsNullOrEmpty test treats null and "" alike.
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string CmpId
        {
            get { return Entity?.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string VesselAux
        {
            get { return Entity?.VesselAux; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAux, value))
                    {
                        Entity.VesselAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAux);
                }
            }
        }
        public DateTime? TravelDate
        {
            get { return Entity?.TravelDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelDate, value))
                    {
                        Entity.TravelDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDate);
                }
            }
        }
        public string AirCoy
        {
            get { return Entity?.AirCoy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirCoy, value))
                    {
                        Entity.AirCoy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirCoy);
                }
            }
        }
        public string DocumentEttId
        {
            // DocId and IsDocumentAvailable never read this value; only DocumentId decides what
            // those two flags report.
            get { return Entity?.DocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }

        #endregion
    }
}
