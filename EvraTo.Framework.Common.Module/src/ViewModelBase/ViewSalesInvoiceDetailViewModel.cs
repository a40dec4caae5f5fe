/*
 * Exposes one sales invoice detail record to bindings through the record held in Entity. Getters
 * read straight from that record and give null, or 0 for the short status, when none is attached.
 * Each setter returns early without a record, copies the value and calls AddConditionalIsDirty
 * only when Equals finds a difference, then raises a change notice for that property. Fields are
 * independent: no setter reads or updates another field.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Base;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper over one sales invoice detail row. It uses the same guarded set, dirty-on-change and
    /// always-notify pattern as the header.
    /// </summary>
    public class ViewSalesInvoiceDetailViewModel : BaseEntityWrapper<ViewSalesInvoiceDetail>
    {
        /// <summary>
        /// No record or context is given here, so while Entity stays null the getters return null
        /// or 0 and every set is ignored.
        /// </summary>
        public ViewSalesInvoiceDetailViewModel()
        {
        }

        /// <summary>
        /// The record passed in is the one every getter reads and every setter writes; it goes to
        /// the base unchanged along with the context.
        /// </summary>
        public ViewSalesInvoiceDetailViewModel(ViewSalesInvoiceDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public string InhId
        {
            get
            {
                // A missing record and a stored null both read as null, so a binding cannot tell
                // them apart.
                return Entity?.InhId;
            }
            set
            {
                // Returning here also skips the change notice, so a control bound to this property
                // is not refreshed after a dropped write.
                if (Entity == null) return;
                // For strings this is an ordinal, case-sensitive value check: "abc" replacing
                // "ABC" counts as a change, and so does "" replacing null.
                if (!Equals(Entity.InhId, value))
                {
                    Entity.InhId = value;
                    // Runs only after the new value is stored and only on a real change, so
                    // re-entering the same text adds nothing.
                    AddConditionalIsDirty();
                }
                // The lambda supplies the property name to the notice, which keeps the name in
                // step if the property is renamed.
                RaisePropertyChanged(() => InhId);
            }
        }

        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }

        public string InhVoucher
        {
            get
            {
                return Entity?.InhVoucher;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InhVoucher, value))
                {
                    Entity.InhVoucher = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhVoucher);
            }
        }

        public short InhStatus
        {
            get
            {
                // Without a record the status reads 0, which cannot be told apart from a row whose
                // status is 0.
                return Entity != null ? Entity.InhStatus : default(short);
            }
            set
            {
                if (Entity == null) return;
                // Both sides are boxed as short, so the values compare equal. Comparing against an
                // int-typed value would always count as a change.
                if (!Equals(Entity.InhStatus, value))
                {
                    Entity.InhStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhStatus);
            }
        }

        public string InhSupInv
        {
            get
            {
                return Entity?.InhSupInv;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InhSupInv, value))
                {
                    Entity.InhSupInv = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhSupInv);
            }
        }

        public DateTime? InhDatePost
        {
            get
            {
                return Entity?.InhDatePost;
            }
            set
            {
                if (Entity == null) return;
                // DateTime equality compares ticks only, so 10:00:00 replaced by 10:00:00.001 is a
                // change, while the same instant with a different Kind is not.
                if (!Equals(Entity.InhDatePost, value))
                {
                    Entity.InhDatePost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhDatePost);
            }
        }

        public DateTime? InhDatePaid
        {
            get
            {
                return Entity?.InhDatePaid;
            }
            set
            {
                if (Entity == null) return;
                // The paid date is kept apart from AmountPaid; setting one never sets or clears
                // the other.
                if (!Equals(Entity.InhDatePaid, value))
                {
                    Entity.InhDatePaid = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhDatePaid);
            }
        }

        public string CurId
        {
            get
            {
                return Entity?.CurId;
            }
            set
            {
                if (Entity == null) return;
                // The currency code is stored as given and is not used to convert or check either
                // amount field.
                if (!Equals(Entity.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }

        /// <summary>
        /// Amounts are kept in two forms, one in the invoice currency and one in base. Each setter
        /// writes only its own field, so changing one never recalculates the other.
        /// </summary>
        public decimal? InhTotalCurr
        {
            get
            {
                return Entity?.InhTotalCurr;
            }
            set
            {
                if (Entity == null) return;
                // A null amount and 0 are different values here, so clearing a zero amount marks
                // the row dirty.
                if (!Equals(Entity.InhTotalCurr, value))
                {
                    Entity.InhTotalCurr = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhTotalCurr);
            }
        }

        public decimal? InhTotalBase
        {
            get
            {
                return Entity?.InhTotalBase;
            }
            set
            {
                if (Entity == null) return;
                // Decimal equality ignores scale, so replacing 250.0m with 250.00m is no change
                // and the row stays clean.
                if (!Equals(Entity.InhTotalBase, value))
                {
                    Entity.InhTotalBase = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhTotalBase);
            }
        }

        public string InhApCoy
        {
            get
            {
                return Entity?.InhApCoy;
            }
            set
            {
                if (Entity == null) return;
                // Like the other codes, this goes through the same ordinal string check, so
                // trailing spaces make a different value.
                if (!Equals(Entity.InhApCoy, value))
                {
                    Entity.InhApCoy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhApCoy);
            }
        }

        public string InhApVoucher
        {
            get
            {
                return Entity?.InhApVoucher;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InhApVoucher, value))
                {
                    Entity.InhApVoucher = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhApVoucher);
            }
        }

        public string CmpName
        {
            get
            {
                return Entity?.CmpName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CmpName, value))
                {
                    Entity.CmpName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CmpName);
            }
        }

        /// <summary>
        /// AmountPaid is stored apart from the totals. No balance is worked out here; for example a
        /// total of 100 with 40 paid keeps both numbers and stores no 60.
        /// </summary>
        public decimal? AmountPaid
        {
            get
            {
                return Entity?.AmountPaid;
            }
            set
            {
                if (Entity == null) return;
                // Boxed nullable decimals compare by value, so setting 40 over an existing 40
                // leaves the dirty state alone but still raises the notice below.
                if (!Equals(Entity.AmountPaid, value))
                {
                    Entity.AmountPaid = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AmountPaid);
            }
        }

        public string InvPayrunNo
        {
            get
            {
                return Entity?.InvPayrunNo;
            }
            set
            {
                if (Entity == null) return;
                // The payrun number is plain text with no format check here, so any string,
                // including an empty one, is stored.
                if (!Equals(Entity.InvPayrunNo, value))
                {
                    Entity.InvPayrunNo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvPayrunNo);
            }
        }
    }
}
