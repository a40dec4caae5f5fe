/*
 * Exposes each field of a wrapped EntOrderManualDeliveryDetails entity as a bindable property that
 * reads from and writes straight through to the Entity held by the BaseEntityWrapper base. Every
 * property follows one pattern. With no entity attached, the getter yields null or a null date and
 * the setter does nothing. A changed value is written to the entity and reported through
 * AddConditionalIsDirty, and a change notification follows each write attempt. The view model
 * keeps no copy of the entity's data, so assigning a different Entity changes what every property
 * returns.
 */
using System;

using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntOrderManualDeliveryDetailsViewModel : BaseEntityWrapper<EntOrderManualDeliveryDetails>
    {
        /// <summary>
        /// Held on the view model rather than the entity, so it is not written through to the
        /// wrapped data and never passes through AddConditionalIsDirty.
        /// </summary>
        private bool _isLastIndex;

        #region "Property Changed Handlers"

        /// <summary>
        /// This property is the template for all the others in this class: the entity is the only
        /// store, and the view model adds change detection and notification around it.
        /// </summary>
        public string Pmd_Id
        {
            // A null Entity yields null instead of throwing, so bindings can evaluate before an
            // entity is assigned.
            get { return this.Entity == null ? null : this.Entity.Pmd_Id; }
            set
            {
                // Without an entity the setter returns before RaisePropertyChanged, so no
                // notification fires and a bound control keeps whatever it displayed.
                if (this.Entity == null)
                    return;

                // object.Equals compares strings by value, ordinal and case-sensitive. "AB1"
                // replacing "ab1" counts as a change, and so does "" replacing null, which marks
                // the wrapper dirty even though a view may show both as blank.
                if (!object.Equals(this.Entity.Pmd_Id, value))
                {
                    this.Entity.Pmd_Id = value;
                    // Dirty marking happens only on a real change, so re-entering identical text
                    // leaves the dirty state as it was.
                    AddConditionalIsDirty();
                }

                // Raised even when the value was unchanged, so a binding that sent an equal value
                // still re-reads it from the entity.
                RaisePropertyChanged(() => Pmd_Id);
            }
        }

        public string FAO
        {
            get { return this.Entity == null ? null : this.Entity.FAO; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.FAO, value))
                {
                    this.Entity.FAO = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FAO);
            }
        }

        public string Address
        {
            get { return this.Entity == null ? null : this.Entity.Address; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.Address, value))
                {
                    this.Entity.Address = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Address);
            }
        }

        public string Town
        {
            get { return this.Entity == null ? null : this.Entity.Town; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.Town, value))
                {
                    this.Entity.Town = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Town);
            }
        }

        public string PostCode
        {
            get { return this.Entity == null ? null : this.Entity.PostCode; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.PostCode, value))
                {
                    this.Entity.PostCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PostCode);
            }
        }

        /// <summary>
        /// CountryId and CountryName are stored separately, and neither setter touches the other,
        /// so the two agree only if a caller sets both.
        /// </summary>
        public string CountryId
        {
            get { return this.Entity == null ? null : this.Entity.CountryId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CountryId, value))
                {
                    this.Entity.CountryId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CountryId);
            }
        }

        public string CountryName
        {
            get { return this.Entity == null ? null : this.Entity.CountryName; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CountryName, value))
                {
                    this.Entity.CountryName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CountryName);
            }
        }

        public Nullable<DateTime> DetailsEnteredOn
        {
            // default(Nullable<DateTime>) is null, so with no entity the date reads as empty
            // rather than as DateTime.MinValue.
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.DetailsEnteredOn; }
            set
            {
                if (this.Entity == null)
                    return;

                // Both sides box to null when they hold no value, so clearing an already empty
                // date (null to null) is not a change and leaves the dirty state alone. Two dates
                // with equal ticks but a different Kind also compare equal, because DateTime
                // equality looks only at ticks.
                if (!object.Equals(this.Entity.DetailsEnteredOn, value))
                {
                    this.Entity.DetailsEnteredOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DetailsEnteredOn);
            }
        }

        public Nullable<DateTime> DeliveryDate
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.DeliveryDate; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.DeliveryDate, value))
                {
                    this.Entity.DeliveryDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DeliveryDate);
            }
        }

        public Nullable<DateTime> ReceivedDate
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.ReceivedDate; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.ReceivedDate, value))
                {
                    this.Entity.ReceivedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReceivedDate);
            }
        }

        public string PsoId
        {
            get { return this.Entity == null ? null : this.Entity.PsoId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.PsoId, value))
                {
                    this.Entity.PsoId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PsoId);
            }
        }

        /// <summary>
        /// OrderPreviousStatus, StatusDescription and PreviouStatusDescription are independent
        /// fields; none of these setters derives or refreshes another.
        /// </summary>
        public string OrderPreviousStatus
        {
            get { return this.Entity == null ? null : this.Entity.OrderPreviousStatus; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.OrderPreviousStatus, value))
                {
                    this.Entity.OrderPreviousStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderPreviousStatus);
            }
        }

        public string StatusDescription
        {
            get { return this.Entity == null ? null : this.Entity.StatusDescription; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.StatusDescription, value))
                {
                    this.Entity.StatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusDescription);
            }
        }

        public string PreviouStatusDescription
        {
            get { return this.Entity == null ? null : this.Entity.PreviouStatusDescription; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.PreviouStatusDescription, value))
                {
                    this.Entity.PreviouStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PreviouStatusDescription);
            }
        }


        #endregion


    }
}
