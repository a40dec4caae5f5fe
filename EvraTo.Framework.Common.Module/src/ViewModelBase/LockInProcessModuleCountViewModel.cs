/*
 * Holds six nullable lock counts, one per finance area, in a wrapper around
 * LockInProcessModuleCount. The getters read from the wrapped entity and the setters write back to
 * it. A setter marks the wrapper dirty only when the value actually changes, and it raises a
 * notification on every assignment while an entity exists. No constructor is declared, so the only
 * one available is the implicit parameterless constructor.
 */
using System.Linq.Expressions;

using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LockInProcessModuleCountViewModel : BaseEntityWrapper<LockInProcessModuleCount>
    {
        /// <summary>
        /// Counts are int?, so null and 0 are different values. A null result means there is no
        /// entity or no count, and setting 0 over null marks the wrapper dirty.
        /// </summary>
        public int? GeneralLedgerLockedCount
        {
            get => Entity == null ? default(int?) : Entity.GeneralLedgerLockedCount;
            set
            {
                // Without an entity the value is discarded and no notification fires, so the
                // getter keeps returning null.
                if (Entity != null)
                {
                    // object.Equals boxes each int?, and a null boxes to null. So two nulls
                    // compare equal while null against any number does not: null versus 0 is a
                    // change, and 3 versus 3 is not.
                    if (!Equals(Entity.GeneralLedgerLockedCount, value))
                    {
                        Entity.GeneralLedgerLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralLedgerLockedCount);
                }
            }
        }

        public int? AccountsPayableLockedCount
        {
            get => Entity == null ? default(int?) : Entity.AccountsPayableLockedCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountsPayableLockedCount, value))
                    {
                        Entity.AccountsPayableLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountsPayableLockedCount);
                }
            }
        }

        public int? SalesInvoiceLockedCount
        {
            get => Entity == null ? default(int?) : Entity.SalesInvoiceLockedCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SalesInvoiceLockedCount, value))
                    {
                        Entity.SalesInvoiceLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesInvoiceLockedCount);
                }
            }
        }

        public int? AccountsReceivableLockedCount
        {
            get => Entity == null ? default(int?) : Entity.AccountsReceivableLockedCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountsReceivableLockedCount, value))
                    {
                        Entity.AccountsReceivableLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountsReceivableLockedCount);
                }
            }
        }

        /// <summary>
        /// This count follows the same pattern as the others, and nothing here sums or cross-checks
        /// the six fields.
        /// </summary>
        public int? PoOrdersAndInvoiceAccrualsLockedCount
        {
            get => Entity == null ? default(int?) : Entity.PoOrdersAndInvoiceAccrualsLockedCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PoOrdersAndInvoiceAccrualsLockedCount, value))
                    {
                        Entity.PoOrdersAndInvoiceAccrualsLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoOrdersAndInvoiceAccrualsLockedCount);
                }
            }
        }

        public int? OtherInvoiceAccrualsLockedCount
        {
            get => Entity == null ? default(int?) : Entity.OtherInvoiceAccrualsLockedCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherInvoiceAccrualsLockedCount, value))
                    {
                        Entity.OtherInvoiceAccrualsLockedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherInvoiceAccrualsLockedCount);
                }
            }
        }
    }
}
