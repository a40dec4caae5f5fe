/*
 * Wraps an InspectionOverviewPendingClosureRequest for data binding: a VesselId string plus four
 * boolean flags, each forwarding to the same-named member of Entity. When Entity is null, the
 * string reads null, the flags read false, and every write is ignored. A write that changes a
 * value calls AddConditionalIsDirty, and every write made while an entity exists raises a change
 * notification. Constructors either wrap a supplied entity or create an empty one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    #region Using Directives

    using System;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    #endregion

    public partial class InspectionOverviewPendingClosureRequestViewModel : BaseEntityWrapper<InspectionOverviewPendingClosureRequest> {
        
        
        /// <summary>
        /// Assigning text equal to the current VesselId skips AddConditionalIsDirty but still
        /// raises the change notification.
        /// </summary>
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
        /// With no entity this reads false, the same as a stored false, so the two cases look alike
        /// to bindings.
        /// </summary>
        public bool IsAuditInspection {
            get {
                return ((Entity != null) 
                            ? Entity.IsAuditInspection
                            : default(bool));
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.IsAuditInspection != value)) {
                        Entity.IsAuditInspection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuditInspection);
                }
            }
        }
        
        /// <summary>
        /// Same flag pattern. Only a real change, such as false to true, calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool WithFindingOutstanding {
            get {
                return ((Entity != null) 
                            ? Entity.WithFindingOutstanding
                            : default(bool));
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.WithFindingOutstanding != value)) {
                        Entity.WithFindingOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WithFindingOutstanding);
                }
            }
        }
        
        /// <summary>
        /// Writing the value the entity already holds only re-raises the notification.
        /// </summary>
        public bool WithFindingOverdue {
            get {
                return ((Entity != null) 
                            ? Entity.WithFindingOverdue
                            : default(bool));
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.WithFindingOverdue != value)) {
                        Entity.WithFindingOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WithFindingOverdue);
                }
            }
        }
        
        /// <summary>
        /// The setter does nothing at all, not even a notification, while Entity is null.
        /// </summary>
        public bool PendingClosure {
            get {
                return ((Entity != null) 
                            ? Entity.PendingClosure
                            : default(bool));
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.PendingClosure != value)) {
                        Entity.PendingClosure = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingClosure);
                }
            }
        }
        
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public InspectionOverviewPendingClosureRequestViewModel(InspectionOverviewPendingClosureRequest entity, INavigationContext context) : 
                this(entity, context, true) {
        }
        
        /// <summary>
        /// Wraps the caller's entity, passing false as the third base argument where the
        /// fresh-entity constructor passes true.
        /// </summary>
        public InspectionOverviewPendingClosureRequestViewModel(InspectionOverviewPendingClosureRequest entity, INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public InspectionOverviewPendingClosureRequestViewModel(INavigationContext context) : 
                this(context, true) {
        }
        
        /// <summary>
        /// Creates a new, empty InspectionOverviewPendingClosureRequest so that writes are stored
        /// instead of ignored.
        /// </summary>
        public InspectionOverviewPendingClosureRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new InspectionOverviewPendingClosureRequest(), context, true, isStartMarkingDirty, true) {
        }
        
        /// <summary>
        /// Passes no entity, so the base parameterless constructor decides what Entity holds.
        /// </summary>
        public InspectionOverviewPendingClosureRequestViewModel() {
        }
    }
}
