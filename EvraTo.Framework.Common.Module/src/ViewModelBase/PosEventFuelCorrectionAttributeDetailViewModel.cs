/*
 * Exposes the fields of a wrapped PosEventFuelCorrectionAttributeDetail entity as bindable
 * properties for a view. The properties have no backing fields, so the entity held by the base
 * class is the only store for these values. Each getter reads straight from Entity and yields
 * null, or Guid.Empty for the identifier, while no entity is attached. Each setter follows the
 * same sequence. It ignores the call when Entity is null and compares the old and new values with
 * object.Equals. Only when they differ does it write the entity and call AddConditionalIsDirty,
 * and then it raises PropertyChanged whether or not the value changed.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosEventFuelCorrectionAttributeDetailViewModel : BaseEntityWrapper<PosEventFuelCorrectionAttributeDetail>
    {
        private DocumentDetailCollectionViewModel _items;
        private string _typeName;
        private int _attachmentCount;



        public Decimal? NumericValue
        {
            // The null-conditional read returns null instead of throwing while no entity is
            // attached, so a bound control shows an empty value.
            get { return this.Entity?.NumericValue; }
            set
            {
                // A set made before an entity is attached is dropped, with no write, no dirty mark
                // and no notification.
                if (this.Entity != null)
                {
                    // object.Equals boxes both nullable values, so null against null counts as
                    // equal and decimals compare by numeric value. For example, setting 5.00 over
                    // a stored 5.0 leaves the entity untouched and skips AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.NumericValue, value))
                    {
                        this.Entity.NumericValue = value;
                        this.AddConditionalIsDirty();

                    }

                    // This sits inside the Entity check but outside the change check, so assigning
                    // an unchanged value still notifies listeners.
                    RaisePropertyChanged(() => this.NumericValue);

                }
            }
        }
        public Boolean? BooleanValue
        {
            get { return this.Entity?.BooleanValue; }
            set
            {
                if (this.Entity != null)
                {
                    // Null, true and false are three distinct states here, so setting false over a
                    // stored null counts as a change and marks the entity dirty.
                    if (!object.Equals(this.Entity.BooleanValue, value))
                    {
                        this.Entity.BooleanValue = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.BooleanValue);

                }
            }
        }
        public DateTime? DateValue
        {
            get { return this.Entity?.DateValue; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a new value that differs from the
                    // stored one only in its Kind is treated as unchanged and not written.
                    if (!object.Equals(this.Entity.DateValue, value))
                    {
                        this.Entity.DateValue = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.DateValue);

                }
            }
        }
        public Decimal? TankCapacity
        {
            get { return this.Entity?.TankCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TankCapacity, value))
                    {
                        this.Entity.TankCapacity = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.TankCapacity);

                }
            }
        }
        public DateTime? StartDate
        {
            get { return this.Entity?.StartDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Same comparison as DateValue; StartDate and EndDate are set independently
                    // and neither setter looks at the other.
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.StartDate);

                }
            }
        }
        public DateTime? EndDate
        {
            get { return this.Entity?.EndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.EndDate);

                }
            }
        }
        public Decimal? StartReading
        {
            get { return this.Entity?.StartReading; }
            set
            {
                if (this.Entity != null)
                {
                    // The reading is stored exactly as given; the setter does no rounding or
                    // scaling.
                    if (!object.Equals(this.Entity.StartReading, value))
                    {
                        this.Entity.StartReading = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.StartReading);

                }
            }
        }
        public Decimal? EndReading
        {
            get { return this.Entity?.EndReading; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndReading, value))
                    {
                        this.Entity.EndReading = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.EndReading);

                }
            }
        }
        public Guid UniqueIdenifier
        {
            // This is the only non-nullable property, so the getter substitutes Guid.Empty when no
            // entity is attached. A binding cannot tell that case apart from an entity whose
            // identifier really is empty.
            get { return this.Entity == null ? Guid.Empty : this.Entity.UniqueIdenifier; }
            set
            {
                if (this.Entity != null)
                {
                    // Assigning Guid.Empty to an entity already holding Guid.Empty is equal, so
                    // the dirty state is left alone.
                    if (!object.Equals(this.Entity.UniqueIdenifier, value))
                    {
                        this.Entity.UniqueIdenifier = value;
                        this.AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => this.UniqueIdenifier);

                }
            }
        }
        public Int32? ArrivalContainerCount
        {
            get { return this.Entity?.ArrivalContainerCount; }
            set
            {
                if (this.Entity != null)
                {
                    // Any Int32 value, including negatives, is written when it differs from the
                    // stored count.
                    if (!object.Equals(this.Entity.ArrivalContainerCount, value))
                    {
                        this.Entity.ArrivalContainerCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ArrivalContainerCount);

                }
            }
        }
        public Int32? DepartureContainerCount
        {
            get { return this.Entity?.DepartureContainerCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartureContainerCount, value))
                    {
                        this.Entity.DepartureContainerCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DepartureContainerCount);

                }
            }
        }
        public Boolean? ContainerCountChecked
        {
            get { return this.Entity?.ContainerCountChecked; }
            set
            {
                if (this.Entity != null)
                {
                    // Follows the same three-state rule as BooleanValue, so moving between null
                    // and false marks the entity dirty.
                    if (!object.Equals(this.Entity.ContainerCountChecked, value))
                    {
                        this.Entity.ContainerCountChecked = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ContainerCountChecked);

                }
            }
        }

    }
}
