/*
 * Wraps a RunningBalanceRequest so its date range, financial start date and optional
 * GLLineDateTran can be bound. All four properties read from the entity, falling back to a default
 * when none is wrapped, and they write through to it. AddConditionalIsDirty is called only on a
 * real change, and a change notification follows every write once an entity exists.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RunningBalanceRequestViewModel : BaseEntityWrapper<RunningBalanceRequest>
    {
        #region Override Properies


        public DateTime FromDate
        {
            // Without an entity this reads DateTime.MinValue rather than null, because FromDate is
            // not nullable; ToDate and FinancialStartDate behave the same way.
            get { return Entity == null ? default(DateTime) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime ToDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    // No ordering against FromDate is enforced here, so any DateTime is stored as
                    // given.
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public DateTime FinancialStartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.FinancialStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinancialStartDate, value))
                    {
                        Entity.FinancialStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialStartDate);
                }
            }
        }

        public DateTime? GLLineDateTran
        {
            // GLLineDateTran is nullable, so it reads as null both when no entity is wrapped and
            // when the entity holds no value.
            get { return Entity == null ? default(DateTime?) : Entity.GLLineDateTran; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GLLineDateTran, value))
                    {
                        Entity.GLLineDateTran = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GLLineDateTran);
                }
            }
        }
        #endregion
    }
}
