/*
 * Binds a MonitoringMethods record. EmmId and MethodId read and write the entity, mark it dirty on
 * a real change and notify on every set while an entity is attached. Description and MethodName
 * live only in this wrapper. Two constructors wrap an existing record and two create a fresh one,
 * with dirty marking on unless false is passed. Cleanup detaches UncertaintyLevelChanged listeners
 * before base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a MonitoringMethods entity. Each setter runs its Changing hook before comparing, so
    /// the hook can rewrite the value. The Changed hook runs only after a real change.
    /// </summary>
    public partial class MonitoringMethodsViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.EUMRV.MonitoringMethods>
    {

        #region Public Event Handlers
        #endregion
        #region Partial Methods
        #endregion

        #region Public Properties
        public string EmmId
        {
            get
            {    
				return Entity != null ? Entity.EmmId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    // The hook gets value by reference, so whatever it leaves there is what is
                    // compared and stored. OnEmmIdChanging is empty, so the value passes through
                    // unchanged.
                    OnEmmIdChanging(ref value);
                    // Equals resolves to the static object.Equals, so strings compare by content
                    // and two nulls count as equal. An equal value skips both the dirty mark and
                    // OnEmmIdChanged.
                    if (!Equals(Entity.EmmId, value))
                    { 
                        Entity.EmmId = value;
                        AddConditionalIsDirty();
						OnEmmIdChanged();				
                    }                    
					// Raised even when nothing changed, so a control that pushed an equal value is
					// still told to re-read it.
					RaisePropertyChanged(() => EmmId);                    
                }
            }
        }
        public string MethodId
        {
            get
            {    
				return Entity != null ? Entity.MethodId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    OnMethodIdChanging(ref value);
                    if (!Equals(Entity.MethodId, value))
                    { 
                        Entity.MethodId = value;
                        AddConditionalIsDirty();
						OnMethodIdChanged();				
                    }                    
					RaisePropertyChanged(() => MethodId);                    
                }
            }
        }
        /// <summary>
        /// Stored in a wrapper field, not the entity, so setting it neither changes the record nor
        /// calls AddConditionalIsDirty.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        public string MethodName
        {
            get { return _methodName; }
            set { Set(() => MethodName, ref _methodName, value); }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Wraps an existing record with isStartMarkingDirty set to true.
        /// </summary>
        public MonitoringMethodsViewModel(Contracts.Custom.EnvironmentalManagement.EUMRV.MonitoringMethods entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing record passes false as the third base argument, whereas the creating
        /// constructor passes true.
        /// </summary>
        public MonitoringMethodsViewModel(Contracts.Custom.EnvironmentalManagement.EUMRV.MonitoringMethods entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public MonitoringMethodsViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        public MonitoringMethodsViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.EnvironmentalManagement.EUMRV.MonitoringMethods(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only for a newly made entity, and OnInitialised runs for both entity
            // constructors. The parameterless constructor runs neither.
            OnCreated();
            OnInitialised();
        }

		/// <summary>
		/// Leaves Entity unset, so EmmId and MethodId read null and ignore sets, while Description
		/// and MethodName still work through their fields.
		/// </summary>
		public MonitoringMethodsViewModel() 
            :base()
        {
        
        }
        #endregion
        #region Event Handlers
        private void OnCreated()
        {
        }
        private void OnInitialised()
        {
        }
        private void OnUncertaintyLevelChanging(ref decimal? value)
        {
        }
        private void OnUncertaintyLevelChanged()
        {
            RaiseUncertaintyLevelChanged();
        }
        private void OnMethodIdChanging(ref string value)
        {
        }
        private void OnMethodIdChanged()
        {
        }
        private void OnEmmIdChanging(ref string value)
        {
        }
        private void OnEmmIdChanged()
        {
        }

        #endregion
        #region Protected Methods
        #endregion

        public override void Cleanup()
        {
            // Dropped so the listener is not called or held after cleanup.
            UncertaintyLevelChanged = null;
            base.Cleanup();
        }
    }
}
