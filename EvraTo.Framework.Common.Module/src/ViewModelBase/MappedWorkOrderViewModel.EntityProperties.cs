/*
 * Wraps a mapped work-order record for binding. Each public property reads through to the wrapped
 * entity. On write, it copies a changed value into the entity, calls AddConditionalIsDirty and
 * raises a change notification. IsSelected wraps that write in two extra steps: a pre-check that
 * can rewrite the incoming value when the row is disabled, and RaiseOnSelected after a real
 * change. IsEnabled is held only by the view model, not the entity, and
 * SetViewAndHistoryModeEnability can lower it but never raise it.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MappedWorkOrderViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.MappedWorkOrder>
    {

        #region Public Event Handlers
        #endregion
        #region Partial Methods
        #endregion

        #region Public Properties
        /// <summary>
        /// With no entity, the getter yields null and the setter is silently ignored. Assigning an
        /// equal value skips AddConditionalIsDirty but still raises PropertyChanged.
        /// </summary>
        public string WorkOrderId
        {
            get
            {    
				return Entity != null ? Entity.WorkOrderId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.WorkOrderId, value))
                    { 
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => WorkOrderId);                    
                }
            }
        }
        public string ComponentId
        {
            get
            {    
				return Entity != null ? Entity.ComponentId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.ComponentId, value))
                    { 
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => ComponentId);                    
                }
            }
        }
        public string ComponentName
        {
            get
            {    
				return Entity != null ? Entity.ComponentName : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.ComponentName, value))
                    { 
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => ComponentName);                    
                }
            }
        }
        public string IntervalTypeId
        {
            get
            {    
				return Entity != null ? Entity.IntervalTypeId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.IntervalTypeId, value))
                    { 
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => IntervalTypeId);                    
                }
            }
        }
        public string IntervalType
        {
            get
            {    
				return Entity != null ? Entity.IntervalType : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.IntervalType, value))
                    { 
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => IntervalType);                    
                }
            }
        }
        /// <summary>
        /// This is a value type, so with no entity the getter returns 0 rather than null, and
        /// Equals compares the boxed ints by value.
        /// </summary>
        public int IntervalValue
        {
            get
            {    
				return Entity != null ? Entity.IntervalValue : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.IntervalValue, value))
                    { 
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => IntervalValue);                    
                }
            }
        }
        public bool IsSelected
        {
            get
            {    
				return Entity != null ? Entity.IsSelected : default(bool); 
            }
            set
            {
                if (Entity != null)
                { 
                    // Runs before the comparison, so the possibly rewritten value is the one
                    // stored. For example, with IsEnabled false and the entity holding false,
                    // assigning false becomes true, differs from the stored value, is stored, and
                    // OnSelected fires.
                    OnIsSelectedChanging(ref value);
                    if (!Equals(Entity.IsSelected, value))
                    { 
                        Entity.IsSelected = value;
                        AddConditionalIsDirty();
                        // Only reached on an actual change, so assigning the same value again
                        // raises PropertyChanged but not OnSelected.
                        OnIsSelectedChanged();
                    }                    
					RaisePropertyChanged(() => IsSelected);                    
                }
            }
        }

        /// <summary>
        /// Starts true and is kept only on the view model, so changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
        #endregion
        #region Constructors
        public MappedWorkOrderViewModel(Contracts.Custom.PlannedMaintenance.MappedWorkOrder entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The overloads that take an entity pass false as the third base argument, while the
        /// fresh-entity overloads create a new MappedWorkOrder and pass true. The shorter overloads
        /// default isStartMarkingDirty to true.
        /// </summary>
        public MappedWorkOrderViewModel(Contracts.Custom.PlannedMaintenance.MappedWorkOrder entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public MappedWorkOrderViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        public MappedWorkOrderViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.PlannedMaintenance.MappedWorkOrder(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Passes nothing to the base, so no entity or context is supplied through this overload.
		/// </summary>
		public MappedWorkOrderViewModel() 
            :base()
        {
        
        }
        #endregion
        #region Event Handlers

        private void OnIsSelectedChanging(ref bool value)
        {
            //Prevent value update if component is read-only.
            if (!_isEnabled)
            {
                // Forces true whenever the row is disabled, so a disabled row cannot be cleared
                // through IsSelected.
                value = true;
            }
        }
        private void OnIsSelectedChanged()
        {
            RaiseOnSelected();
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// ANDs the argument with the current flag, so this can only turn IsEnabled off. After a
        /// call with false, a later call with true leaves it false.
        /// </summary>
        public void SetViewAndHistoryModeEnability(bool canSelectComponents)
        {
            /*WorkOrder component selection becomes unavailable in View mode or PMS vessel workorders.*/
            IsEnabled = _isEnabled && canSelectComponents;
        }

        #endregion
        #region Overridden Methods
        /// <summary>
        /// Clearing OnSelected first drops every attached handler, so after cleanup no subscriber
        /// is called or kept referenced through this wrapper.
        /// </summary>
        public override void Cleanup()
        {
            OnSelected = null;
            base.Cleanup();
        }
        #endregion
    }
}
