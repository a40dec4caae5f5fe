/*
 * Exposes the wrapped entity's nullable TotalAmount and InvoiceDate for binding. With no Entity
 * the getters return null, and the setters drop the value without notifying.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class BkStmtSideDetailsViewModel : BaseEntityWrapper<BkStmtSideDetails>
    {
        public decimal? TotalAmount
        {
            get { return Entity == null ? null : Entity.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed decimals compares value, not scale. Storing 1.00 over 1.0
                    // counts as unchanged, so 1.0 is kept and AddConditionalIsDirty is skipped.
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    // The change notification is raised even when the value was equal, but only
                    // while an Entity exists.
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get { return Entity == null ? null : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
    }
}
