/*
 * Exposes an AdditionalControlMeasure entity to bindings as change-notifying properties. Each
 * entity-backed setter first runs its Changing hook on the incoming value. It then writes to
 * Entity only when the value differs, marks the wrapper dirty, runs its Changed hook and raises
 * PropertyChanged. With no Entity, the getters return type defaults and the setters do nothing.
 * DecimalSerialNumber lives on the view model itself, and every constructor ends by calling
 * CreateValidation.
 */
#region Directives

using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region AdditionalControlMeasureViewModel

	public partial class AdditionalControlMeasureViewModel : BaseEntityWrapper<AdditionalControlMeasure>
	{
		#region Properties

		/// <summary>
		/// Sets and gets the AdditionalControlRARNumber property.
		/// </summary>
		public String AdditionalControlRARNumber
		{
			// Returns null while no entity is wrapped, so bindings see an empty value rather than
			// failing.
			get { return Entity != null ? Entity.AdditionalControlRARNumber : default(String); }
			set
			{
				if (Entity != null)
				{
					// The hook takes the value by ref, so it could replace it before the
					// comparison and write below; here it is empty and the value passes through
					// unchanged.
					OnAdditionalControlRARNumberChanging(ref value);
					// object.Equals treats two nulls as equal and compares strings by content, so
					// assigning the same text again leaves the entity and dirty state alone.
					if (!object.Equals(Entity.AdditionalControlRARNumber, value))
					{
						Entity.AdditionalControlRARNumber = value;
						AddIsDirty();
						OnAdditionalControlRARNumberChanged();
					}
					// Raised even when the value was unchanged, so a binding is refreshed on every
					// set while an entity is present.
					RaisePropertyChanged(() => AdditionalControlRARNumber);
				}
			}
		}

		/// <summary>
		/// Sets and gets the FurtherRisk property.
		/// </summary>
		public String FurtherRisk
		{
			get { return Entity != null ? Entity.FurtherRisk : default(String); }
			set
			{
				if (Entity != null)
				{
					OnFurtherRiskChanging(ref value);
					if (!object.Equals(Entity.FurtherRisk, value))
					{
						Entity.FurtherRisk = value;
						AddIsDirty();
						OnFurtherRiskChanged();
					}
					RaisePropertyChanged(() => FurtherRisk);
				}
			}
		}

		/// <summary>
		/// Sets and gets the HazardId property.
		/// </summary>
		public String HazardId
		{
			get { return Entity != null ? Entity.HazardId : default(String); }
			set
			{
				if (Entity != null)
				{
					OnHazardIdChanging(ref value);
					if (!object.Equals(Entity.HazardId, value))
					{
						Entity.HazardId = value;
						AddIsDirty();
						OnHazardIdChanged();
					}
					RaisePropertyChanged(() => HazardId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the IsFCMEditable property.
		/// </summary>
		public Boolean IsFCMEditable
		{
			// False is returned when no entity is wrapped, so an unbound view reads as not
			// editable.
			get { return Entity != null ? Entity.IsFCMEditable : default(Boolean); }
			set
			{
				if (Entity != null)
				{
					OnIsFCMEditableChanging(ref value);
					// The Boolean values are boxed for object.Equals, which still compares them by
					// value: setting true over true makes no write and no dirty mark.
					if (!object.Equals(Entity.IsFCMEditable, value))
					{
						Entity.IsFCMEditable = value;
						AddIsDirty();
						OnIsFCMEditableChanged();
					}
					RaisePropertyChanged(() => IsFCMEditable);
				}
			}
		}

		/// <summary>
		/// Sets and gets the UpdatedBy property.
		/// </summary>
		public String UpdatedBy
		{
			get { return Entity != null ? Entity.UpdatedBy : default(String); }
			set
			{
				if (Entity != null)
				{
					OnUpdatedByChanging(ref value);
					if (!object.Equals(Entity.UpdatedBy, value))
					{
						Entity.UpdatedBy = value;
						AddIsDirty();
						OnUpdatedByChanged();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}

		/// <summary>
		/// Sets and gets the UpdatedSite property.
		/// </summary>
		public String UpdatedSite
		{
			get { return Entity != null ? Entity.UpdatedSite : default(String); }
			set
			{
				if (Entity != null)
				{
					OnUpdatedSiteChanging(ref value);
					if (!object.Equals(Entity.UpdatedSite, value))
					{
						Entity.UpdatedSite = value;
						AddIsDirty();
						OnUpdatedSiteChanged();
					}
					RaisePropertyChanged(() => UpdatedSite);
				}
			}
		}

		/// <summary>
		/// Sets and gets the VesselId property.
		/// </summary>
		public String VesselId
		{
			get { return Entity != null ? Entity.VesselId : default(String); }
			set
			{
				if (Entity != null)
				{
					OnVesselIdChanging(ref value);
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// Sets and gets the DecimalSerialNumber property.
		/// </summary>
		public String DecimalSerialNumber
		{
			// Not stored on Entity, so it is never written through and does not call AddIsDirty;
			// Set raises the notification itself.
			get { return _decimalSerialNumber; }
			set { Set(() => DecimalSerialNumber, ref _decimalSerialNumber, value); }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Wraps an existing entity; the third base argument is false here and true in the
		/// constructor that creates a new entity.
		/// </summary>
		public AdditionalControlMeasureViewModel(AdditionalControlMeasure entity, INavigationContext context)
			: base(entity, context, false, true)
		{
			CreateValidation();
		}

		/// <summary>
		/// Starts from a fresh AdditionalControlMeasure so the setters above have an entity to
		/// write to.
		/// </summary>
		public AdditionalControlMeasureViewModel(INavigationContext context)
			: base(new AdditionalControlMeasure(), context, true, true)
		{
			CreateValidation();
		}

		/// <summary>
		/// Passes no entity, so until Entity is assigned elsewhere the properties read as defaults
		/// and ignore sets.
		/// </summary>
		public AdditionalControlMeasureViewModel()
		{
			CreateValidation();
		}

		#endregion

		#region On Methods

		private void OnCreated() { }
		private void OnInitialised() { }

		/// <summary>
		/// Each Changed hook runs only after a real write and AddIsDirty, and each Changing hook
		/// runs before the comparison; all are empty here.
		/// </summary>
		private void OnAdditionalControlRARNumberChanged() { }
		private void OnAdditionalControlRARNumberChanging(ref string value) { }

		private void OnFurtherRiskChanged() { }
		private void OnFurtherRiskChanging(ref string value) { }

		private void OnHazardIdChanged() { }
		private void OnHazardIdChanging(ref string value) { }

		private void OnIsFCMEditableChanged() { }
		private void OnIsFCMEditableChanging(ref bool value) { }

		private void OnUpdatedByChanged() { }
		private void OnUpdatedByChanging(ref string value) { }

		private void OnUpdatedSiteChanged() { }
		private void OnUpdatedSiteChanging(ref string value) { }

		private void OnVesselIdChanged() { }
		private void OnVesselIdChanging(ref string value) { }

		private void OnReviewDateChanged() { }
		private void OnReviewDateChanging(ref DateTime value) { }

		private void OnActionDateChanged() { }
		private void OnActionDateChanging(ref DateTime value) { }

		#endregion
		#region Validation

		#endregion
	}

	#endregion

}
