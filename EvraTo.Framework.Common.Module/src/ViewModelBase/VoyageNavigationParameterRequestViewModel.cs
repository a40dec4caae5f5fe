/*
 * Wraps a VoyageNavigationParameterRequest so its position and vessel ids can be bound, with each
 * read and write passed straight through to the wrapped entity. A setter calls
 * AddConditionalIsDirty only on a real change, but raises the change notification on every write
 * while an entity is present.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VoyageNavigationParameterRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<VoyageNavigationParameterRequest>
    {
        public string PosId
        {
            // With no wrapped entity the getter yields null, and the setter drops the value
            // without notifying.
            get { return (this.Entity != null) ? this.Entity.PosId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so null over null, or "A" over
                    // "A", skips AddConditionalIsDirty and only re-raises the notification.
                    if (!object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;

                        this.AddConditionalIsDirty();
                    }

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
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public VoyageNavigationParameterRequestViewModel(VoyageNavigationParameterRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true) {}

        /// <summary>
        /// Wraps a given entity and passes false as the third base argument.
        /// </summary>
        public VoyageNavigationParameterRequestViewModel(VoyageNavigationParameterRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public VoyageNavigationParameterRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Builds a fresh entity and passes true as the third base argument instead.
        /// </summary>
        public VoyageNavigationParameterRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new VoyageNavigationParameterRequest(), context, true, isStartMarkingDirty, true) {  }
        
        /// <summary>
        /// Runs only the implicit base constructor, so no entity or context is supplied here.
        /// </summary>
        public VoyageNavigationParameterRequestViewModel() { }
    }
}
