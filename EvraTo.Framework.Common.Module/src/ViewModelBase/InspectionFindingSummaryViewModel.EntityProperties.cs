/*
 * Wraps an InspectionFindingSummary entity for data binding, exposing each of its string fields as
 * a property that reads and writes the same-named member of Entity, the object held by the
 * BaseEntityWrapper base. While Entity is null, reads yield null and writes are dropped. A write
 * that changes a stored string calls AddConditionalIsDirty, and any write made while an entity is
 * present raises a change notification, even if the value did not change. Constructors either wrap
 * a supplied entity or create an empty one. Equals treats two wrappers as the same finding when
 * their FindingId values match.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    #region Using Directives

    using System;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    
    #endregion

    public partial class InspectionFindingSummaryViewModel : BaseEntityWrapper<InspectionFindingSummary> {
        
        
        /// <summary>
        /// Every property in this class follows the pattern shown here in full. The getter forwards
        /// to Entity, and the setter writes through, marks dirty on change and then notifies.
        /// </summary>
        public string AssignedTo {
            get {
                // With no entity the getter yields null, so bound controls show an empty value
                // instead of failing.
                return ((Entity != null) 
                            ? Entity.AssignedTo
                            : null);
            }
            set {
                // When Entity is null the assigned value is discarded and no notification is
                // raised, so nothing set before an entity exists is kept.
                if ((Entity != null)) {
                    // The string inequality operator compares text, not references. Setting
                    // AssignedTo from "A" to a separate string that also holds "A" skips
                    // AddConditionalIsDirty, while a change from "A" to "B" calls it.
                    if ((Entity.AssignedTo != value)) {
                        Entity.AssignedTo = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so it fires on every write made
                    // while an entity exists, including writes that leave the value unchanged.
                    RaisePropertyChanged(() => AssignedTo);
                }
            }
        }
        
        public string CategoryId {
            get {
                return ((Entity != null) 
                            ? Entity.CategoryId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.CategoryId != value)) {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        
        public string DefectWorkOrderName {
            get {
                return ((Entity != null) 
                            ? Entity.DefectWorkOrderName
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.DefectWorkOrderName != value)) {
                        Entity.DefectWorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectWorkOrderName);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern. An unchanged write still notifies but does not mark dirty.
        /// </summary>
        public string DwoId
        {
            get
            {
                return ((Entity != null)
                            ? Entity.DwoId
                            : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.DwoId != value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// FindingId is the only value Equals compares, so changing it changes which wrappers are
        /// considered equal.
        /// </summary>
        public string FindingId {
            get {
                return ((Entity != null) 
                            ? Entity.FindingId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.FindingId != value)) {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }
        
        public string FindingTypeId {
            get {
                return ((Entity != null) 
                            ? Entity.FindingTypeId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.FindingTypeId != value)) {
                        Entity.FindingTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingTypeId);
                }
            }
        }
        
        public string InspectionFindingType {
            get {
                return ((Entity != null) 
                            ? Entity.InspectionFindingType
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.InspectionFindingType != value)) {
                        Entity.InspectionFindingType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionFindingType);
                }
            }
        }
        
        public string SystemArea {
            get {
                return ((Entity != null) 
                            ? Entity.SystemArea
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.SystemArea != value)) {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }
        
        public string SystemAreaId {
            get {
                return ((Entity != null) 
                            ? Entity.SystemAreaId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.SystemAreaId != value)) {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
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
        
        public string VstId {
            get {
                return ((Entity != null) 
                            ? Entity.VstId
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.VstId != value)) {
                        Entity.VstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstId);
                }
            }
        }

        public string InspectionTypeName
        {
            get
            {
                return ((Entity != null)
                            ? Entity.InspectionTypeName
                            : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.InspectionTypeName != value))
                    {
                        Entity.InspectionTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeName);
                }
            }
        }

        /// <summary>
        /// Details follows the same pass-through, dirty-on-change and always-notify rules as the
        /// other string properties.
        /// </summary>
        public string Details
        {
            get
            {
                return ((Entity != null)
                            ? Entity.Details
                            : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.Details != value))
                    {
                        Entity.Details = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Details);
                }
            }
        }
        
        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise behaves like the three-argument
        /// constructor.
        /// </summary>
        public InspectionFindingSummaryViewModel(InspectionFindingSummary entity, INavigationContext context) : 
                this(entity, context, true) {
        }
        
        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument, where the
        /// fresh-entity constructor passes true. BaseEntityWrapper decides what these flags and the
        /// trailing true mean.
        /// </summary>
        public InspectionFindingSummaryViewModel(InspectionFindingSummary entity, INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public InspectionFindingSummaryViewModel(INavigationContext context) : 
                this(context, true) {
        }
        
        /// <summary>
        /// Builds a new, empty InspectionFindingSummary, so Entity is not null and property writes
        /// are stored on it straight away.
        /// </summary>
        public InspectionFindingSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new InspectionFindingSummary(), context, true, isStartMarkingDirty, true) {
        }
        
        /// <summary>
        /// Passes no entity and calls the base parameterless constructor, so any Entity value comes
        /// only from the base class.
        /// </summary>
        public InspectionFindingSummaryViewModel() {
        }

        /// <summary>
        /// Object.Equals returns true when both IDs are null, so two wrappers with no FindingId, or
        /// with no entity, compare equal. vm must not be null, because vm.FindingId is read
        /// directly and a null vm throws NullReferenceException.
        /// </summary>
        public bool Equals(InspectionFindingSummaryViewModel vm)
        {
            return Object.Equals(vm.FindingId, this.FindingId);
        }
    }
}
