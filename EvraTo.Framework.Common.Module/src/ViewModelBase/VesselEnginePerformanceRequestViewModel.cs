/*
 * Binds a VesselEnginePerformanceRequest object, which has two string identifiers and a
 * SystemAreaId enum, through properties that forward to the wrapped Entity. Setters do nothing
 * without an entity. Otherwise they write and call AddConditionalIsDirty only when object.Equals
 * sees a different value, and they call RaisePropertyChanged in both cases. Constructors either
 * wrap a caller's request or create a new one, and isStartMarkingDirty defaults to true.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Relies on Entity, AddConditionalIsDirty and RaisePropertyChanged from BaseEntityWrapper,
    /// closed over the request type.
    /// </summary>
    public class VesselEnginePerformanceRequestViewModel :BaseEntityWrapper<EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceRequest>
    {
        


        #region Model
        public System.String VesselId
        {
            // Yields null when no request is wrapped.
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public System.String ComponentId
        {
            get { return this.Entity == null ? null : this.Entity.ComponentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.VesselComponentKeys SystemAreaId
        {
            // With no entity the getter yields default(VesselComponentKeys), the enum's zero
            // value.
            get { return this.Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselComponentKeys) : this.Entity.SystemAreaId; }
            set
            {
                if (this.Entity != null)
                {
                    // Both enum values are boxed and compared by value, so reassigning the current
                    // key skips the write and the dirty call but still notifies.
                    if (!Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Short form that sets isStartMarkingDirty to true.
        /// </summary>
        public VesselEnginePerformanceRequestViewModel(EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselEnginePerformanceRequestViewModel(EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselEnginePerformanceRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new request for the wrapper, so callers need only a navigation context.
        /// </summary>
        public VesselEnginePerformanceRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Performance.VesselEnginePerformanceRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Passes no entity; while Entity is null, the properties read as null or zero and ignore
        /// writes.
        /// </summary>
        public VesselEnginePerformanceRequestViewModel() { }


        #endregion
    }
}
