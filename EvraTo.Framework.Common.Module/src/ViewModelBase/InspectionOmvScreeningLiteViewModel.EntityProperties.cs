/*
 * Wraps an InspectionOmvScreeningLite entity for data binding. Each property forwards to the
 * same-named member of Entity, yields null or false when there is no entity, and ignores writes in
 * that case. A write that changes a value calls AddConditionalIsDirty, and every write made while
 * an entity exists raises a change notification. The two constructors that set up an entity then
 * run OnInitialised, which calls CreatValidations. The parameterless constructor does neither.
 * Equals matches wrappers by OmvScreeningId.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    
    
    #region Using Directives
    
    using System;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    
    #endregion

    public partial class InspectionOmvScreeningLiteViewModel : BaseEntityWrapper<InspectionOmvScreeningLite> {
        
        /// <summary>
        /// Pass-through pattern: read from Entity, or null without one; on write, mark dirty only
        /// if the text differs, then notify.
        /// </summary>
        public string Comments {
            get {
                return ((Entity != null) 
                            ? Entity.Comments
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.Comments != value)) {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        
        /// <summary>
        /// Same pattern. Assigning an equal string leaves the dirty state alone but still raises
        /// the notification.
        /// </summary>
        public string CompanyId {
            get {
                return ((Entity != null) 
                            ? Entity.CompanyId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.CompanyId != value)) {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        
        public string CompanyName {
            get {
                return ((Entity != null) 
                            ? Entity.CompanyName
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.CompanyName != value)) {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        
        /// <summary>
        /// CountrytId forwards to the entity member of exactly that name, so both must be renamed
        /// together.
        /// </summary>
        public string CountrytId {
            get {
                return ((Entity != null) 
                            ? Entity.CountrytId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.CountrytId != value)) {
                        Entity.CountrytId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountrytId);
                }
            }
        }
        
        public string InspectionId {
            get {
                return ((Entity != null) 
                            ? Entity.InspectionId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.InspectionId != value)) {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        
        /// <summary>
        /// The only non-string property here. Without an entity it reads false, so a wrapper with
        /// no entity looks not deleted. The setter compares booleans, so re-assigning the current
        /// value only notifies.
        /// </summary>
        public bool IsDeleted {
            get {
                return ((Entity != null) 
                            ? Entity.IsDeleted
                            : false);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.IsDeleted != value)) {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        /// <summary>
        /// OmvScreeningId is the value Equals compares, so editing it changes which wrappers match.
        /// </summary>
        public string OmvScreeningId {
            get {
                return ((Entity != null) 
                            ? Entity.OmvScreeningId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.OmvScreeningId != value)) {
                        Entity.OmvScreeningId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmvScreeningId);
                }
            }
        }
        
        public string ScreeningType {
            get {
                return ((Entity != null) 
                            ? Entity.ScreeningType
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.ScreeningType != value)) {
                        Entity.ScreeningType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScreeningType);
                }
            }
        }
        
        public string ScreeningTypeId {
            get {
                return ((Entity != null) 
                            ? Entity.ScreeningTypeId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.ScreeningTypeId != value)) {
                        Entity.ScreeningTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScreeningTypeId);
                }
            }
        }
        
        public string UpdatedBy {
            get {
                return ((Entity != null) 
                            ? Entity.UpdatedBy
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.UpdatedBy != value)) {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        
        public string VesselId {
            get {
                return ((Entity != null) 
                            ? Entity.VesselId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.VesselId != value)) {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        /// <summary>
        /// Defaults isStartMarkingDirty to true and then runs the three-argument constructor,
        /// including OnInitialised.
        /// </summary>
        public InspectionOmvScreeningLiteViewModel(InspectionOmvScreeningLite entity, INavigationContext context) : 
                this(entity, context, true) {
        }
        
        /// <summary>
        /// OnInitialised runs after the base constructor has stored the entity, so validations are
        /// created for the wrapped object.
        /// </summary>
        public InspectionOmvScreeningLiteViewModel(InspectionOmvScreeningLite entity, INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true) {
            this.OnInitialised();
        }
        
        public InspectionOmvScreeningLiteViewModel(INavigationContext context) : 
                this(context, true) {
        }
        
        /// <summary>
        /// Supplies a new empty InspectionOmvScreeningLite to the base, then runs OnInitialised the
        /// same way the entity-taking constructor does.
        /// </summary>
        public InspectionOmvScreeningLiteViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new InspectionOmvScreeningLite(), context, true, isStartMarkingDirty, true) {
            this.OnInitialised();
        }
        
        /// <summary>
        /// Does not call OnInitialised, so CreatValidations is not run for instances built this
        /// way.
        /// </summary>
        public InspectionOmvScreeningLiteViewModel() {
        }
        
        /// <summary>
        /// The constructors share this single step, so validation setup is done in one place.
        /// </summary>
        private void OnInitialised() {
            this.CreatValidations();
        }
        
        /// <summary>
        /// Copies ScreeningDate into ActionDate, so each time this runs ActionDate ends up with the
        /// same value as ScreeningDate. Nothing in this file calls it.
        /// </summary>
        private void OnScreeningDateChanged() {
            ActionDate = ScreeningDate;
        }
        
        /// <summary>
        /// Object.Equals treats two null IDs as equal, so wrappers with no OmvScreeningId match
        /// each other. A null vm throws NullReferenceException when vm.OmvScreeningId is read.
        /// </summary>
        public bool Equals(InspectionOmvScreeningLiteViewModel vm)
        {
            return Object.Equals(vm.OmvScreeningId, this.OmvScreeningId);
        }
    }
}
