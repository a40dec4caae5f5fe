/*
 * Wraps a vessel cash account response. Balances and dates pass through to the entity and mark it
 * dirty only when a value really changes. OnInitialised fills Period from the month and year text
 * present when it runs.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class VesselCashAccountResponseViewModel : BaseEntityWrapper<VesselCashAccountResponse>
    {
        /// <summary>
        /// With no Entity the setter does nothing, not even a notification. With an Entity it
        /// always raises the change notification but marks the wrapper dirty only on a real change.
        /// The other four properties in this class follow the same pattern.
        /// </summary>
        public decimal? OpeningBalance
        {
            get { return Entity?.OpeningBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpeningBalance, value))
                    {
                        Entity.OpeningBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpeningBalance);
                }
            }
        }

        public decimal? ClosingBalance
        {
            get { return Entity?.ClosingBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosingBalance, value))
                    {
                        Entity.ClosingBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosingBalance);
                }
            }
        }

        public DateTime? LastTransactionDate
        {
            get { return Entity?.LastTransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastTransactionDate, value))
                    {
                        Entity.LastTransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastTransactionDate);
                }
            }
        }

        public DateTime? LastReplicationDate
        {
            get { return Entity?.LastReplicationDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastReplicationDate, value))
                    {
                        Entity.LastReplicationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReplicationDate);
                }
            }
        }

        public DateTime? AccountApprovedOn
        {
            get { return Entity?.AccountApprovedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountApprovedOn, value))
                    {
                        Entity.AccountApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountApprovedOn);
                }
            }
        }

        void OnInitialised()
        {
            // Whitespace-only text counts as blank. When both parts are present they are joined
            // with " - ", so a month "A" and a year "B" give "A - B". When only one is present,
            // Period is that part alone. When neither is present, Period is null rather than an
            // empty string.
            if (!string.IsNullOrWhiteSpace(MonthDesc) && !string.IsNullOrWhiteSpace(YearDesc))
                Period = MonthDesc + " - " + YearDesc;
            else if (!string.IsNullOrWhiteSpace(MonthDesc) && string.IsNullOrWhiteSpace(YearDesc))
                Period = MonthDesc;
            else if (string.IsNullOrWhiteSpace(MonthDesc) && !string.IsNullOrWhiteSpace(YearDesc))
                Period = YearDesc;
            else
                Period = null;
        }
    }
}
