/*
 * Wraps a linked component detail response entity for data binding. Nine string properties read
 * and write through to the wrapped Entity, while CategoryModuleList is kept only in a field of the
 * wrapper. Each entity setter passes the value by ref to a Changing hook. It writes the value,
 * calls AddConditionalIsDirty and runs the Changed hook only when the value differs, and raises
 * the property change either way. Constructors wrap a supplied entity or a newly created one, and
 * the parameterless one builds an instance with no entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

#pragma warning disable 1591
namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    #region DocManLinkedComponentDetailResponseViewModel
    public class DocManLinkedComponentDetailResponseViewModel : BaseEntityWrapper<global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedComponentDetailResponse>
    {
		#region Properties	

		#region VesId
        /// <summary>
        /// The getter yields null when no entity is wrapped, and the setter follows the hook,
        /// compare, write, notify sequence traced below.
        /// </summary>
        public string VesId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesId;
            }
            set
            {
                // Without an entity the new value is discarded and no property change is raised.
                if (this.Entity == null) return;
                
                // The hook sees the value first; anything it assigns to the ref parameter replaces
                // the caller's value for the comparison and the write.
                this.OnVesIdChanging(ref value);
                var oldValue = this.Entity.VesId;
                // The write, dirty mark and Changed hook happen only on a real difference.
                // Assigning "V1" over "V1" skips all three, while "V1" over null performs them.
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.VesId = value;
                    this.AddConditionalIsDirty();
                    this.OnVesIdChanged();
                }
                // Sent even when nothing changed, so a bound control re-reads the entity's current
                // value after every assignment.
                this.RaisePropertyChanged( () => VesId );
            }
        }
        #endregion

        #region VesName
        /// <summary>
        /// Same path as VesId, backed by Entity.VesName.
        /// </summary>
        public string VesName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesName;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnVesNameChanging(ref value);
                var oldValue = this.Entity.VesName;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.VesName = value;
                    this.AddConditionalIsDirty();
                    this.OnVesNameChanged();
                }
                this.RaisePropertyChanged( () => VesName );
            }
        }
        #endregion

        #region PtrId
        /// <summary>
        /// Same path, backed by Entity.PtrId. Two nulls compare equal, so clearing an already-null
        /// value does nothing but notify.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PtrId;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnPtrIdChanging(ref value);
                var oldValue = this.Entity.PtrId;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.PtrId = value;
                    this.AddConditionalIsDirty();
                    this.OnPtrIdChanged();
                }
                this.RaisePropertyChanged( () => PtrId );
            }
        }
        #endregion

        #region ComponentName
        /// <summary>
        /// Same path, backed by Entity.ComponentName.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ComponentName;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnComponentNameChanging(ref value);
                var oldValue = this.Entity.ComponentName;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.ComponentName = value;
                    this.AddConditionalIsDirty();
                    this.OnComponentNameChanged();
                }
                this.RaisePropertyChanged( () => ComponentName );
            }
        }
        #endregion

        #region ComponentCode
        /// <summary>
        /// Same path, backed by Entity.ComponentCode.
        /// </summary>
        public string ComponentCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ComponentCode;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnComponentCodeChanging(ref value);
                var oldValue = this.Entity.ComponentCode;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.ComponentCode = value;
                    this.AddConditionalIsDirty();
                    this.OnComponentCodeChanged();
                }
                this.RaisePropertyChanged( () => ComponentCode );
            }
        }
        #endregion

        #region SerialNumber
        /// <summary>
        /// The comparison is case-sensitive, so "ab1" replacing "AB1" counts as a change, is
        /// written and marks the wrapper dirty.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SerialNumber;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnSerialNumberChanging(ref value);
                var oldValue = this.Entity.SerialNumber;
                // An empty string and null are different values here, so "" replacing null writes
                // and runs OnSerialNumberChanged.
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.SerialNumber = value;
                    this.AddConditionalIsDirty();
                    this.OnSerialNumberChanged();
                }
                this.RaisePropertyChanged( () => SerialNumber );
            }
        }
        #endregion

        #region ComponentType
        /// <summary>
        /// Same path, backed by Entity.ComponentType.
        /// </summary>
        public string ComponentType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ComponentType;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnComponentTypeChanging(ref value);
                var oldValue = this.Entity.ComponentType;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.ComponentType = value;
                    this.AddConditionalIsDirty();
                    this.OnComponentTypeChanged();
                }
                this.RaisePropertyChanged( () => ComponentType );
            }
        }
        #endregion

        #region MakerId
        /// <summary>
        /// Same path, backed by Entity.MakerId. Setting it leaves Maker alone, because each
        /// property writes only its own entity member.
        /// </summary>
        public string MakerId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.MakerId;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnMakerIdChanging(ref value);
                var oldValue = this.Entity.MakerId;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.MakerId = value;
                    this.AddConditionalIsDirty();
                    this.OnMakerIdChanged();
                }
                this.RaisePropertyChanged( () => MakerId );
            }
        }
        #endregion

        #region Maker
        /// <summary>
        /// Same path, backed by Entity.Maker.
        /// </summary>
        public string Maker
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Maker;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnMakerChanging(ref value);
                var oldValue = this.Entity.Maker;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.Maker = value;
                    this.AddConditionalIsDirty();
                    this.OnMakerChanged();
                }
                this.RaisePropertyChanged( () => Maker );
            }
        }
        #endregion

        #region CategoryModuleList	

        /// <summary>
        /// Starts null and changes only through the CategoryModuleList setter, so readers must
        /// allow for null.
        /// </summary>
        private List<string> _categoryModuleList;
        
        /// <summary>
        /// Not stored on the entity, so assigning it never calls AddConditionalIsDirty. Adding
        /// items to the list already held does not pass through this setter.
        /// </summary>
        public List<string> CategoryModuleList
        {
            get
            {
                return this._categoryModuleList;
            }
            set
            {
                this.Set(() => CategoryModuleList, ref this._categoryModuleList, value);
            }
        }
        #endregion

        #endregion

        #region Constructor

        #region Default
        /// <summary>
        /// Wraps an entity that already exists, passing false as the third base argument, and runs
        /// only OnInitialised.
        /// </summary>
        public  DocManLinkedComponentDetailResponseViewModel(global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedComponentDetailResponse entity, global::EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Shortcut for the constructor above, with isStartMarkingDirty set to true.
        /// </summary>
        public  DocManLinkedComponentDetailResponseViewModel(global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedComponentDetailResponse entity, global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
        #endregion

		#region New Entity
		/// <summary>
		/// Creates a blank entity, passes true as the third base argument, and runs OnCreated
		/// before OnInitialised.
		/// </summary>
		public  DocManLinkedComponentDetailResponseViewModel(global::EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedComponentDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        
		/// <summary>
		/// Chains through the existing-entity constructor with a fresh entity. The third base
		/// argument is therefore false, and only OnInitialised runs.
		/// </summary>
		public  DocManLinkedComponentDetailResponseViewModel(global::EvraTo.Framework.Common.Services.INavigationContext context)
			: this(new global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DocManLinkedComponentDetailResponse(), context, true)
        {
            
        }
		#endregion

		#region Design-time	
		/// <summary>
		/// Assigns no entity, so while Entity stays null every entity-backed setter returns early.
		/// </summary>
		public DocManLinkedComponentDetailResponseViewModel()
        {
        }
        #endregion

        #endregion
        
		#region Events
		/// <summary>
        /// Called when [created].
        /// </summary>
        private void OnCreated() { }

		/// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised() { }
		
		/// <summary>
		/// Empty hooks called by the setters. The Changing ones receive the value by ref and may
		/// replace it before the comparison, and the Changed ones run only after a write.
		/// </summary>
		private void OnVesNameChanged() { }
        private void OnVesNameChanging(ref string value) { }
        private void OnVesIdChanged() { }
        private void OnVesIdChanging(ref string value) { }
        private void OnMakerChanged() { }
        private void OnMakerChanging(ref string value) { }
        private void OnMakerIdChanged() { }
        private void OnMakerIdChanging(ref string value) { }
        private void OnComponentTypeChanged() { }
        private void OnComponentTypeChanging(ref string value) { }
        private void OnSerialNumberChanged() { }
        private void OnSerialNumberChanging(ref string value) { }
        private void OnComponentCodeChanged() { }
        private void OnComponentCodeChanging(ref string value) { }
        private void OnComponentNameChanged() { }
        private void OnComponentNameChanging(ref string value) { }
        private void OnPtrIdChanged() { }
        private void OnPtrIdChanging(ref string value) { }

        #endregion
    }
    #endregion
}
#pragma warning restore 1591
