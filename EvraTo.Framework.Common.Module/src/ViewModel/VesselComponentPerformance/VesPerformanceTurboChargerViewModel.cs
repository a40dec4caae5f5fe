/*
 * Wraps a VesPerformanceTurboCharger entity so a view can bind to its fields through properties
 * that read and write the entity directly. Each setter follows the same sequence: a partial
 * Changing hook may adjust the incoming value, then the value is compared with the entity's
 * current one, and only on a real change is it stored, the wrapper conditionally marked dirty and
 * a partial Changed hook run. Property-changed notification is raised on every set while an entity
 * is present. Index lives on the wrapper itself rather than on the entity. Cleanup drops
 * ValueChanged subscribers before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
	public partial class VesPerformanceTurboChargerViewModel : BaseEntityWrapper<VesPerformanceTurboCharger>
	{
		/// <summary>
		/// Wraps an existing entity and passes true for isStartMarkingDirty to the three-argument
		/// constructor.
		/// </summary>
		public VesPerformanceTurboChargerViewModel(VesPerformanceTurboCharger entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Existing-entity path: passes false for isNew and true for validation on property change
		/// to the base, then runs OnInitialised but not OnCreated.
		/// </summary>
		public VesPerformanceTurboChargerViewModel(VesPerformanceTurboCharger entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// New-entity path: builds a fresh entity, marks it new, and runs OnCreated before
		/// OnInitialised so creation-time setup is already in place when initialisation runs.
		/// </summary>
		public VesPerformanceTurboChargerViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new VesPerformanceTurboCharger(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Stored in the wrapper's own field, never on the entity, so changing it calls none of the
		/// AddConditionalIsDirty or partial hooks used by the entity-backed properties.
		/// </summary>
		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				if (Set(() => Index, ref index, value))
				{
				}
			}
		}

		public bool? Deleted
		{
			// Each entity-backed getter returns null while no entity is attached.
			get
			{
				return base.Entity == null ? null : base.Entity.Deleted;
			}
			set
			{
				// With no entity the set is ignored completely and no notification is raised.
				if (base.Entity != null)
				{
					// The hook receives value by reference and may replace it before the
					// comparison; if the hook has no implementation, the call is removed and the
					// value passes through unchanged.
					OnDeletedChanging(ref value);
					if (!object.Equals(base.Entity.Deleted, value))
					{
						base.Entity.Deleted = value;
						base.AddConditionalIsDirty();
						// Runs only after the new value has been stored and the dirty mark
						// applied, so the hook sees the updated entity.
						OnDeletedChanged();
					}
					// Raised even when the value did not change, so bound views refresh on every
					// set.
					RaisePropertyChanged(() => Deleted);
				}
			}
		}
		public decimal? InletValue
		{
			get
			{
				return base.Entity == null ? null : base.Entity.InletValue;
			}
			set
			{
				if (base.Entity != null)
				{
					OnInletValueChanging(ref value);
					// Compares boxed decimals by value, so setting 12.5 when the entity holds
					// 12.50 counts as equal: nothing is written, nothing is marked dirty, and
					// OnInletValueChanged is skipped.
					if (!object.Equals(base.Entity.InletValue, value))
					{
						base.Entity.InletValue = value;
						base.AddConditionalIsDirty();
						OnInletValueChanged();
					}
					RaisePropertyChanged(() => InletValue);
				}
			}
		}
		public decimal? OutletValue
		{
			get
			{
				return base.Entity == null ? null : base.Entity.OutletValue;
			}
			set
			{
				if (base.Entity != null)
				{
					OnOutletValueChanging(ref value);
					if (!object.Equals(base.Entity.OutletValue, value))
					{
						base.Entity.OutletValue = value;
						base.AddConditionalIsDirty();
						OnOutletValueChanged();
					}
					RaisePropertyChanged(() => OutletValue);
				}
			}
		}
		public string PerformanceId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.PerformanceId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnPerformanceIdChanging(ref value);
					if (!object.Equals(base.Entity.PerformanceId, value))
					{
						base.Entity.PerformanceId = value;
						base.AddConditionalIsDirty();
						OnPerformanceIdChanged();
					}
					RaisePropertyChanged(() => PerformanceId);
				}
			}
		}
		public string PtrId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.PtrId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnPtrIdChanging(ref value);
					if (!object.Equals(base.Entity.PtrId, value))
					{
						base.Entity.PtrId = value;
						base.AddConditionalIsDirty();
						OnPtrIdChanged();
					}
					RaisePropertyChanged(() => PtrId);
				}
			}
		}
		public decimal? RevolutionPerMinute
		{
			get
			{
				return base.Entity == null ? null : base.Entity.RevolutionPerMinute;
			}
			set
			{
				if (base.Entity != null)
				{
					OnRevolutionPerMinuteChanging(ref value);
					if (!object.Equals(base.Entity.RevolutionPerMinute, value))
					{
						base.Entity.RevolutionPerMinute = value;
						base.AddConditionalIsDirty();
						OnRevolutionPerMinuteChanged();
					}
					RaisePropertyChanged(() => RevolutionPerMinute);
				}
			}
		}
		public string TurboChargerId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.TurboChargerId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnTurboChargerIdChanging(ref value);
					if (!object.Equals(base.Entity.TurboChargerId, value))
					{
						base.Entity.TurboChargerId = value;
						base.AddConditionalIsDirty();
						OnTurboChargerIdChanged();
					}
					RaisePropertyChanged(() => TurboChargerId);
				}
			}
		}
		public decimal? ETCExhGasInlet
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ETCExhGasInlet;
			}
			set
			{
				if (base.Entity != null)
				{
					OnETCExhGasInletChanging(ref value);
					if (!object.Equals(base.Entity.ETCExhGasInlet, value))
					{
						base.Entity.ETCExhGasInlet = value;
						base.AddConditionalIsDirty();
						OnETCExhGasInletChanged();
					}
					RaisePropertyChanged(() => ETCExhGasInlet);
				}
			}
		}
		public decimal? ETCExhGasOutlet
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ETCExhGasOutlet;
			}
			set
			{
				if (base.Entity != null)
				{
					OnETCExhGasOutletChanging(ref value);
					if (!object.Equals(base.Entity.ETCExhGasOutlet, value))
					{
						base.Entity.ETCExhGasOutlet = value;
						base.AddConditionalIsDirty();
						OnETCExhGasOutletChanged();
					}
					RaisePropertyChanged(() => ETCExhGasOutlet);
				}
			}
		}
		public decimal? BlowerInletTemp
		{
			get
			{
				return base.Entity == null ? null : base.Entity.BlowerInletTemp;
			}
			set
			{
				if (base.Entity != null)
				{
					OnBlowerInletTempChanging(ref value);
					if (!object.Equals(base.Entity.BlowerInletTemp, value))
					{
						base.Entity.BlowerInletTemp = value;
						base.AddConditionalIsDirty();
						OnBlowerInletTempChanged();
					}
					RaisePropertyChanged(() => BlowerInletTemp);
				}
			}
		}
		/// <summary>
		/// Public delegate field that outside code may assign; RaiseValueChanged invokes it only
		/// when it is non-null.
		/// </summary>
		public Action ValueChanged;
		private int index;
		private void RaiseValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged();
			}
		}

		/// <summary>
		/// Clears ValueChanged before the base cleanup so the wrapper stops holding subscriber
		/// delegates.
		/// </summary>
		public override void Cleanup()
		{
			if (ValueChanged != null)
			{
				ValueChanged = null;
			}
			base.Cleanup();
		}
		/// <summary>
		/// Declarations without bodies; any of these left unimplemented is removed together with
		/// its calls in the setters.
		/// </summary>
		partial void OnDeletedChanging(ref bool? value);
		partial void OnDeletedChanged();
		partial void OnInletValueChanging(ref decimal? value);
		partial void OnInletValueChanged();
		partial void OnOutletValueChanging(ref decimal? value);
		partial void OnOutletValueChanged();
		partial void OnPerformanceIdChanging(ref string value);
		partial void OnPerformanceIdChanged();
		partial void OnPtrIdChanging(ref string value);
		partial void OnPtrIdChanged();
		partial void OnRevolutionPerMinuteChanging(ref decimal? value);
		partial void OnRevolutionPerMinuteChanged();
		partial void OnTurboChargerIdChanging(ref string value);
		partial void OnTurboChargerIdChanged();
		partial void OnETCExhGasInletChanging(ref decimal? value);
		partial void OnETCExhGasInletChanged();
		partial void OnETCExhGasOutletChanging(ref decimal? value);
		partial void OnETCExhGasOutletChanged();
		partial void OnBlowerInletTempChanging(ref decimal? value);
		partial void OnBlowerInletTempChanged();
	}
}
