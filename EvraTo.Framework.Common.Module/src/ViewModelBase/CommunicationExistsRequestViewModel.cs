/*
 * Wraps a CommunicationExistsRequest entity for binding and exposes VesselId, CommunicationNumber,
 * CommunicationTypeId and CommunicationId as string properties that read and write the wrapped
 * entity directly. Each setter does nothing without an entity. Otherwise it updates the entity and
 * calls the base dirty hook only when the value differs, then notifies listeners. The constructors
 * either wrap a given request or build a new empty one, and pass the isStartMarkingDirty choice
 * through to the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using System;
    
    /// <summary>
    /// Unlike the wrappers in the WorkAndRest namespace, this request type comes from the shared
    /// vessel contracts namespace.
    /// </summary>
    public class CommunicationExistsRequestViewModel : BaseEntityWrapper<CommunicationExistsRequest> {
        
        /// <summary>
        /// Returns null when no entity is wrapped, so bindings see an empty value rather than an
        /// exception.
        /// </summary>
        public string VesselId {
            get { return this.Entity == null ? default(string) : this.Entity.VesselId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.VesselId, value)) {
                        this.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => VesselId);
                }
            }
        }
        
        /// <summary>
        /// CommunicationNumber, CommunicationTypeId and CommunicationId are stored separately on
        /// the entity, and setting one never updates the others.
        /// </summary>
        public string CommunicationNumber {
            get { return this.Entity == null ? default(string) : this.Entity.CommunicationNumber; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CommunicationNumber, value)) {
                        this.Entity.CommunicationNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    // This notification fires whenever an entity is present, even for an unchanged
                    // value. Assigning "123" over "123" notifies but leaves the dirty hook
                    // untouched.
                    RaisePropertyChanged<string>(() => CommunicationNumber);
                }
            }
        }
        
        public string CommunicationTypeId {
            get { return this.Entity == null ? default(string) : this.Entity.CommunicationTypeId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CommunicationTypeId, value)) {
                        this.Entity.CommunicationTypeId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => CommunicationTypeId);
                }
            }
        }
        
        public string CommunicationId {
            get { return this.Entity == null ? default(string) : this.Entity.CommunicationId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CommunicationId, value)) {
                        this.Entity.CommunicationId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => CommunicationId);
                }
            }
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true. The three-argument overload forwards the
        /// caller's entity with false as the base's third argument.
        /// </summary>
        public CommunicationExistsRequestViewModel(CommunicationExistsRequest entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public CommunicationExistsRequestViewModel(CommunicationExistsRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CommunicationExistsRequestViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// Builds a fresh CommunicationExistsRequest and passes true as the base's third argument,
        /// which distinguishes it from wrapping an existing entity.
        /// </summary>
        public CommunicationExistsRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CommunicationExistsRequest(), context, true, isStartMarkingDirty, true) {
        }
        
        public CommunicationExistsRequestViewModel() {
        }
    }
}
