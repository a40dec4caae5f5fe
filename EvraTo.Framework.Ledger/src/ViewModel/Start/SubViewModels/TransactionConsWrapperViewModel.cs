/*
 * Wraps a TransactionConsDetailResponse ledger line so a view can bind to and edit it. Each
 * wrapper property reads through to Entity without failing when Entity is null. Its setter writes
 * only when Entity exists, marks the wrapper dirty only when the value actually changed, and
 * raises a change notification either way. Read-only flags such as IsOpen, HasInvoice and
 * IsDocumentAvailable are computed on every read from the entity's current fields. The running
 * balances are held on the wrapper, not on the entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// Entity is the wrapped response object supplied through the base class. Every wrapper
    /// property and flag below reads it directly, so replacing or mutating it changes what all of
    /// them return.
    /// </summary>
    public class TransactionConsWrapperViewModel : BaseEntityWrapper<TransactionConsDetailResponse>
    {
        /// <summary>
        /// These fields live only on the wrapper. They are set through the base Set helper rather
        /// than the entity setter pattern, so they never reach the entity and never call
        /// AddConditionalIsDirty.
        /// </summary>
        private decimal? _runningBalance;
        private decimal? _runningBalanceOrig;

        #region "Wrapper properties"

        public string CoyId
        {
            get { return Entity?.CoyId; }
            // If Entity is null the assignment is dropped and no notification is raised. Otherwise
            // object.Equals compares the old and new values, so assigning the same string again
            // raises PropertyChanged but does not mark the wrapper dirty.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string CoyName
        {
            get { return Entity?.CoyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        /// <summary>
        /// Because the nullable values are boxed for Equals, null against null counts as unchanged,
        /// and so do two equal dates.
        /// </summary>
        public DateTime? GltDateTran
        {
            get { return Entity?.GltDateTran; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltDateTran, value))
                    {
                        Entity.GltDateTran = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }

        public string GltVoucher
        {
            get { return Entity?.GltVoucher; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltVoucher, value))
                    {
                        Entity.GltVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }

        public string Reference
        {
            get { return Entity?.Reference; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Reference);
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
                    if (!Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Text);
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
                    if (!Equals(Entity.JournalTypeId, value))
                    {
                        Entity.JournalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalTypeId);
                }
            }
        }

        public string JournalTypeDescription
        {
            get { return Entity?.JournalTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalTypeDescription, value))
                    {
                        Entity.JournalTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalTypeDescription);
                }
            }
        }

        public string JournalShortDesc
        {
            get { return Entity?.JournalShortDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalShortDesc, value))
                    {
                        Entity.JournalShortDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalShortDesc);
                }
            }
        }

        public string JournalCategory
        {
            get { return Entity?.JournalCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalCategory, value))
                    {
                        Entity.JournalCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JournalCategory);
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
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// decimal equality compares value, not scale. Assigning 1.00m over a stored 1.0m counts as
        /// unchanged, so the entity keeps 1.0m and nothing is marked dirty.
        /// </summary>
        public decimal? GltAmountOrig
        {
            get { return Entity?.GltAmountOrig; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltAmountOrig, value))
                    {
                        Entity.GltAmountOrig = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }

        public decimal? GltAmountBase
        {
            get { return Entity?.GltAmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltAmountBase, value))
                    {
                        Entity.GltAmountBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }

        public string InvoiceDocumentId
        {
            get { return Entity?.InvoiceDocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }

        public Int32 DocumentCount 
        {
            // With no entity this reads 0 rather than null. ShowVoucherDocument and
            // IsDocumentAvailable rely on that when Entity is missing.
            get { return Entity?.DocumentCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        /// <summary>
        /// The raw open marker. IsOpen reduces it to a bool, but this setter raises a notification
        /// only for GltOpen, not for IsOpen.
        /// </summary>
        public int? GltOpen
        {
            get { return Entity?.GltOpen; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltOpen, value))
                    {
                        Entity.GltOpen = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltOpen);
                }
            }
        }

        public string InvoiceEttId
        {
            get { return Entity?.InvoiceEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceEttId, value))
                    {
                        Entity.InvoiceEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceEttId);
                }
            }
        }

        public string GltPayrunno
        {
            get { return Entity?.GltPayrunno; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltPayrunno, value))
                    {
                        Entity.GltPayrunno = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltPayrunno);
                }
            }
        }

        public string GltId
        {
            get { return Entity?.GltId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GltId);
                }
            }
        }

        public bool IsOpen
        {
            get
            {
                // The lifted comparison yields false when Entity or GltOpen is null. For example,
                // GltOpen 1 gives true, while 0 or -1 give false.
                return Entity?.GltOpen > 0 ? true : false;
            }
        }

        public bool HasInvoice
        {
            get
            {
                // The empty check keeps Trim from running on null. The comparison is ordinal and
                // case-sensitive, so " Invoice " matches but "invoice" does not, and a
                // whitespace-only category trims to empty and fails.
                return Entity != null && !String.IsNullOrEmpty(Entity.JournalCategory) && Entity.JournalCategory.Trim().Equals("Invoice");
            }
        }

        public bool HasParentInvoice
        {
            get
            {
                // All three fields must hold non-whitespace text. Unlike HasInvoice, a value of
                // only spaces counts as missing here. ParentVoucherCoy and ParentVoucherNo have no
                // wrapper properties, so only changes made directly on the entity affect them.
                return Entity != null && !String.IsNullOrWhiteSpace(Entity.Reference) && !String.IsNullOrWhiteSpace(Entity.ParentVoucherCoy) && !String.IsNullOrWhiteSpace(Entity.ParentVoucherNo);
            }
        }

        /// <summary>
        /// A display value held on the wrapper, not read from the entity. Whatever code fills these
        /// rows assigns it; nothing in this class computes it.
        /// </summary>
        public decimal? RunningBalance
        {
            get { return _runningBalance; }
            set { Set(() => RunningBalance, ref _runningBalance, value); }
        }

        public decimal? RunningBalanceOrig
        {
            get { return _runningBalanceOrig; }
            set { Set(() => RunningBalanceOrig, ref _runningBalanceOrig, value); }
        }

        public bool ShowVoucherDocument
        {
            // True only when there is no invoice document id and at least one document is counted.
            // For example, id null with count 2 gives true, while id "X" with count 2 gives false.
            // With no entity the id is null and the count is 0, so the result is false.
            get { return String.IsNullOrEmpty(InvoiceDocumentId) && DocumentCount > 0; }
        }

        public String IsDocumentAvailable
        {
            get
            {
                // The result is "Y" or an empty string, not a bool. Tracing the cases: no entity
                // gives "". An invoice id present gives "Y". No id with DocumentCount 3 makes
                // ShowVoucherDocument true and gives "Y". No id with count 0 gives "".
                return (Entity == null || (String.IsNullOrEmpty(Entity.InvoiceDocumentId) && !ShowVoucherDocument)) ? "" : "Y";
            }
        }
        #endregion

        #region "Constructors"
        /// <summary>
        /// Wraps an existing response and starts dirty tracking by default. It differs from the
        /// new-entity constructors only in passing false as the third base argument.
        /// </summary>
        public TransactionConsWrapperViewModel(TransactionConsDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Lets callers turn off initial dirty tracking, for example when loading rows that should
        /// not count as edits.
        /// </summary>
        public TransactionConsWrapperViewModel(TransactionConsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates the wrapper around a freshly built empty response, with dirty tracking on.
        /// </summary>
        public TransactionConsWrapperViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// A new TransactionConsDetailResponse is created here, so Entity is non-null and every
        /// setter takes effect from the start. The third base argument is true here, unlike the
        /// constructor that wraps an existing entity.
        /// </summary>
        public TransactionConsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TransactionConsDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity or context to the base, unlike the other constructors. Whatever Entity
        /// holds afterwards is decided by the base class alone.
        /// </summary>
        public TransactionConsWrapperViewModel()
        { }
        #endregion
    }
}
