/*
 * Adds the statement-period dates and four nullable decimal balances to the partial wrapper over
 * BkAccDetails. Each property reads from and writes to the wrapped entity. Each setter skips when
 * Entity is null, compares with object.Equals, and writes and calls AddConditionalIsDirty only
 * when the values differ, then raises PropertyChanged. No property is checked against another, so
 * ToDate may precede FromDate.
 */
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wraps a bank-account detail record for editing; every setter writes through to Entity and
    /// does nothing at all while Entity is null.
    /// </summary>
    public partial class BkAccDetailsViewModel : BaseEntityWrapper<BkAccDetails>
    {

        public DateTime? FromDate
        {
            // The null-conditional read gives null both when there is no entity and when the
            // stored date is empty, so a binding cannot tell these apart.
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    // Marks dirty only on a real change, so re-setting the same date leaves
                    // IsDirty as it was; the change notice still fires either way.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    } 
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so a UTC value and a
                    // local value with the same ticks count as equal and do not mark the record
                    // dirty.
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public decimal? OpeningBal
        {
            get => Entity?.OpeningBal;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable decimals by value, so 10.0 and
                    // 10.00 count as equal and do not mark the record dirty.
                    if (!object.Equals(Entity.OpeningBal, value))
                    {
                        Entity.OpeningBal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpeningBal);
                }
            }
        }

        public decimal? ClosingBal
        {
            get => Entity?.ClosingBal;
            set
            {
                if (Entity != null)
                {
                    // object.Equals(null, 0m) is false, so clearing a zero balance to null, or
                    // setting null to 0, counts as an edit and marks the record dirty.
                    if (!object.Equals(Entity.ClosingBal, value))
                    {
                        Entity.ClosingBal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosingBal);
                }
            }
        }

        /// <summary>
        /// AccountBal and BankBal are stored independently. Nothing here derives either one from
        /// the other or from the opening and closing balances.
        /// </summary>
        public decimal? AccountBal
        {
            get => Entity?.AccountBal;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountBal, value))
                    {
                        Entity.AccountBal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountBal);
                }
            }
        }

        public decimal? BankBal
        {
            get => Entity?.BankBal;
            set
            {
                // The null guard means a write made before an entity is attached is lost. The
                // value is not kept to be applied later.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankBal, value))
                    {
                        Entity.BankBal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBal);
                }
            }
        }

    }
}
