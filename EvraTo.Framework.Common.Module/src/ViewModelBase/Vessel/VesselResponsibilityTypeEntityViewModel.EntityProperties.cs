/*
 * Wraps a vessel responsibility type entity so its description, identifiers and updater name can
 * be bound and edited, and adds a selection flag for a grid's special column. Each setter first
 * hands the incoming value to its private Changing hook by reference and compares the possibly
 * altered value with the entity. On a difference it writes the value, marks the wrapper dirty and
 * calls the Changed hook. It then raises notification whenever an entity exists. The hooks are
 * empty here, so values pass through unchanged.
 */
using GalaSoft.MvvmLight;
using System;


using Telerik.Windows.Data;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	public partial class VesselResponsibilityTypeEntityViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntity>
    {

		public string VrtUpdateBy
		{
			get { return Entity == null ? null : Entity.VrtUpdateBy; }
			// Because the Changing hook runs before the equality check, a hook that rewrote value
			// would decide whether the write and the dirty mark happen.
			set { if(Entity != null) { OnVrtUpdateByByChanging(ref value); if(!Object.Equals(Entity.VrtUpdateBy, value)) { Entity.VrtUpdateBy = value; AddIsDirty(); OnVrtUpdateByByChanged(); } RaisePropertyChanged(() => VrtUpdateBy); } }                                
		}
		public string VrtDesc
		{
			get { return Entity == null ? null : Entity.VrtDesc; }
			set { if(Entity != null) { OnVrtDescChanging(ref value); if(!Object.Equals(Entity.VrtDesc, value)) { Entity.VrtDesc = value; AddIsDirty(); OnVrtDescChanged(); } RaisePropertyChanged(() => VrtDesc); } }                                
		}
		public string VrtId
		{
			get { return Entity == null ? null : Entity.VrtId; }
			set { if(Entity != null) { OnVrtIdChanging(ref value); if(!Object.Equals(Entity.VrtId, value)) { Entity.VrtId = value; AddIsDirty(); OnVrtIdChanged(); } RaisePropertyChanged(() => VrtId); } }
		}
		public string DepId
		{
			get { return Entity == null ? null : Entity.DepId; }
			set { if (Entity != null) { OnDepIdChanging(ref value); if (!Object.Equals(Entity.DepId, value)) { Entity.DepId = value; AddIsDirty(); OnDepIdChanged(); } RaisePropertyChanged(() => DepId); } }
		}

		#region SpecialColumn Support
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Set stores the value and returns true only when it differs, so the selection
				// callback runs once per actual toggle and not on repeated identical assignments;
				// a null callback is skipped.
				if (Set(() => IsSelected, ref _isSelected, value))
				{
					if (RaiseSelectionChange != null)
					{
						this.RaiseSelectionChange();
					}
				}
			}
		}
		#endregion
		
		public VesselResponsibilityTypeEntityViewModel(VesselResponsibilityTypeEntity entity, INavigationContext context) : base(entity, context, false, true)
		{
			this.OnInitialised();
		}

		/// <summary>
		/// A new entity runs OnCreated before OnInitialised, while the wrapping constructor above
		/// runs only OnInitialised.
		/// </summary>
		public VesselResponsibilityTypeEntityViewModel(INavigationContext context) : base(new VesselResponsibilityTypeEntity(), context, true, true)
		{
			this.OnCreated();
			this.OnInitialised();
		}

		/// <summary>
		/// Runs neither hook and passes no entity or context to the base.
		/// </summary>
		public VesselResponsibilityTypeEntityViewModel() { }

		public void OnCreated()
		{
		}

		public void OnInitialised()
		{
		}


		private void OnVrtUpdateByByChanged()
		{
		}
		private void OnVrtUpdateByByChanging(ref System.String value)
		{
		}
		private void OnVrtUpdatedOnOnChanged()
		{
		}
		private void OnVrtUpdatedOnOnChanging(ref System.DateTime value)
		{
		}
		private void OnVrtDeletedChanged()
		{
		}
		private void OnVrtDeletedChanging(ref System.Nullable<System.Boolean> value)
		{
		}
		private void OnVrtKeyContactChanged()
		{
		}
		private void OnVrtKeyContactChanging(ref System.Nullable<System.Boolean> value)
		{
		}
		private void OnVrtDescChanged()
		{
		}
		private void OnVrtDescChanging(ref System.String value)
		{
		}
		private void OnVrtIdChanged()
		{
		}
		private void OnVrtIdChanging(ref System.String value)
		{
		}
		private void OnDepIdChanged()
		{
		}
		private void OnDepIdChanging(ref System.String value)
		{
		}
		private void OnVrtSequenceChanged()
		{
		}
		private void OnVrtSequenceChanging(ref System.Nullable<System.Int32> value)
		{
		}
	}
} 
