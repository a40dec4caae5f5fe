/*
 * Adds the two amount sums and the line count to the summary row wrapper. They are nullable, so a
 * missing Entity and an unset total both read as null. Each setter stores its own value and raises
 * only its own notification.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Summary totals across billing lines, held as given; they are not recomputed from line items
    /// here.
    /// </summary>
    public partial class HOBBillingInputSummaryResponseViewModel : BaseEntityWrapper<HOBBillingInputSummaryResponse>
    {
        /// <summary>
        /// Decimal equality ignores scale, so setting 250.00 over a stored 250 is no change and
        /// does not mark the row dirty.
        /// </summary>
        public decimal? OriginalAmtSum
        {
            get => Entity?.OriginalAmtSum;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OriginalAmtSum, value))
                    {
                        Entity.OriginalAmtSum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalAmtSum);
                }
            }
        }

        public decimal? BaseAmtSum
        {
            get => Entity?.BaseAmtSum;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmtSum, value))
                    {
                        Entity.BaseAmtSum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmtSum);
                }
            }
        }

        /// <summary>
        /// Null and 0 are distinct values, so setting 0 on a row with no count marks it dirty.
        /// </summary>
        public int? LineCount
        {
            get => Entity?.LineCount;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineCount, value))
                    {
                        Entity.LineCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineCount);
                }
            }
        }
    }
}
