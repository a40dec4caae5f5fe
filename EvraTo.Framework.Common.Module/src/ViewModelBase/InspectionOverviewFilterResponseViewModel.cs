/*
 * Wraps an InspectionOverviewFilterResponse for data binding, with Description, Value and
 * IsDefault forwarding to the entity. With no entity, reads return null, 0 or false and writes are
 * ignored. A write that changes a value calls AddConditionalIsDirty, and every write made while an
 * entity exists raises a change notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    #region Using Directives

    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;
    #endregion

    public class InspectionOverviewFilterResponseViewModel : BaseEntityWrapper<InspectionOverviewFilterResponse> {
        
        
        public string Description {
            get {
                return ((Entity != null) 
                            ? Entity.Description
                            : null);
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.Description != value)) {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        
        /// <summary>
        /// Returns 0 when there is no entity, so callers cannot tell a missing entity from a stored
        /// Value of 0.
        /// </summary>
        public int Value {
            get {
                return ((Entity != null) 
                            ? Entity.Value
                            : default(int));
            }
            set {
                if ((Entity != null)) {
                    // Integers compare by value, so writing the current number, for example 5 over
                    // 5, skips the dirty mark but still notifies.
                    if ((Entity.Value != value)) {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }
        
        /// <summary>
        /// Reads false without an entity, so a missing entity is never treated as the default
        /// entry.
        /// </summary>
        public bool IsDefault {
            get {
                return ((Entity != null) 
                            ? Entity.IsDefault
                            : default(bool));
            }
            set {
                if ((Entity != null)) {
                    if ((Entity.IsDefault != value)) {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
        
        public InspectionOverviewFilterResponseViewModel(InspectionOverviewFilterResponse entity, INavigationContext context) : 
                this(entity, context, true) {
        }
        
        /// <summary>
        /// Wraps the given entity and passes false as the third base argument. The fresh-entity
        /// constructor passes true.
        /// </summary>
        public InspectionOverviewFilterResponseViewModel(InspectionOverviewFilterResponse entity, INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public InspectionOverviewFilterResponseViewModel(INavigationContext context) : 
                this(context, true) {
        }
        
        /// <summary>
        /// Creates a new, empty InspectionOverviewFilterResponse so that writes have an entity to
        /// land on.
        /// </summary>
        public InspectionOverviewFilterResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new InspectionOverviewFilterResponse(), context, true, isStartMarkingDirty, true) {
        }
        
        /// <summary>
        /// Supplies no entity, so the base parameterless constructor decides what Entity holds.
        /// </summary>
        public InspectionOverviewFilterResponseViewModel() {
        }
    }
}
