/*
 * Exposes the fields of one VesselPosition entity as bindable properties, with each getter reading
 * straight through to the wrapped Entity and each setter writing back to it. Every setter takes
 * the same three steps. It returns at once if there is no Entity. It writes the value and calls
 * AddConditionalIsDirty only when the new value differs from the stored one. It then calls
 * RaisePropertyChanged for that property. Apart from the entity, the only state is an order number
 * captured by one constructor. Port positions are held both as nullable degree and minute parts
 * and as plain double coordinates, and each is set independently of the others.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class represents the vessel position wrapper for a voyage.
    /// </summary>
    public class VesselPositionViewModel
        : BaseEntityWrapper<VesselPosition>
    {
        /// <summary>
        /// Leaves the wrapped entity to the base class; if no Entity ends up set, getters return
        /// null or 0 and every setter drops its value without raising a notification.
        /// </summary>
        public VesselPositionViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context to the base wrapper; _order keeps its default
        /// of 0.
        /// </summary>
        public VesselPositionViewModel(VesselPosition entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Same as the two-argument constructor, but also records the caller's position number in
        /// _order.
        /// </summary>
        public VesselPositionViewModel(VesselPosition entity, EvraTo.Framework.Common.Services.INavigationContext context, Int32 order)
            : base(entity, context)
        {
            _order = order;
        }

        /// <summary>
        /// Holds the order given to the three-argument constructor and is 0 for objects built any
        /// other way.
        /// </summary>
        private Int32 _order;

        /// <summary>
        ///     Gets or sets the VesselPosition's DateOfArrival property
        /// </summary>
        public Nullable<System.DateTime> DateOfArrival
        {
            // The null-conditional read yields null instead of throwing when there is no Entity,
            // so bindings see an empty value.
            get => Entity?.DateOfArrival;

            set
            {
                // With no Entity the assignment is dropped, and because this returns before
                // RaisePropertyChanged, no change notification goes out either.
                if (Entity == null)
                {
                    return;
                }

                // Nullable<DateTime>.Equals treats two nulls as equal and otherwise compares
                // ticks, so assigning null over null or the same instant leaves
                // AddConditionalIsDirty uncalled.
                if (!Entity.DateOfArrival.Equals(value))
                {
                    Entity.DateOfArrival = value;
                    AddConditionalIsDirty();
                }

                // Raised even when the value did not change, so listeners hear about every
                // assignment while AddConditionalIsDirty runs only on real changes.
                RaisePropertyChanged(() => DateOfArrival);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's CountryCode property
        /// </summary>
        public string CountryCode
        {
            get => Entity?.CountryCode;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // The static object.Equals accepts null on either side and then compares strings
                // ordinally and case-sensitively, so changing "gb" to "GB" counts as a change and
                // reaches AddConditionalIsDirty.
                if (!Equals(Entity.CountryCode, value))
                {
                    Entity.CountryCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CountryCode);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPort property
        /// </summary>
        public string FromPort
        {
            get => Entity?.FromPort;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Uses the same null-tolerant string comparison as CountryCode; an empty string
                // and null are different values here, so replacing one with the other counts as a
                // change.
                if (!Equals(Entity.FromPort, value))
                {
                    Entity.FromPort = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPort);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's DateOfDeparture property
        /// </summary>
        public Nullable<System.DateTime> DateOfDeparture
        {
            get => Entity?.DateOfDeparture;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // As with DateOfArrival, only a different departure instant or a switch between
                // null and a value triggers AddConditionalIsDirty.
                if (!Entity.DateOfDeparture.Equals(value))
                {
                    Entity.DateOfDeparture = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DateOfDeparture);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPortLatDegree property
        /// </summary>
        public Nullable<double> FromPortLatDegree
        {
            get => Entity?.FromPortLatDegree;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Nullable<double>.Equals defers to double.Equals, which treats NaN as equal to
                // NaN, so assigning NaN again is not a change, whereas 1.0 to 1.0000001 is.
                if (!Entity.FromPortLatDegree.Equals(value))
                {
                    Entity.FromPortLatDegree = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPortLatDegree);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPortLatMin property
        /// </summary>
        public Nullable<double> FromPortLatMin
        {
            get => Entity?.FromPortLatMin;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // The minute part is stored apart from the degree part, and no range check is
                // applied, so a value such as 75 minutes is written as given.
                if (!Entity.FromPortLatMin.Equals(value))
                {
                    Entity.FromPortLatMin = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPortLatMin);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPortLongDegree property
        /// </summary>
        public Nullable<double> FromPortLongDegree
        {
            get => Entity?.FromPortLongDegree;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Longitude degrees go through the same comparison as the latitude parts; setting
                // this does not update FromLongitudeCoordinate.
                if (!Entity.FromPortLongDegree.Equals(value))
                {
                    Entity.FromPortLongDegree = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPortLongDegree);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPortLongMin property
        /// </summary>
        public Nullable<double> FromPortLongMin
        {
            get => Entity?.FromPortLongMin;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.FromPortLongMin.Equals(value))
                {
                    Entity.FromPortLongMin = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPortLongMin);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromPortIsHub property
        /// </summary>
        public Nullable<bool> FromPortIsHub
        {
            get => Entity?.FromPortIsHub;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // For Nullable<bool>, null, false and true are three distinct states, so changing
                // null to false counts as a change.
                if (!Entity.FromPortIsHub.Equals(value))
                {
                    Entity.FromPortIsHub = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromPortIsHub);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToPortLatDegree property
        /// </summary>
        public Nullable<double> ToPortLatDegree
        {
            get => Entity?.ToPortLatDegree;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // The To-port parts mirror the From-port ones, with a separate nullable degree
                // value compared by Nullable<double>.Equals before it is written.
                if (!Entity.ToPortLatDegree.Equals(value))
                {
                    Entity.ToPortLatDegree = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToPortLatDegree);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToPortLatMin property
        /// </summary>
        public Nullable<double> ToPortLatMin
        {
            get => Entity?.ToPortLatMin;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.ToPortLatMin.Equals(value))
                {
                    Entity.ToPortLatMin = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToPortLatMin);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToPortLongDegree property
        /// </summary>
        public Nullable<double> ToPortLongDegree
        {
            get => Entity?.ToPortLongDegree;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.ToPortLongDegree.Equals(value))
                {
                    Entity.ToPortLongDegree = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToPortLongDegree);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToPortLongMin property
        /// </summary>
        public Nullable<double> ToPortLongMin
        {
            get => Entity?.ToPortLongMin;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.ToPortLongMin.Equals(value))
                {
                    Entity.ToPortLongMin = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToPortLongMin);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToPortIsHub property
        /// </summary>
        public Nullable<bool> ToPortIsHub
        {
            get => Entity?.ToPortIsHub;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Uses the same three-state comparison as FromPortIsHub.
                if (!Entity.ToPortIsHub.Equals(value))
                {
                    Entity.ToPortIsHub = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToPortIsHub);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromLatitudeCoordinate property
        /// </summary>
        public double FromLatitudeCoordinate
        {
            // Unlike the nullable parts above, this reports 0 when there is no Entity, so a
            // missing entity reads the same as a coordinate of exactly 0.
            get => Entity?.FromLatitudeCoordinate ?? 0;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Compared with double.Equals before writing; the setter neither clamps nor
                // range-checks latitude, so any double is stored.
                if (!Entity.FromLatitudeCoordinate.Equals(value))
                {
                    Entity.FromLatitudeCoordinate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromLatitudeCoordinate);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's FromLongitudeCoordinate property
        /// </summary>
        public double FromLongitudeCoordinate
        {
            get => Entity?.FromLongitudeCoordinate ?? 0;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Writing this leaves FromPortLongDegree and FromPortLongMin untouched, so the two
                // forms of the same point can disagree unless the caller sets both.
                if (!Entity.FromLongitudeCoordinate.Equals(value))
                {
                    Entity.FromLongitudeCoordinate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromLongitudeCoordinate);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToLatitudeCoordinate property
        /// </summary>
        public double ToLatitudeCoordinate
        {
            // Falls back to 0 without an Entity, the same as the From coordinates.
            get => Entity?.ToLatitudeCoordinate ?? 0;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.ToLatitudeCoordinate.Equals(value))
                {
                    Entity.ToLatitudeCoordinate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToLatitudeCoordinate);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's ToLongitudeCoordinate property
        /// </summary>
        public double ToLongitudeCoordinate
        {
            get => Entity?.ToLongitudeCoordinate ?? 0;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.ToLongitudeCoordinate.Equals(value))
                {
                    Entity.ToLongitudeCoordinate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToLongitudeCoordinate);
            }
        }

        /// <summary>
        ///     Gets or sets the VesselPosition's HasPortAlerts property
        /// </summary>
        public Nullable<bool> HasPortAlerts
        {
            // Null means the entity holds no value rather than false, and it is also what bindings
            // receive when there is no Entity at all.
            get => Entity?.HasPortAlerts;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Entity.HasPortAlerts.Equals(value))
                {
                    Entity.HasPortAlerts = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasPortAlerts);
            }
        }

    }
}
