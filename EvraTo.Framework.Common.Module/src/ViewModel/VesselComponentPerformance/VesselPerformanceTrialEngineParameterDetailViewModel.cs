/*
 * Wraps a VesselPerformanceTrialEngineParameterDetail entity for data binding, exposing each
 * entity field through a property that reads and writes it directly. Every setter follows the same
 * order: a partial Changing hook may alter the value, then the value is compared with the current
 * one, and only a real change is stored, marked dirty through AddConditionalIsDirty and passed to
 * a partial Changed hook. A change notification follows each set while an entity exists. The only
 * constructor shown always starts from a new, empty entity.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
	public partial class VesselPerformanceTrialEngineParameterDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialEngineParameterDetail>
	{
		/// <summary>
		/// Creates a blank entity flagged as new with validation on property change, then runs
		/// OnCreated before OnInitialised.
		/// </summary>
		public VesselPerformanceTrialEngineParameterDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new VesselPerformanceTrialEngineParameterDetail(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnCreated();
			OnInitialised();
		}

		public bool? Deleted
		{
			get
			{
				return base.Entity == null ? null : base.Entity.Deleted;
			}
			set
			{
				// Without an entity the setter does nothing, not even notify.
				if (base.Entity != null)
				{
					OnDeletedChanging(ref value);
					// object.Equals treats two nulls as equal, so clearing an already empty
					// Deleted only re-raises the notification.
					if (!object.Equals(base.Entity.Deleted, value))
					{
						base.Entity.Deleted = value;
						base.AddConditionalIsDirty();
						OnDeletedChanged();
					}
					RaisePropertyChanged(() => Deleted);
				}
			}
		}
		public string EpdId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.EpdId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnEpdIdChanging(ref value);
					if (!object.Equals(base.Entity.EpdId, value))
					{
						base.Entity.EpdId = value;
						base.AddConditionalIsDirty();
						OnEpdIdChanged();
					}
					RaisePropertyChanged(() => EpdId);
				}
			}
		}
		public string LpdId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.LpdId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnLpdIdChanging(ref value);
					if (!object.Equals(base.Entity.LpdId, value))
					{
						base.Entity.LpdId = value;
						base.AddConditionalIsDirty();
						OnLpdIdChanged();
					}
					RaisePropertyChanged(() => LpdId);
				}
			}
		}
		public int? ParameterCount
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParameterCount;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParameterCountChanging(ref value);
					// A null count and 0 differ here, so setting 0 on an empty count stores it and
					// marks the wrapper dirty.
					if (!object.Equals(base.Entity.ParameterCount, value))
					{
						base.Entity.ParameterCount = value;
						base.AddConditionalIsDirty();
						OnParameterCountChanged();
					}
					RaisePropertyChanged(() => ParameterCount);
				}
			}
		}
		public decimal? ParameterValue
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParameterValue;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParameterValueChanging(ref value);
					if (!object.Equals(base.Entity.ParameterValue, value))
					{
						base.Entity.ParameterValue = value;
						base.AddConditionalIsDirty();
						OnParameterValueChanged();
					}
					RaisePropertyChanged(() => ParameterValue);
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
		public string TalIdEngineParameter
		{
			get
			{
				return base.Entity == null ? null : base.Entity.TalIdEngineParameter;
			}
			set
			{
				if (base.Entity != null)
				{
					OnTalIdEngineParameterChanging(ref value);
					if (!object.Equals(base.Entity.TalIdEngineParameter, value))
					{
						base.Entity.TalIdEngineParameter = value;
						base.AddConditionalIsDirty();
						OnTalIdEngineParameterChanged();
					}
					RaisePropertyChanged(() => TalIdEngineParameter);
				}
			}
		}
		/// <summary>
		/// Hooks left unimplemented are removed by the compiler together with every call to them.
		/// </summary>
		partial void OnDeletedChanging(ref bool? value);
		partial void OnDeletedChanged();
		partial void OnEpdIdChanging(ref string value);
		partial void OnEpdIdChanged();
		partial void OnLpdIdChanging(ref string value);
		partial void OnLpdIdChanged();
		partial void OnParameterCountChanging(ref int? value);
		partial void OnParameterCountChanged();
		partial void OnParameterValueChanging(ref decimal? value);
		partial void OnParameterValueChanged();
		partial void OnPtrIdChanging(ref string value);
		partial void OnPtrIdChanged();
		partial void OnTalIdEngineParameterChanging(ref string value);
		partial void OnTalIdEngineParameterChanged();
	}
}
