/*
 * Wraps a CombineCrewServiceDetail entity for binding and exposes FirstWrkId, SecondWrkId and
 * CrewId as properties that read and write the wrapped entity directly. Setters change the entity
 * and raise notifications only while an entity is present. They call the base dirty hook only when
 * the new value differs from the stored one. Constructors either wrap a given entity or hand the
 * base a newly created one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    
    /// <summary>
    /// The class is not partial and adds no validation or initialisation step after construction.
    /// </summary>
    public class CombineCrewServiceDetailViewModel : BaseEntityWrapper<CombineCrewServiceDetail> {
        
        /// <summary>
        /// The two work ids are stored independently, so setting FirstWrkId never alters
        /// SecondWrkId. Nothing here compares the two values.
        /// </summary>
        public string FirstWrkId {
            get { return this.Entity == null ? default(string) : this.Entity.FirstWrkId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.FirstWrkId, value)) {
                        this.Entity.FirstWrkId = value;
                        base.AddConditionalIsDirty();
                    }
                    // This notification is raised on every assignment while an entity is present,
                    // including when the value is unchanged.
                    RaisePropertyChanged<string>(() => FirstWrkId);
                }
            }
        }
        
        public string SecondWrkId {
            get { return this.Entity == null ? default(string) : this.Entity.SecondWrkId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.SecondWrkId, value)) {
                        this.Entity.SecondWrkId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => SecondWrkId);
                }
            }
        }
        
        public string CrewId {
            get { return this.Entity == null ? default(string) : this.Entity.CrewId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.CrewId, value)) {
                        this.Entity.CrewId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => CrewId);
                }
            }
        }
        
        public CombineCrewServiceDetailViewModel(CombineCrewServiceDetail entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        /// <summary>
        /// Passes false as the base's third argument for an entity that came from the caller. The
        /// new-entity constructor passes true in that position.
        /// </summary>
        public CombineCrewServiceDetailViewModel(CombineCrewServiceDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public CombineCrewServiceDetailViewModel(INavigationContext context) : this(context, true) { 
        }
        
        /// <summary>
        /// The getters then report whatever a freshly constructed CombineCrewServiceDetail holds
        /// until values are assigned.
        /// </summary>
        public CombineCrewServiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CombineCrewServiceDetail(), context, true, isStartMarkingDirty, true) {
        }
        
        public CombineCrewServiceDetailViewModel() {
        }
    }
}
