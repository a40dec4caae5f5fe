/*
 * Wraps an open contract on a vessel leaving management, exposing non-nullable start and end dates
 * with dirty tracking, plus a read-only display text for contract length. With no entity, the
 * dates read as the default DateTime value and setters do nothing.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class VesLeavingMgmtOpenContractDetailsResponseViewModel : BaseEntityWrapper<VesLeavingMgmtOpenContractDetailsResponse>
    {
        #region Properties

        public DateTime StartDate
        {
            // A non-nullable date cannot be null, so an absent entity yields new DateTime(), the
            // minimum date value.
            get { return Entity != null ? Entity.StartDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get { return Entity != null ? Entity.EndDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string ContractLengthPriod
        {
            // Joins the length and the period name with a space. A length of 6 with the name
            // "Months" gives "6 Months". A length of zero or less, or no entity, gives null.
            get { return (Entity != null && Entity.ContractLength > 0) ? Entity.ContractLength + " " + Entity.ContractLengthPeriodName : null; }
        }
        #endregion
    }
}
