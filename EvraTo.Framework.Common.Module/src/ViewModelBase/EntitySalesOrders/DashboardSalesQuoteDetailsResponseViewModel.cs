/*
 * Wraps a dashboard sales quote detail entity and exposes its creation date and two totals as
 * bindable properties that write through to the entity. Each setter follows the same pattern: it
 * ignores the assignment when there is no entity, marks the wrapper dirty only on a changed value,
 * and then raises a change notification.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class DashboardSalesQuoteDetailsResponseViewModel : BaseEntityWrapper<DashboardSalesQuoteDetailsResponse>
    {
        #region Properties

        public DateTime QuoteCreationDate
        {
            // The property is not nullable, so without an entity the date reads as
            // DateTime.MinValue rather than null.
            get { return Entity == null ? default(DateTime) : Entity.QuoteCreationDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuoteCreationDate, value))
                    {
                        Entity.QuoteCreationDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuoteCreationDate);
                }
            }
        }

        public decimal? TotalAmount
        {
            // The conditional's type is decimal?, so a missing entity reads as 0, while an entity
            // whose total is null still reads as null.
            get { return Entity != null ? Entity.TotalAmount : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public decimal? TotalAmountUSD
        {
            // Follows the same rule as TotalAmount: no entity gives 0, and a null total on an
            // entity gives null.
            get { return Entity != null ? Entity.TotalAmountUSD : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAmountUSD, value))
                    {
                        Entity.TotalAmountUSD = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAmountUSD);
                }
            }
        }

        #endregion
    }
}
