/*
 * Wraps an InventoryBarcode entity for binding. Entity-backed properties read through to the
 * entity and write back only when an entity is present; they mark the wrapper dirty on a real
 * change and raise a change notification either way. Selection is gated by IsEnabled, which
 * initialisation derives from IsSystemGenerated, so a system-generated barcode cannot be selected.
 * Changing BarcodeText clears IsDuplicate and, like Remarks, reports an external change; selection
 * changes raise a selection notification. Cleanup detaches both event handlers before the base
 * cleanup runs.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	
	public partial class InventoryBarcodeViewModel : BaseEntityWrapper<InventoryBarcode>
	{
		public Nullable<System.DateTime> CreatedOnWrapper
		{
			get { return _createdOnWrapper; }
			set { Set(() => CreatedOnWrapper, ref _createdOnWrapper, value); }
		}
		public bool IsDuplicate
		{
			get { return _isDuplicate; }
			set { Set(() => IsDuplicate, ref _isDuplicate, value); }
		}
		public bool IsSelected
		{
			get { return _isSelected; }
			// OnIsSelectedChanging runs first and can force value to false, so setting true while
			// IsEnabled is false stores false. OnIsSelectedChanged runs only when Set reports that
			// the stored value actually changed.
			set
			{
				OnIsSelectedChanging(ref value);
				if(Set(() => IsSelected, ref _isSelected, value))
				{
					OnIsSelectedChanged();
				}
			}
		}
		/// <summary>
		/// Starts true, so a wrapper built with the parameterless constructor, which skips
		/// OnInitialised, stays selectable.
		/// </summary>
		private bool _isEnabled = true;
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { Set(() => IsEnabled, ref _isEnabled, value); }
		}

		public string PibId
		{
			get { return Entity == null ? default(String) : Entity.PibId; }
			set
			{
				if (Entity != null)
				{
					// An equal value skips dirty marking, but the notification below is still
					// raised. With no entity the setter does nothing at all.
					if (!Equals(Entity.PibId, value))
					{
						Entity.PibId = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PibId);
				}
			}
		}

		public string VesselId
		{
			get { return Entity == null ? default(String) : Entity.VesselId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		public string BarcodeText
		{
			get { return Entity == null ? default(String) : Entity.BarcodeText; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BarcodeText, value))
					{
						// OnBarcodeTextChanged resets IsDuplicate before external listeners are
						// told, so an edited text does not keep the earlier duplicate flag.
						Entity.BarcodeText = value; AddConditionalIsDirty(); OnBarcodeTextChanged();
					}
					RaisePropertyChanged(() => BarcodeText);
				}
			}
		}

		public string Remarks
		{
			get { return Entity == null ? default(String) : Entity.Remarks; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Remarks, value))
					{
						Entity.Remarks = value; AddConditionalIsDirty(); OnRemarksChanged();
					}
					RaisePropertyChanged(() => Remarks);
				}
			}
		}

		public bool IsSystemGenerated
		{
			get { return Entity == null ? default(Boolean) : Entity.IsSystemGenerated; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsSystemGenerated, value))
					{
						Entity.IsSystemGenerated = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsSystemGenerated);
				}
			}
		}

		public string CreatedBy
		{
			get { return Entity == null ? default(String) : Entity.CreatedBy; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CreatedBy, value))
					{
						Entity.CreatedBy = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CreatedBy);
				}
			}
		}

		public bool IsDeleted
		{
			get { return Entity == null ? default(Boolean) : Entity.IsDeleted; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		#region Constructor.
		public InventoryBarcodeViewModel(InventoryBarcode entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Wraps an existing entity. The new-entity constructors below pass true where this one
		/// passes false as the third base argument.
		/// </summary>
		public InventoryBarcodeViewModel(InventoryBarcode entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public InventoryBarcodeViewModel(INavigationContext context) : this(context, true) { }

		public InventoryBarcodeViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new InventoryBarcode(), context, true, isStartMarkingDirty, true)
		{

			OnInitialised();
		}

		public InventoryBarcodeViewModel()
		{
		}

		#endregion
		#region Methods.

		/// <summary>
		/// Evaluated only from OnInitialised. A later change to IsSystemGenerated does not by
		/// itself recompute IsEnabled.
		/// </summary>
		private void CheckIsEnabled()
		{
			IsEnabled = !IsSystemGenerated;
		}

		private void OnIsSelectedChanging(ref bool value)
		{
			if (!_isEnabled)
			{
				value = false;
			}
		}
		private void OnIsSelectedChanged()
		{
			RaiseOnSelected();
		}

		/// <summary>
		/// Runs from the four constructors that take a navigation context, but not from the
		/// parameterless one.
		/// </summary>
		private void OnInitialised()
		{
			CreateValidations();
			CheckIsEnabled();
			SetCreatedOnWrapper();
		}
		#endregion

		#region Entity Event Handlers.
		private void OnRemarksChanged()
		{
			RaiseExternalChanges();
		}
		private void OnBarcodeTextChanged()
		{
			IsDuplicate = false;
			RaiseExternalChanges();
		}
		#endregion

		#region Cleanup.
		/// <summary>
		/// Drops OnSelected and ExternalChanges subscribers before the base cleanup runs.
		/// </summary>
		public override void Cleanup()
		{
			OnSelected = null;
			ExternalChanges = null;
			base.Cleanup();
		}
		#endregion
	}
}
