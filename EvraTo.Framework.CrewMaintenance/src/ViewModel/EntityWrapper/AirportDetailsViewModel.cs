/*
 * Wraps an AirportDetails entity for data binding, exposing each of its fields as a property that
 * reads from and writes to the Entity held by BaseEntityWrapper. Every setter follows the same
 * path. While Entity is null it does nothing. Otherwise it stores the value and calls
 * AddConditionalIsDirty only when Object.Equals reports a change, then raises PropertyChanged
 * either way. While no entity is present, getters return null or false. The constructors either
 * wrap a given entity or create a new AirportDetails, and they differ in the third argument they
 * pass to the base constructor.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using Common.Model.Crew;
    using AirportDetails = EvraTo.Framework.Common.Model.Crew.AirportDetails;

	public class AirportDetailsViewModel : BaseEntityWrapper<AirportDetails>
    {
        #region "Auto generated properties"

        public string AirportId
        {
            // Reading while Entity is null yields null instead of throwing a
            // NullReferenceException.
            get { return this.Entity == null ? null : this.Entity.AirportId; }
            set
            {
                // With no entity, the assignment is dropped silently: nothing is stored, nothing
                // is marked dirty and no PropertyChanged is raised.
                if (this.Entity != null)
                {
                    // Object.Equals handles null on either side and compares strings by value,
                    // case-sensitively. For example, changing "abc" to "ABC" counts as a change,
                    // while assigning "abc" again does not.
                    if (!Object.Equals(this.Entity.AirportId, value))
                    {
                        this.Entity.AirportId = value;
                        // The entity field is written before this call, so AddConditionalIsDirty
                        // runs with the new value already stored.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so assigning the same value again
                    // still notifies listeners; only the dirty marking is skipped.
                    base.RaisePropertyChanged(() => this.AirportId);
                }
            }
        }
        public string AirportName
        {
            get { return this.Entity == null ? null : this.Entity.AirportName; }
            set
            {
                if (this.Entity != null)
                {
                    // Assigning null over a stored null counts as no change, because
                    // Object.Equals(null, null) is true.
                    if (!Object.Equals(this.Entity.AirportName, value))
                    {
                        this.Entity.AirportName = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.AirportName);
                }
            }
        }
        public string CountryId
        {
            get { return this.Entity == null ? null : this.Entity.CountryId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }
        public string CountryName
        {
            get { return this.Entity == null ? null : this.Entity.CountryName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }
        public bool IsMappedAirportId
        {
            // A bool cannot be null, so false, the same as default(bool), stands in while Entity
            // is null.
            get { return this.Entity == null ? false : this.Entity.IsMappedAirportId; }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed for Object.Equals, which still compares them by value:
                    // true against true is no change.
                    if (!Object.Equals(this.Entity.IsMappedAirportId, value))
                    {
                        this.Entity.IsMappedAirportId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.IsMappedAirportId);
                }
            }
        }
        public string ImmigrationRequirement
        {
            get { return this.Entity == null ? null : this.Entity.ImmigrationRequirement; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImmigrationRequirement, value))
                    {
                        this.Entity.ImmigrationRequirement = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.ImmigrationRequirement);
                }
            }
        }
        public string Remarks
        {
            get { return this.Entity == null ? null : this.Entity.Remarks; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Remarks, value))
                    {
                        this.Entity.Remarks = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.Remarks);
                }
            }
        }
        public string BestRoute
        {
            get { return this.Entity == null ? null : this.Entity.BestRoute; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BestRoute, value))
                    {
                        this.Entity.BestRoute = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.BestRoute);
                }
            }
        }


        #endregion
        #region "Constructors"

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public AirportDetailsViewModel(AirportDetails entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes the given entity as is with false as the third base argument; the context-only
        /// overloads instead pass a new AirportDetails with true.
        /// </summary>
        public AirportDetailsViewModel(AirportDetails entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public AirportDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new AirportDetails for the base, so the wrapper is handed a non-null entity for
        /// its setters to write into.
        /// </summary>
        public AirportDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AirportDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gives the base no entity or context; the null checks in each accessor keep reads and
        /// writes from throwing while Entity is null.
        /// </summary>
        public AirportDetailsViewModel()
        {
        }
        #endregion
    }
    //end of class
}
