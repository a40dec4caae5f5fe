/*
 * Exposes the position id, vessel id, vessel name and PlaId of a VoyageNavigationParameterResponse
 * as bindable strings, each a pass-through to the wrapped entity. Each setter follows one pattern:
 * nothing happens without an entity, AddConditionalIsDirty runs only when the new value differs,
 * and a change notification follows every write to a present entity. The constructors either wrap
 * a supplied response or create a new one, with isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageNavigationParameterResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<VoyageNavigationParameterResponse>
    {
        public string PosId
        {
            // Null stands in for the value while no entity is wrapped, so bindings see an empty
            // field rather than an exception.
            get { return (this.Entity != null) ? this.Entity.PosId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Comparison goes through object.Equals, so null against null counts as
                    // unchanged and does not call AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;

                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, e.g. writing "X" over "X" still
                    // notifies listeners.
                    RaisePropertyChanged(() => this.PosId);
                }
            } 
        } 
        public string VesselId
        {
            get { return (this.Entity != null) ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            } 
        } 
        /// <summary>
        /// Same guard, compare and notify sequence as PosId.
        /// </summary>
        public string VesselName
        {
            get { return (this.Entity != null) ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            } 
        } 
        /// <summary>
        /// Same guard, compare and notify sequence as PosId.
        /// </summary>
        public string PlaId
        {
            get { return (this.Entity != null) ? this.Entity.PlaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlaId, value))
                    {
                        this.Entity.PlaId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlaId);
                }
            } 
        } 
        
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public VoyageNavigationParameterResponseViewModel(VoyageNavigationParameterResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true) {}

        /// <summary>
        /// Wraps the caller's response and passes false as the third base argument.
        /// </summary>
        public VoyageNavigationParameterResponseViewModel(VoyageNavigationParameterResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public VoyageNavigationParameterResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new empty response and passes true as the third base argument.
        /// </summary>
        public VoyageNavigationParameterResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new VoyageNavigationParameterResponse(), context, true, isStartMarkingDirty, true) {  }
        
        /// <summary>
        /// Only the implicit base constructor runs, so no entity or context is set here.
        /// </summary>
        public VoyageNavigationParameterResponseViewModel() { }
    }
}
