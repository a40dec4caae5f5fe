/*
 * Wraps an EPermitMaintainerResponse so a view can bind to its fields. Each entity-backed property
 * reads straight from Entity and writes back in a fixed order: a Changing hook that may rewrite
 * the value, an equality check, the entity write, AddConditionalIsDirty, a Changed hook, and then
 * RaisePropertyChanged. When Entity is null, the getters return null or 0 and the setters do
 * nothing at all. IsSelected and IsEnable hold view state in fields rather than on the entity, and
 * IsSelected fires IsSelectedChanged only on a real change. Each constructor other than the
 * parameterless one ends in OnInitialised, and Cleanup drops the command and handler references
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Data;
using EvraTo.Framework.Common.Resources;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
	/// <summary>
	/// This is the view model implementation for the EPermitMaintainerResponse model.
	/// </summary>
	public partial class EPermitMaintainerResponseViewModel : BaseEntityWrapper<EPermitMaintainerResponse> 
	{

    #region Events
    #endregion Events

      #region Public Properties

      /// <summary>
      /// Setting an equal value, for example "A1" over "A1", skips the entity write, the dirty mark
      /// and OnEpmIdChanged, but it still raises PropertyChanged, so bindings refresh either way.
      /// </summary>
      public String EpmId
		{
			get { return Entity == null ? null : Entity.EpmId; }
			set
			{
				if (Entity != null)
				{
					// The hook runs before the comparison and takes value by ref, so any rewrite
					// it makes is what gets compared and stored.
					OnEpmIdChanging(ref value);
					
					if (!object.Equals(Entity.EpmId, value))
					{
						Entity.EpmId = value;
						AddConditionalIsDirty();
						OnEpmIdChanged();
					}
					RaisePropertyChanged(() => EpmId);
				}
			}
		}
		
		public String EpmName
		{
			get { return Entity == null ? null : Entity.EpmName; }
			set
			{
				if (Entity != null)
				{
					OnEpmNameChanging(ref value);
					
					if (!object.Equals(Entity.EpmName, value))
					{
						Entity.EpmName = value;
						AddConditionalIsDirty();
						OnEpmNameChanged();
					}
					RaisePropertyChanged(() => EpmName);
				}
			}
		}
		
		public String Version
		{
			get { return Entity == null ? null : Entity.Version; }
			set
			{
				if (Entity != null)
				{
					OnVersionChanging(ref value);
					
					if (!object.Equals(Entity.Version, value))
					{
						Entity.Version = value;
						AddConditionalIsDirty();
						OnVersionChanged();
					}
					RaisePropertyChanged(() => Version);
				}
			}
		}
		
		public String VersionStatusId
		{
			get { return Entity == null ? null : Entity.VersionStatusId; }
			set
			{
				if (Entity != null)
				{
					OnVersionStatusIdChanging(ref value);
					
					if (!object.Equals(Entity.VersionStatusId, value))
					{
						Entity.VersionStatusId = value;
						AddConditionalIsDirty();
						OnVersionStatusIdChanged();
					}
					RaisePropertyChanged(() => VersionStatusId);
				}
			}
		}
		
		public String VersionStatus
		{
			get { return Entity == null ? null : Entity.VersionStatus; }
			set
			{
				if (Entity != null)
				{
					OnVersionStatusChanging(ref value);
					
					if (!object.Equals(Entity.VersionStatus, value))
					{
						Entity.VersionStatus = value;
						AddConditionalIsDirty();
						OnVersionStatusChanged();
					}
					RaisePropertyChanged(() => VersionStatus);
				}
			}
		}
		
		public Int32 MappedVesselsCount
		{
			// Returns 0 when no entity is wrapped, so a binding cannot tell an unwrapped view
			// model from a real count of zero.
			get { return Entity == null ? 0 : Entity.MappedVesselsCount; }
			set
			{
				if (Entity != null)
				{
					OnMappedVesselsCountChanging(ref value);
					
					// object.Equals boxes both Int32 values and compares them by value, so writing
					// 3 over 3 counts as unchanged and leaves the model clean.
					if (!object.Equals(Entity.MappedVesselsCount, value))
					{
						Entity.MappedVesselsCount = value;
						AddConditionalIsDirty();
						OnMappedVesselsCountChanged();
					}
					RaisePropertyChanged(() => MappedVesselsCount);
				}
			}
        }

        public String EpmDescription
        {
            get { return Entity == null ? null : Entity.EpmDescription; }
            set
            {
                if (Entity != null)
                {
                    OnEpmDescriptionChanging(ref value);

                    if (!object.Equals(Entity.EpmDescription, value))
                    {
                        Entity.EpmDescription = value;
                        AddConditionalIsDirty();
                        OnEpmDescriptionChanged();
                    }
                    RaisePropertyChanged(() => EpmDescription);
                }
            }
        }
        /// <summary>
        /// Kept in a field rather than on the entity, so selecting a row never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // IsSelectedChanged is invoked only when Set reports an actual change, so setting
                // true twice in a row notifies listeners once; the null check covers the case
                // where nothing is subscribed.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (IsSelectedChanged != null)
                    {
                        IsSelectedChanged();
                    }
                }
            }
        }
        /// <summary>
        /// This is view state like IsSelected, but it raises no extra callback beyond what Set
        /// does.
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                Set(() => IsEnable, ref _isEnable, value);
            }
        }

		#endregion
		#region Commands

        #endregion
        #region Constructors
        /// <summary>
        /// This constructor creates a new EPermitMaintainerResponseViewModel and then wraps the supplied model
        /// within the new new view model.
        /// </summary>
        public EPermitMaintainerResponseViewModel(EPermitMaintainerResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// The base constructor has already run with the supplied entity and false as its third
			// argument, so OnInitialised sees the wrapped model.
			OnInitialised();
		}
		
		/// <summary>
		/// This constructor creates a new EPermitMaintainerResponseViewModel and then wraps the supplied model
		/// within the new new view model.
		/// </summary>
        public EPermitMaintainerResponseViewModel(EPermitMaintainerResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}
		
		/// <summary>
		/// This constructor creates a new EPermitMaintainerResponseViewModel.
		/// </summary>
        public EPermitMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EPermitMaintainerResponse(), context, true, isStartMarkingDirty, true)
		{
			// Only the path that builds a fresh EPermitMaintainerResponse passes true to the base
			// and calls OnCreated, and OnCreated runs before OnInitialised.
			OnCreated();
			OnInitialised();
		}
		
		/// <summary>
		/// This constructor creates a new EPermitMaintainerResponseViewModel.
		/// </summary>
        public EPermitMaintainerResponseViewModel(INavigationContext context)
			: this(context, true)
		{
		}

        /// <summary>
        /// This constructor creates a new empty EPermitMaintainerResponseViewModel without a backing EPermitMaintainerResponse.
        /// </summary>
        public EPermitMaintainerResponseViewModel()
		{		
		}
		#endregion

		#region Events
        private void OnCreated() { }
		
		/// <summary>
		/// These hooks have empty bodies. A Changing hook can replace the incoming value through
		/// its ref parameter, and a Changed hook runs only after the entity was updated and marked
		/// dirty.
		/// </summary>
		private void OnEpmIdChanging(ref String value) { }
        private void OnEpmIdChanged() { }
		private void OnEpmNameChanging(ref String value) { }
        private void OnEpmNameChanged() { }
		private void OnVersionChanging(ref String value) { }
        private void OnVersionChanged() { }
		private void OnVersionStatusIdChanging(ref String value) { }
        private void OnVersionStatusIdChanged() { }
		private void OnVersionStatusChanging(ref String value) { }
        private void OnVersionStatusChanged() { }
		private void OnMappedVesselsCountChanging(ref Int32 value) { }
        private void OnMappedVesselsCountChanged() { }

		#endregion
        #region Command methods
        #endregion



        #region Private methods
        /// <summary>
        /// Called last by every constructor except the parameterless one; its body is empty.
        /// </summary>
        private void OnInitialised()
        {

        }

        #endregion
        #region Cleanup
        /// <summary>
        /// Nulls the command field and the IsSelectedChanged delegate before base.Cleanup, so this
        /// view model no longer holds the handlers that subscribers attached.
        /// </summary>
        public override void Cleanup()
        {
            _navigateToMappedVesselCommand = null;
            IsSelectedChanged = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Hooks for EpmDescription, called from its setter in the same Changing-then-Changed order
        /// as the other entity properties.
        /// </summary>
        private void OnEpmDescriptionChanging(ref String value) { }
        private void OnEpmDescriptionChanged() { }
    }
}
