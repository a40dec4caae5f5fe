/*
 * Adds the date, amount, quantity and rate fields of the billing line, plus a derived flag, to the
 * same wrapper. The nullable types let each getter return null both for a missing Entity and for
 * an unset value. The setters follow the same steps as the string fields: compare, mark dirty,
 * then notify.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class HOBBillingInputDetailsResponseViewModel : BaseEntityWrapper<HOBBillingInputDetailsResponse>
    {
        /// <summary>
        /// Wraps one billing input line; the amounts are stored as given and nothing here derives
        /// BaseAmt from OriginalAmt or Quantity from the rate.
        /// </summary>
        public DateTime? BillingDate
        {
            get => Entity?.BillingDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so the same day at midnight and at noon
                    // are different values. Picking a date without its time part over a stored
                    // value that has one marks the record dirty.
                    if (!object.Equals(Entity.BillingDate, value))
                    {
                        Entity.BillingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BillingDate);
                }
            }
        }

        public decimal? OriginalAmt
        {
            get => Entity?.OriginalAmt;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: replacing a stored 10.5 with 10.50 is no
                    // change and leaves the dirty state alone, while 10.5 to 10.51 is a change.
                    if (!object.Equals(Entity.OriginalAmt, value))
                    {
                        Entity.OriginalAmt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalAmt);
                }
            }
        }

        public decimal? BaseAmt
        {
            get => Entity?.BaseAmt;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmt, value))
                    {
                        Entity.BaseAmt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmt);
                }
            }
        }

        public int? Quantity
        {
            get => Entity?.Quantity;
            set
            {
                if (Entity != null)
                {
                    // Null and 0 are different values here, so setting 0 on a line with no
                    // quantity marks it dirty.
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }
        /// <summary>
        /// The rate is stored on its own. Changing it leaves Quantity, OriginalAmt and BaseAmt as
        /// they were and raises no notification for them.
        /// </summary>
        public decimal? HBI_PerItemRate
        {
            get => Entity?.HBI_PerItemRate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HBI_PerItemRate, value))
                    {
                        Entity.HBI_PerItemRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HBI_PerItemRate);
                }
            }
        }

        /// <summary>
        /// This flag is read-only and computed from HVS_ID on every read, so it has no backing
        /// field and never marks the record dirty.
        /// </summary>
        public string IsDocumentId
        {
            get
            {
                // Empty only when an Entity exists and has no HVS_ID; a null Entity also shows
                // "Y".
                if (Entity != null && string.IsNullOrEmpty(Entity.HVS_ID))
                {
                    return string.Empty;
                }
                else
                {
                    return "Y";
                }
            }
        }
    }
}
