/*
 * Exposes planned-maintenance summary figures as bindable int properties over a wrapped
 * PMSHeaderDetail entity. The figures are due, overdue, done and percentage values for work orders
 * and critical-component work orders, plus planned and done counts for ship work orders. Every
 * setter runs the same sequence: a Changing hook that receives the value by ref, then a comparison
 * with the stored value. Only on a difference does it write the value, call AddConditionalIsDirty
 * and run a Changed hook, and it raises PropertyChanged regardless. All hooks are empty, so values
 * pass through unchanged and the percentages are stored as given rather than derived from the
 * counts.
 */
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PMSHeaderDetailViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.PMSHeaderDetail>
    {
        #region Public Event Handlers
        #endregion
        #region Partial Methods
        #endregion

        #region Public Properties
        /// <summary>
        /// With no entity, the getter returns 0 and the setter drops the assignment along with its
        /// change notification.
        /// </summary>
        public int WorkOrderDueCount
        {
            get
            {    
				return Entity != null ? Entity.WorkOrderDueCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    // Called before the comparison so the hook could rewrite the value. With the
                    // empty body here, assigning 5 over a stored 5 skips the write and the dirty
                    // call but still notifies.
                    OnWorkOrderDueCountChanging(ref value);
                    if (!Equals(Entity.WorkOrderDueCount, value))
                    { 
                        Entity.WorkOrderDueCount = value;
                        AddConditionalIsDirty();
						// Runs after the entity already holds the new value and after
						// AddConditionalIsDirty, so code placed in this hook would see the updated
						// state.
						OnWorkOrderDueCountChanged();				
                    }                    
					RaisePropertyChanged(() => WorkOrderDueCount);                    
                }
            }
        }
        /// <summary>
        /// Stored independently of WorkOrderDueCount and WorkOrderDoneCount; the setter does not
        /// check that these counts agree.
        /// </summary>
        public int WorkOrderOverdueCount
        {
            get
            {    
				return Entity != null ? Entity.WorkOrderOverdueCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnWorkOrderOverdueCountChanging(ref value);
                    if (!Equals(Entity.WorkOrderOverdueCount, value))
                    { 
                        Entity.WorkOrderOverdueCount = value;
                        AddConditionalIsDirty();
						OnWorkOrderOverdueCountChanged();				
                    }                    
					RaisePropertyChanged(() => WorkOrderOverdueCount);                    
                }
            }
        }
        public int WorkOrderDoneCount
        {
            get
            {    
				return Entity != null ? Entity.WorkOrderDoneCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnWorkOrderDoneCountChanging(ref value);
                    if (!Equals(Entity.WorkOrderDoneCount, value))
                    { 
                        Entity.WorkOrderDoneCount = value;
                        AddConditionalIsDirty();
						OnWorkOrderDoneCountChanged();				
                    }                    
					RaisePropertyChanged(() => WorkOrderDoneCount);                    
                }
            }
        }
        /// <summary>
        /// Kept exactly as assigned with no range limit. For example, assigning 150 or -1 stores
        /// that number, and nothing here recomputes it from WorkOrderOverdueCount.
        /// </summary>
        public int WorkOrderOverduePercentage
        {
            get
            {    
				return Entity != null ? Entity.WorkOrderOverduePercentage : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnWorkOrderOverduePercentageChanging(ref value);
                    if (!Equals(Entity.WorkOrderOverduePercentage, value))
                    { 
                        Entity.WorkOrderOverduePercentage = value;
                        AddConditionalIsDirty();
						OnWorkOrderOverduePercentageChanged();				
                    }                    
					RaisePropertyChanged(() => WorkOrderOverduePercentage);                    
                }
            }
        }
        /// <summary>
        /// Follows the same read-through pattern as the work-order figures, but keeps a separate
        /// set of counts for critical components in its own entity fields.
        /// </summary>
        public int CriticalComponentWODueCount
        {
            get
            {    
				return Entity != null ? Entity.CriticalComponentWODueCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnCriticalComponentWODueCountChanging(ref value);
                    if (!Equals(Entity.CriticalComponentWODueCount, value))
                    { 
                        Entity.CriticalComponentWODueCount = value;
                        AddConditionalIsDirty();
						OnCriticalComponentWODueCountChanged();				
                    }                    
					RaisePropertyChanged(() => CriticalComponentWODueCount);                    
                }
            }
        }
        public int CriticalComponentWOOverdueCount
        {
            get
            {    
				return Entity != null ? Entity.CriticalComponentWOOverdueCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnCriticalComponentWOOverdueCountChanging(ref value);
                    if (!Equals(Entity.CriticalComponentWOOverdueCount, value))
                    { 
                        Entity.CriticalComponentWOOverdueCount = value;
                        AddConditionalIsDirty();
						OnCriticalComponentWOOverdueCountChanged();				
                    }                    
					RaisePropertyChanged(() => CriticalComponentWOOverdueCount);                    
                }
            }
        }
        public int CriticalComponentWODoneCount
        {
            get
            {    
				return Entity != null ? Entity.CriticalComponentWODoneCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnCriticalComponentWODoneCountChanging(ref value);
                    if (!Equals(Entity.CriticalComponentWODoneCount, value))
                    { 
                        Entity.CriticalComponentWODoneCount = value;
                        AddConditionalIsDirty();
						OnCriticalComponentWODoneCountChanged();				
                    }                    
					RaisePropertyChanged(() => CriticalComponentWODoneCount);                    
                }
            }
        }
        /// <summary>
        /// Like WorkOrderOverduePercentage, this is a stored int rather than a value computed from
        /// the critical-component counts above it.
        /// </summary>
        public int CriticalComponentWOOverduePercentage
        {
            get
            {    
				return Entity != null ? Entity.CriticalComponentWOOverduePercentage : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnCriticalComponentWOOverduePercentageChanging(ref value);
                    if (!Equals(Entity.CriticalComponentWOOverduePercentage, value))
                    { 
                        Entity.CriticalComponentWOOverduePercentage = value;
                        AddConditionalIsDirty();
						OnCriticalComponentWOOverduePercentageChanged();				
                    }                    
					RaisePropertyChanged(() => CriticalComponentWOOverduePercentage);                    
                }
            }
        }
        /// <summary>
        /// Ship work orders carry only planned and done counts in this type, with no overdue count
        /// or percentage.
        /// </summary>
        public int ShipsWorkOrderPlannedCount
        {
            get
            {    
				return Entity != null ? Entity.ShipsWorkOrderPlannedCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnShipsWorkOrderPlannedCountChanging(ref value);
                    if (!Equals(Entity.ShipsWorkOrderPlannedCount, value))
                    { 
                        Entity.ShipsWorkOrderPlannedCount = value;
                        AddConditionalIsDirty();
						OnShipsWorkOrderPlannedCountChanged();				
                    }                    
					RaisePropertyChanged(() => ShipsWorkOrderPlannedCount);                    
                }
            }
        }
        public int ShipsWorkOrderDoneCount
        {
            get
            {    
				return Entity != null ? Entity.ShipsWorkOrderDoneCount : default(int); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnShipsWorkOrderDoneCountChanging(ref value);
                    if (!Equals(Entity.ShipsWorkOrderDoneCount, value))
                    { 
                        Entity.ShipsWorkOrderDoneCount = value;
                        AddConditionalIsDirty();
						OnShipsWorkOrderDoneCountChanged();				
                    }                    
					RaisePropertyChanged(() => ShipsWorkOrderDoneCount);                    
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Pass true as the third argument to get the default isStartMarkingDirty of true.
        /// </summary>
        public PMSHeaderDetailViewModel(Contracts.Custom.PlannedMaintenance.PMSHeaderDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// On the supplied-entity path, the third base argument is false and only OnInitialised
        /// runs; OnCreated is not called here.
        /// </summary>
        public PMSHeaderDetailViewModel(Contracts.Custom.PlannedMaintenance.PMSHeaderDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PMSHeaderDetailViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new PMSHeaderDetail and passes true as the third base argument. OnCreated runs
        /// before OnInitialised, so creation-only setup would precede the shared initialisation.
        /// </summary>
        public PMSHeaderDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.PlannedMaintenance.PMSHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

		/// <summary>
		/// Calls neither OnCreated nor OnInitialised and passes nothing to the base.
		/// </summary>
		public PMSHeaderDetailViewModel() 
            :base()
        {
        
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Empty; only the fresh-entity constructor calls it.
        /// </summary>
        private void OnCreated()
        {
        }
        /// <summary>
        /// Empty; both entity-taking and fresh-entity constructors call it, but the parameterless
        /// one does not.
        /// </summary>
        private void OnInitialised()
        {
        }
        /// <summary>
        /// Empty, so the ref value reaches the comparison unchanged. This is the one place an
        /// incoming WorkOrderDueCount could be clamped or replaced before it is compared and
        /// stored.
        /// </summary>
        private void OnWorkOrderDueCountChanging(ref int value)
        {
        }
        /// <summary>
        /// Empty; reached only when the stored value actually changed.
        /// </summary>
        private void OnWorkOrderDueCountChanged()
        {
        }
        private void OnWorkOrderOverdueCountChanging(ref int value)
        {
        }
        private void OnWorkOrderOverdueCountChanged()
        {
        }
        private void OnWorkOrderDoneCountChanging(ref int value)
        {
        }
        private void OnWorkOrderDoneCountChanged()
        {
        }
        private void OnWorkOrderOverduePercentageChanging(ref int value)
        {
        }
        private void OnWorkOrderOverduePercentageChanged()
        {
        }
        /// <summary>
        /// Empty pass-through for the critical-component due count; any rewrite placed here would
        /// affect whether the setter sees a change.
        /// </summary>
        private void OnCriticalComponentWODueCountChanging(ref int value)
        {
        }
        private void OnCriticalComponentWODueCountChanged()
        {
        }
        private void OnCriticalComponentWOOverdueCountChanging(ref int value)
        {
        }
        private void OnCriticalComponentWOOverdueCountChanged()
        {
        }
        private void OnCriticalComponentWODoneCountChanging(ref int value)
        {
        }
        private void OnCriticalComponentWODoneCountChanged()
        {
        }
        private void OnCriticalComponentWOOverduePercentageChanging(ref int value)
        {
        }
        private void OnCriticalComponentWOOverduePercentageChanged()
        {
        }
        /// <summary>
        /// Empty pass-through; the ship planned count is stored exactly as assigned.
        /// </summary>
        private void OnShipsWorkOrderPlannedCountChanging(ref int value)
        {
        }
        private void OnShipsWorkOrderPlannedCountChanged()
        {
        }
        private void OnShipsWorkOrderDoneCountChanging(ref int value)
        {
        }
        /// <summary>
        /// Empty; runs only after a changed ShipsWorkOrderDoneCount has been written and
        /// AddConditionalIsDirty has been called.
        /// </summary>
        private void OnShipsWorkOrderDoneCountChanged()
        {
        }
        #endregion
    }
}
