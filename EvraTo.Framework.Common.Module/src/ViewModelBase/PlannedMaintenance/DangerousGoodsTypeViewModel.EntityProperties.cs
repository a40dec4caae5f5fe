/*
 * Wraps a dangerous goods type entity for data binding. Four string properties read and write
 * straight through to the wrapped Entity, while ChildList, HaveChild, IsSelected and IsVisible
 * keep view-only state in fields of the wrapper. Each entity setter first passes the value by ref
 * to a Changing hook. Only when the value differs does it write it, call AddConditionalIsDirty and
 * run a Changed hook, and it raises the property change in every case. ChildList holds nested
 * wrappers of the same type, and IsSelected runs a stored callback when Set returns true.
 * Constructors either wrap a given entity or create a blank one, and the parameterless one wraps
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

#pragma warning disable 1591
namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    #region DangerousGoodsTypeViewModel
    public partial class DangerousGoodsTypeViewModel : BaseEntityWrapper<global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType>
    {
		#region Properties	

		#region DglId
        public string DglId
        {
            // Returns null when no entity is wrapped, so a binding on an instance without an
            // entity reads empty instead of throwing.
            get
            {
                return this.Entity == null ? null : this.Entity.DglId;
            }
            set
            {
                // With no entity the assignment is dropped silently, and no change notification is
                // raised either.
                if (this.Entity == null) return;
                
                // The hook runs before the comparison, so a value it rewrites is the one compared
                // and stored.
                this.OnDglIdChanging(ref value);
                var oldValue = this.Entity.DglId;
                // Object.Equals compares strings by value and treats two nulls as equal. Setting
                // "A" over "A", or null over null, therefore skips the write, the dirty mark and
                // the Changed hook.
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.DglId = value;
                    this.AddConditionalIsDirty();
                    this.OnDglIdChanged();
                }
                // Raised even when nothing was written, so a bound control re-reads the stored
                // value after any assignment.
                this.RaisePropertyChanged( () => DglId );
            }
        }
        #endregion

        #region DglClassification
        /// <summary>
        /// Same pass-through path as DglId, backed by Entity.DglClassification.
        /// </summary>
        public string DglClassification
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DglClassification;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnDglClassificationChanging(ref value);
                var oldValue = this.Entity.DglClassification;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.DglClassification = value;
                    this.AddConditionalIsDirty();
                    this.OnDglClassificationChanged();
                }
                this.RaisePropertyChanged( () => DglClassification );
            }
        }
        #endregion

        #region DglDescription
        public string DglDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DglDescription;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnDglDescriptionChanging(ref value);
                var oldValue = this.Entity.DglDescription;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.DglDescription = value;
                    this.AddConditionalIsDirty();
                    this.OnDglDescriptionChanged();
                }
                this.RaisePropertyChanged( () => DglDescription );
            }
        }
        #endregion

        #region DglParentId
        /// <summary>
        /// Same pass-through path, backed by Entity.DglParentId; setting "" over null counts as a
        /// change and marks dirty.
        /// </summary>
        public string DglParentId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DglParentId;
            }
            set
            {
                if (this.Entity == null) return;
                
                this.OnDglParentIdChanging(ref value);
                var oldValue = this.Entity.DglParentId;
                if( !Object.Equals( oldValue, value ) )
                {
                    this.Entity.DglParentId = value;
                    this.AddConditionalIsDirty();
                    this.OnDglParentIdChanged();
                }
                this.RaisePropertyChanged( () => DglParentId );
            }
        }

        #endregion
        #region Description
        #endregion

        #region ChildList
        /// <summary>
        /// Held in the wrapper rather than the entity, so replacing the list does not call
        /// AddConditionalIsDirty. Adding items to the existing list does not pass through this
        /// setter.
        /// </summary>
        public List<DangerousGoodsTypeViewModel> ChildList
        {
            get
            {
                return this._childList;
            }
            set
            {
                this.Set(() => ChildList, ref this._childList, value);
            }
        }
        #endregion

        #region HaveChild
        public bool HaveChild
        {
            get
            {
                return this._haveChild;
            }
            set
            {
                this.Set(() => HaveChild, ref this._haveChild, value);
            }
        }
        #endregion

        #region IsSelected
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                // The callback runs only when Set returns true, and it is skipped while
                // _onSelectionChange is null.
                if (this.Set(() => IsSelected, ref this._isSelected, value))
                {
                    if (_onSelectionChange!= null)
                    {
                        _onSelectionChange();
                    }
                }
            }
        }

        #endregion
        #region IsVisible	
        /// <summary>
        /// Starts true, so a wrapper counts as visible until something sets it false.
        /// </summary>
        private bool _isVisible = true; 
        
        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }
            set
            {
                this.Set(() => IsVisible, ref this._isVisible, value);
            }
        }
        #endregion

        #endregion

        #region Constructor

        #region Default
        public  DangerousGoodsTypeViewModel(global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType entity, global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
        
        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// new-entity constructor passes true. OnCreated is not called here.
        /// </summary>
        public  DangerousGoodsTypeViewModel(global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType entity, global::EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion

		#region New Entity
		public  DangerousGoodsTypeViewModel(global::EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true)
        {
            
        }
		/// <summary>
		/// Builds a blank entity to wrap, then runs OnCreated before OnInitialised.
		/// </summary>
		public  DangerousGoodsTypeViewModel(global::EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new global::EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion

		#region Design-time	
		/// <summary>
		/// Assigns no entity; while Entity is null the entity-backed getters return null and the
		/// setters return early.
		/// </summary>
		public DangerousGoodsTypeViewModel()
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
		/// Empty hooks called by the setters. The Changing ones receive the incoming value by ref
		/// and may replace it before the comparison, and the Changed ones run only after a real
		/// write.
		/// </summary>
		private void OnDglIdChanged() { }
        private void OnDglIdChanging(ref string value) { }
        private void OnDglClassificationChanged() { }
        private void OnDglClassificationChanging(ref string value) { }
        private void OnDglDescriptionChanged() { }
        private void OnDglDescriptionChanging(ref string value) { }
        private void OnDglParentIdChanged() { }
        private void OnDglParentIdChanging(ref string value) { }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
