using GalaSoft.MvvmLight;
using System;


using Telerik.Windows.Data;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.CollectionClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	/// <summary>
	/// Wraps a VesselResponsibilityTypeEntity. Each setter does nothing while Entity is null.
	/// Otherwise it runs a private Changing hook that may replace the value by ref. It writes and
	/// marks dirty only on a real change, and raises PropertyChanged even when unchanged.
	/// </summary>
	public class VesselResponsibilityTypeEntityViewModel : BaseEntityWrapper<VesselResponsibilityTypeEntity>
    {

		public string VrtUpdateBy
		{
			get { return Entity == null ? null : Entity.VrtUpdateBy; }
			set { if(Entity != null) { OnVrtUpdateByByChanging(ref value); if(!Object.Equals(Entity.VrtUpdateBy, value)) { Entity.VrtUpdateBy = value; AddIsDirty(); OnVrtUpdateByByChanged(); } RaisePropertyChanged(() => VrtUpdateBy); } }                                
		}
		public DateTime VrtUpdatedOn
		{
			get { return Entity == null ? default(DateTime) : Entity.VrtUpdatedOn; }
			set { if(Entity != null) { OnVrtUpdatedOnOnChanging(ref value); if(!Object.Equals(Entity.VrtUpdatedOn, value)) { Entity.VrtUpdatedOn = value; AddIsDirty(); OnVrtUpdatedOnOnChanged(); } RaisePropertyChanged(() => VrtUpdatedOn); } }                                
		}
		public bool? VrtDeleted
		{
			get { return Entity == null ? default(bool?) : Entity.VrtDeleted; }
			set { if(Entity != null) { OnVrtDeletedChanging(ref value); if(!Object.Equals(Entity.VrtDeleted, value)) { Entity.VrtDeleted = value; AddIsDirty(); OnVrtDeletedChanged(); } RaisePropertyChanged(() => VrtDeleted); } }                                
		}
		public bool? VrtKeyContact
		{
			get { return Entity == null ? default(bool?) : Entity.VrtKeyContact; }
			set { if(Entity != null) { OnVrtKeyContactChanging(ref value); if(!Object.Equals(Entity.VrtKeyContact, value)) { Entity.VrtKeyContact = value; AddIsDirty(); OnVrtKeyContactChanged(); } RaisePropertyChanged(() => VrtKeyContact); } }                                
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
		public int? VrtSequence
		{
			get { return Entity == null ? default(int?) : Entity.VrtSequence; }
			set { if(Entity != null) { OnVrtSequenceChanging(ref value); if(!Object.Equals(Entity.VrtSequence, value)) { Entity.VrtSequence = value; AddIsDirty(); OnVrtSequenceChanged(); } RaisePropertyChanged(() => VrtSequence); } }
		}

		#region SpecialColumn Support
		/// <summary>
		/// Optional callback, invoked after IsSelected actually changes. It is not invoked when the
		/// same value is assigned again.
		/// </summary>
		public Action RaiseSelectionChange;

		private bool _isSelected;
		/// <summary>
		/// Selection is kept only in this view model. It is not stored on the entity and does not
		/// mark the wrapper dirty.
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Set returns false when the value is equal, which keeps repeated assignments from
				// re-firing the callback.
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
		/// Creates a fresh entity and runs OnCreated before OnInitialised.
		/// </summary>
		public VesselResponsibilityTypeEntityViewModel(INavigationContext context) : base(new VesselResponsibilityTypeEntity(), context, true, true)
		{
			this.OnCreated();
			this.OnInitialised();
		}

		/// <summary>
		/// Runs neither OnCreated nor OnInitialised. Getters return defaults while Entity is null.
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
