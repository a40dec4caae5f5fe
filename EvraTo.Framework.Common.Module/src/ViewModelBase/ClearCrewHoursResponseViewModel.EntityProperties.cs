/*
 * Wraps a ClearCrewHoursResponse entity and exposes its WrkId as a pass-through property. The
 * setter calls the base dirty hook only when the value differs and notifies whenever an entity is
 * present. Every constructor that takes a navigation context finishes by calling OnInitialised,
 * which adds validation after the base has stored the entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    using System.Linq;
    
    public partial class ClearCrewHoursResponseViewModel : BaseEntityWrapper<ClearCrewHoursResponse> {
        
        public string WrkId {
            get { return this.Entity == null ? default(string) : this.Entity.WrkId; }
            set {
                if(this.Entity != null) {
                    if (!object.Equals(this.Entity.WrkId, value)) {
                        this.Entity.WrkId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => WrkId);
                }
            }
        }
        
        public ClearCrewHoursResponseViewModel(ClearCrewHoursResponse entity, INavigationContext context) : this(entity, context, true) { 
        }
        
        public ClearCrewHoursResponseViewModel(ClearCrewHoursResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
            // The two-argument overloads chain into this constructor or the new-entity one, so
            // each construction that takes a context adds validation once.
            this.OnInitialised();
        }
        
        public ClearCrewHoursResponseViewModel(INavigationContext context) : this(context, true) { 
        }
        
        public ClearCrewHoursResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClearCrewHoursResponse(), context, true, isStartMarkingDirty, true) {
            this.OnInitialised();
        }
        
        /// <summary>
        /// Unlike the other constructors, this one never calls OnInitialised, so no validation is
        /// added.
        /// </summary>
        public ClearCrewHoursResponseViewModel() {
        }
        
        private void OnInitialised() {
            this.AddValidation();
        }
    }
}
