/*
 * Presents a DefectManager entity's defect counters to bindings. Each counter is a property that
 * reads and writes straight through to the entity, and the class adds six LandingPageDetails slots
 * plus a forwarding callback for tile actions. Every counter setter follows the same sequence: a
 * Changing hook that may rewrite the value, then an equality check. On a real change it writes the
 * entity, calls AddConditionalIsDirty and runs a Changed hook, and in every case it then raises a
 * change notification. The constructor wraps a fresh entity, and Cleanup tears down the slots and
 * the callback before handing over to the base wrapper.
 */
using System;

using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
	public partial class DefectManagerViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.DefectManager>
	{
		/// <summary>
		/// Handler that ActionMethod forwards to; while it is null, actions are ignored. Cleanup
		/// clears it so the view model stops holding a reference to the handler's target.
		/// </summary>
		public Action<LandingPageDetails> ActionCommandMethod;
		#region Observable Properties
		//Codegen Ignore Comment for DueCount
		public Int32 DueCount
		{
			// With no entity wrapped, the getter reports 0 and the setter drops the value
			// silently, without raising a notification.
			get { return Entity == null ? default(Int32) : Entity.DueCount; }
			set
			{
				if (Entity != null)
				{
					// The hook receives the value by ref, so an implementation can adjust it
					// before it is compared; with no implementation C# drops the call.
					OnDueCountChanging(ref value);
					// Assigning the same number again skips the entity write, dirty marking and
					// Changed hook; for example, setting 5 over 5 only raises the notification
					// below.
					if (!Equals(Entity.DueCount, value))
					{
						Entity.DueCount = value;
						AddConditionalIsDirty();
						OnDueCountChanged();
					}
					// Raised even when the value was unchanged, so bindings refresh on every
					// assignment while an entity is present.
					RaisePropertyChanged(() => DueCount);
				}
			}
		}
		//Codegen Ignore Comment for OverdueCount
		public Int32 OverdueCount
		{
			get { return Entity == null ? default(Int32) : Entity.OverdueCount; }
			set
			{
				if (Entity != null)
				{
					OnOverdueCountChanging(ref value);
					if (!Equals(Entity.OverdueCount, value))
					{
						Entity.OverdueCount = value;
						AddConditionalIsDirty();
						OnOverdueCountChanged();
					}
					RaisePropertyChanged(() => OverdueCount);
				}
			}
		}
		//Codegen Ignore Comment for TechnicalOpenDefectCount
		public Int32 TechnicalOpenDefectCount
		{
			get { return Entity == null ? default(Int32) : Entity.TechnicalOpenDefectCount; }
			set
			{
				if (Entity != null)
				{
					OnTechnicalOpenDefectCountChanging(ref value);
					if (!Equals(Entity.TechnicalOpenDefectCount, value))
					{
						Entity.TechnicalOpenDefectCount = value;
						AddConditionalIsDirty();
						OnTechnicalOpenDefectCountChanged();
					}
					RaisePropertyChanged(() => TechnicalOpenDefectCount);
				}
			}
		}
		//Codegen Ignore Comment for TechnicalClosedDefectCount
		public Int32 TechnicalClosedDefectCount
		{
			get { return Entity == null ? default(Int32) : Entity.TechnicalClosedDefectCount; }
			set
			{
				if (Entity != null)
				{
					OnTechnicalClosedDefectCountChanging(ref value);
					if (!Equals(Entity.TechnicalClosedDefectCount, value))
					{
						Entity.TechnicalClosedDefectCount = value;
						AddConditionalIsDirty();
						OnTechnicalClosedDefectCountChanged();
					}
					RaisePropertyChanged(() => TechnicalClosedDefectCount);
				}
			}
		}
		//Codegen Ignore Comment for OffHireRequiredCount
		public Int32 OffHireRequiredCount
		{
			get { return Entity == null ? default(Int32) : Entity.OffHireRequiredCount; }
			set
			{
				if (Entity != null)
				{
					OnOffHireRequiredCountChanging(ref value);
					if (!Equals(Entity.OffHireRequiredCount, value))
					{
						Entity.OffHireRequiredCount = value;
						AddConditionalIsDirty();
						OnOffHireRequiredCountChanged();
					}
					RaisePropertyChanged(() => OffHireRequiredCount);
				}
			}
		}
		//Codegen Ignore Comment for DefectWithOpenOrderCount
		public Int32 DefectWithOpenOrderCount
		{
			get { return Entity == null ? default(Int32) : Entity.DefectWithOpenOrderCount; }
			set
			{
				if (Entity != null)
				{
					OnDefectWithOpenOrderCountChanging(ref value);
					if (!Equals(Entity.DefectWithOpenOrderCount, value))
					{
						Entity.DefectWithOpenOrderCount = value;
						AddConditionalIsDirty();
						OnDefectWithOpenOrderCountChanged();
					}
					RaisePropertyChanged(() => DefectWithOpenOrderCount);
				}
			}
		}
		//Codegen Ignore Comment for DueInSevenDaysCount
		public Int32 DueInSevenDaysCount
		{
			get { return Entity == null ? default(Int32) : Entity.DueInSevenDaysCount; }
			set
			{
				if (Entity != null)
				{
					OnDueInSevenDaysCountChanging(ref value);
					if (!Equals(Entity.DueInSevenDaysCount, value))
					{
						Entity.DueInSevenDaysCount = value;
						AddConditionalIsDirty();
						OnDueInSevenDaysCountChanged();
					}
					RaisePropertyChanged(() => DueInSevenDaysCount);
				}
			}
		}
		//Codegen Ignore Comment for CountType
		public DefectManagerCountType CountType
		{
			// Same pass-through pattern as the counters, but for an enum; with no entity the
			// getter returns the enum's zero value.
			get { return Entity == null ? default(DefectManagerCountType) : Entity.CountType; }
			set
			{
				if (Entity != null)
				{
					OnCountTypeChanging(ref value);
					if (!Equals(Entity.CountType, value))
					{
						Entity.CountType = value;
						AddConditionalIsDirty();
						OnCountTypeChanged();
					}
					RaisePropertyChanged(() => CountType);
				}
			}
		}
		//Codegen Ignore Comment for NewReportedInThirtyDaysCount
		public Int32 NewReportedInThirtyDaysCount
		{
			get { return Entity == null ? default(Int32) : Entity.NewReportedInThirtyDaysCount; }
			set
			{
				if (Entity != null)
				{
					OnNewReportedInThirtyDaysCountChanging(ref value);
					if (!Equals(Entity.NewReportedInThirtyDaysCount, value))
					{
						Entity.NewReportedInThirtyDaysCount = value;
						AddConditionalIsDirty();
						OnNewReportedInThirtyDaysCountChanged();
					}
					RaisePropertyChanged(() => NewReportedInThirtyDaysCount);
				}
			}
		}
		//Codegen Ignore Comment for OpenCount
		public Int32 OpenCount
		{
			get { return Entity == null ? default(Int32) : Entity.OpenCount; }
			set
			{
				if (Entity != null)
				{
					OnOpenCountChanging(ref value);
					if (!Equals(Entity.OpenCount, value))
					{
						Entity.OpenCount = value;
						AddConditionalIsDirty();
						OnOpenCountChanged();
					}
					RaisePropertyChanged(() => OpenCount);
				}
			}
		}
		//Codegen Ignore Comment for DueInThirtyDaysCount
		public Int32 DueInThirtyDaysCount
		{
			get { return Entity == null ? default(Int32) : Entity.DueInThirtyDaysCount; }
			set
			{
				if (Entity != null)
				{
					OnDueInThirtyDaysCountChanging(ref value);
					if (!Equals(Entity.DueInThirtyDaysCount, value))
					{
						Entity.DueInThirtyDaysCount = value;
						AddConditionalIsDirty();
						OnDueInThirtyDaysCountChanged();
					}
					RaisePropertyChanged(() => DueInThirtyDaysCount);
				}
			}
		}
		#endregion



		/// <summary>
		/// Always wraps a newly created DefectManager, so every counter starts at its entity
		/// default until set; the caller only chooses isStartMarkingDirty.
		/// </summary>
		public DefectManagerViewModel(INavigationContext context, bool isStartMarkingDirty)
						: base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.DefectManager(), context, true, isStartMarkingDirty)
		{

			// OnCreated runs before OnInitialised, and both run after the base wrapper has
			// received the new entity.
			OnCreated();

			OnInitialised();
		}

		/// <summary>
		/// Gives tiles and bindings a fixed method to call, so the real handler can be attached or
		/// swapped in ActionCommandMethod later; with no handler the call does nothing.
		/// </summary>
		public void ActionMethod(LandingPageDetails details)
		{
			if (ActionCommandMethod != null)
			{
				ActionCommandMethod(details);
			}
		}

		/// <summary>
		/// Each slot is cleaned up before its reference is dropped, and base.Cleanup runs last so
		/// the wrapper is torn down only after everything this class holds.
		/// </summary>
		public override void Cleanup()
		{
			if (ActionCommandMethod != null)
			{
				ActionCommandMethod = null;
			}
			// The slots are filled from outside through their public setters, so any of them may
			// be null here; the null checks let Cleanup run on a partly filled view model.
			if (Due != null)
			{
				Due.Cleanup();
				Due = null;
			}
			if (Overdue != null)
			{
				Overdue.Cleanup();
				Overdue = null;
			}
			if (OpenDefect != null)
			{
				OpenDefect.Cleanup();
				OpenDefect = null;
			}
			if (ClosedDefect != null)
			{
				ClosedDefect.Cleanup();
				ClosedDefect = null;
			}
			if (OffHireRequired != null)
			{
				OffHireRequired.Cleanup();
				OffHireRequired = null;
			}
			if (DefectWithOpenOrder != null)
			{
				DefectWithOpenOrder.Cleanup();
				DefectWithOpenOrder = null;
			}

			base.Cleanup();
		}
		/// <summary>
		/// Hooks called by the counter setters above; each Changing hook takes the value by ref and
		/// may change it, and any hook left unimplemented is dropped together with its calls.
		/// </summary>
		partial void OnDueCountChanging(ref Int32 value);
		partial void OnDueCountChanged();
		partial void OnOverdueCountChanging(ref Int32 value);
		partial void OnOverdueCountChanged();
		partial void OnTechnicalOpenDefectCountChanging(ref Int32 value);
		partial void OnTechnicalOpenDefectCountChanged();
		partial void OnTechnicalClosedDefectCountChanging(ref Int32 value);
		partial void OnTechnicalClosedDefectCountChanged();
		partial void OnOffHireRequiredCountChanging(ref Int32 value);
		partial void OnOffHireRequiredCountChanged();
		partial void OnDefectWithOpenOrderCountChanging(ref Int32 value);
		partial void OnDefectWithOpenOrderCountChanged();
		partial void OnDueInSevenDaysCountChanging(ref Int32 value);
		partial void OnDueInSevenDaysCountChanged();
		partial void OnCountTypeChanging(ref DefectManagerCountType value);
		partial void OnCountTypeChanged();
		partial void OnNewReportedInThirtyDaysCountChanging(ref Int32 value);
		partial void OnNewReportedInThirtyDaysCountChanged();
		partial void OnOpenCountChanging(ref Int32 value);
		partial void OnOpenCountChanged();
		partial void OnDueInThirtyDaysCountChanging(ref Int32 value);
		partial void OnDueInThirtyDaysCountChanged();

		/// <summary>
		/// Backing field for Due; unlike the counters, these slots live only on the view model:
		/// their setters do not write to the entity or call AddConditionalIsDirty.
		/// </summary>
		private LandingPageDetails _due;

		/// <summary>
		/// The setter notifies on every assignment, including when the same instance is assigned
		/// again.
		/// </summary>
		public LandingPageDetails Due
		{
			get { return _due; }
			set
			{
				_due = value;
				RaisePropertyChanged(() => Due);
			}
		}

		private LandingPageDetails _overdue;

		public LandingPageDetails Overdue
		{
			get { return _overdue; }
			set
			{
				_overdue = value;
				RaisePropertyChanged(() => Overdue);
			}
		}

		private LandingPageDetails _openDefect;

		public LandingPageDetails OpenDefect
		{
			get { return _openDefect; }
			set
			{
				_openDefect = value;
				RaisePropertyChanged(() => OpenDefect);
			}
		}

		private LandingPageDetails _closedDefect;

		public LandingPageDetails ClosedDefect
		{
			get { return _closedDefect; }
			set
			{
				_closedDefect = value;
				RaisePropertyChanged(() => ClosedDefect);
			}
		}

		private LandingPageDetails _offHireRequired;

		public LandingPageDetails OffHireRequired
		{
			get { return _offHireRequired; }
			set
			{
				_offHireRequired = value;
				RaisePropertyChanged(() => OffHireRequired);
			}
		}

		private LandingPageDetails _defectWithOpenOrder;

		public LandingPageDetails DefectWithOpenOrder
		{
			get { return _defectWithOpenOrder; }
			set
			{
				_defectWithOpenOrder = value;
				RaisePropertyChanged(() => DefectWithOpenOrder);
			}
		}

	}
}
