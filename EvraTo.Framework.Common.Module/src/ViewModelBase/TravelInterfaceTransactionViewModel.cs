/*
 * Wraps a TravelInterfaceTransaction so its date and amount fields can be bound. Every getter
 * reads through Entity with a null-conditional access. Every setter writes only when Entity
 * exists, calls AddConditionalIsDirty only if the stored value actually differs, and then raises
 * PropertyChanged for that property.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    public partial class TravelInterfaceTransactionViewModel : BaseEntityWrapper<TravelInterfaceTransaction>
    {
        public DateTime TELBELIXDate
        {

            get
            {
                // This date is not nullable, so a missing Entity yields default(DateTime),
                // 01/01/0001 00:00:00, instead of null. Bindings cannot tell that from a real
                // stored value.
                return Entity?.TELBELIXDate ?? default;
            }
            set
            {
                if (!(Entity is null))
                {
                    // object.Equals on DateTime compares ticks only. Changing just the Kind of an
                    // otherwise equal date is therefore neither stored nor marked dirty.
                    if (!Equals(Entity.TELBELIXDate, value))
                    {
                        Entity.TELBELIXDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TELBELIXDate);
                }
            }
        }

        public Nullable<DateTime> TravelDate
        {

            get
            {
                return Entity?.TravelDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.TravelDate, value))
                    {
                        Entity.TravelDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelDate);
                }
            }
        }

        public decimal Amount
        {

            get
            {
                // A missing Entity reads as 0 rather than null, which looks the same as a stored
                // zero amount.
                return Entity?.Amount ?? 0;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Decimal equality ignores scale. Setting 10.50m over a stored 10.5m compares
                    // equal, so the entity keeps 10.5m and nothing is marked dirty, though the
                    // change notification below still fires.
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        public Nullable<DateTime> InvoiceDate
        {

            get
            {
                return Entity?.InvoiceDate;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }

        public decimal BaseAmount
        {

            get
            {
                return Entity?.BaseAmount ?? 0;
            }
            set
            {
                if (!(Entity is null))
                {
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseAmount);
                }
            }
        }

        public Nullable<DateTime> Created
        {

            get
            {
                return Entity?.Created;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Created is nullable, so assigning null over a stored date counts as a change
                    // and is written. Assigning null over null compares equal and only notifies.
                    if (!Equals(Entity.Created, value))
                    {
                        Entity.Created = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Created);
                }
            }
        }

    }
}
