/*
 * Wraps a CompletedWorkOrderDetail entity for binding and exposes nine string values, from VesId
 * through JobStatusId, as properties that read and write the wrapped entity directly. Every setter
 * does nothing when no entity is present. Otherwise it writes through, calls the base dirty hook
 * only when the value differs, and raises a change notification. The constructors either wrap a
 * caller's entity or create a new one, and forward the isStartMarkingDirty flag to
 * BaseEntityWrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    
    public partial class CompletedWorkOrderDetailViewModel : BaseEntityWrapper<CompletedWorkOrderDetail> {
        
        /// <summary>
        /// Returns null when no entity is wrapped. Assignments made in that state are discarded
        /// with no notification.
        /// </summary>
        public string VesId {
            get { return this.Entity == null ? default(string) : this.Entity.VesId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.VesId, value)) {
                        this.Entity.VesId = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised after any assignment while an entity is present, whether or not the
                    // value changed. Setting VesId from "A" to "A" notifies but leaves the dirty
                    // state alone.
                    RaisePropertyChanged<string>(() => VesId);
                }
            }
        }
        
        /// <summary>
        /// PstId, PwoId, PtrId and PjbId are each stored on their own, and setting one never
        /// adjusts another.
        /// </summary>
        public string PstId {
            get { return this.Entity == null ? default(string) : this.Entity.PstId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.PstId, value)) {
                        this.Entity.PstId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PstId);
                }
            }
        }
        
        public string PwoId {
            get { return this.Entity == null ? default(string) : this.Entity.PwoId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.PwoId, value)) {
                        this.Entity.PwoId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PwoId);
                }
            }
        }
        
        public string PtrId {
            get { return this.Entity == null ? default(string) : this.Entity.PtrId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.PtrId, value)) {
                        this.Entity.PtrId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PtrId);
                }
            }
        }
        
        public string PjbId {
            get { return this.Entity == null ? default(string) : this.Entity.PjbId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.PjbId, value)) {
                        this.Entity.PjbId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PjbId);
                }
            }
        }
        
        /// <summary>
        /// VesselName, JobName and ComponentName are plain stored strings. Nothing here derives
        /// them from the id properties or keeps the two in step.
        /// </summary>
        public string VesselName {
            get { return this.Entity == null ? default(string) : this.Entity.VesselName; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.VesselName, value)) {
                        this.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => VesselName);
                }
            }
        }
        
        public string JobName {
            get { return this.Entity == null ? default(string) : this.Entity.JobName; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.JobName, value)) {
                        this.Entity.JobName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => JobName);
                }
            }
        }
        
        public string ComponentName {
            get { return this.Entity == null ? default(string) : this.Entity.ComponentName; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.ComponentName, value)) {
                        this.Entity.ComponentName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => ComponentName);
                }
            }
        }
        
        /// <summary>
        /// JobStatusId is a free string, and the setter accepts any value including null or empty.
        /// </summary>
        public string JobStatusId {
            get { return this.Entity == null ? default(string) : this.Entity.JobStatusId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.JobStatusId, value)) {
                        this.Entity.JobStatusId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => JobStatusId);
                }
            }
        }
        
        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so a caller who does not choose gets the
        /// same behaviour as passing true explicitly.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(CompletedWorkOrderDetail entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        /// <summary>
        /// Passes false as the base's third argument because the entity came from the caller.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(CompletedWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CompletedWorkOrderDetailViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// Creates an empty CompletedWorkOrderDetail, passes true as the base's third argument, and
        /// forwards the caller's isStartMarkingDirty.
        /// </summary>
        public CompletedWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompletedWorkOrderDetail(), context, true, isStartMarkingDirty, true) {
        }
        
        /// <summary>
        /// Calls the base's parameterless constructor with no entity or navigation context
        /// supplied.
        /// </summary>
        public CompletedWorkOrderDetailViewModel() {
        }
    }
}
