#region Directives

using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region WorkAndRestViewModel

	/// <summary>
	/// Wraps a WorkAndRest entity and exposes four dashboard tiles. All tiles share ActionMethod as
	/// their click handler, so a receiver tells them apart only by each tile's Type.
	/// </summary>
	public class WorkAndRestViewModel : BaseEntityWrapper<WorkAndRest>
	{
		/// <summary>
		/// The tiles hold ActionMethod rather than this delegate, so it can be assigned or replaced
		/// after construction. While it is null, clicks do nothing.
		/// </summary>
		public Action<LandingPageDetails> ActionCommandMethod;

		public LandingPageDetails NotSubmitted { get; set; }
		public LandingPageDetails Alert { get; set; }
		public LandingPageDetails UnsyncedCrew { get; set; }
		public LandingPageDetails SignOffDateLapsed { get; set; }

		public void ActionMethod(LandingPageDetails details)
		{
			// Clicks that arrive before a handler is assigned, or after Cleanup, are ignored
			// instead of throwing.
			ActionCommandMethod?.Invoke(details);
		}

		public override void Cleanup()
		{
			if (ActionCommandMethod != null)
			{
				// The handler is cleared before the tiles, so any click raised during teardown
				// goes nowhere.
				ActionCommandMethod = null;
			}

			if (NotSubmitted != null)
			{
				NotSubmitted.Cleanup();
				NotSubmitted = null;
			}

			if (Alert != null)
			{
				Alert.Cleanup();
				Alert = null;
			}

			if (UnsyncedCrew != null)
			{
				UnsyncedCrew.Cleanup();
				UnsyncedCrew = null;
			}

			if (SignOffDateLapsed != null)
			{
				SignOffDateLapsed.Cleanup();
				SignOffDateLapsed = null;
			}
			
		}

		#region Properties
		/// <summary>
		/// Sets and gets the NotSubmittedCount property.
		/// </summary>
		public Int32 NotSubmittedCount
		{
			// Reads as 0 when there is no entity. Writes without an entity are dropped and raise
			// no notification.
			get { return Entity != null ? Entity.NotSubmittedCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.NotSubmittedCount, value))
					{
						Entity.NotSubmittedCount = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged. Only dirty marking depends on a
					// real change.
					RaisePropertyChanged(() => NotSubmittedCount);
				}
			}
		}

		/// <summary>
		/// Sets and gets the AlertCount property.
		/// </summary>
		public Int32 AlertCount
		{
			get { return Entity != null ? Entity.AlertCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AlertCount, value))
					{
						Entity.AlertCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AlertCount);
				}
			}
		}

		/// <summary>
		/// Sets and gets the UnsyncedCount property.
		/// </summary>
		public Int32 UnsyncedCount
		{
			get { return Entity != null ? Entity.UnsyncedCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UnsyncedCount, value))
					{
						Entity.UnsyncedCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UnsyncedCount);
				}
			}
		}

		

		/// <summary>
		/// Sets and gets the SignOffLapsedCount property.
		/// </summary>
		public Int32 SignOffLapsedCount
		{
			get { return Entity != null ? Entity.SignOffLapsedCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SignOffLapsedCount, value))
					{
						Entity.SignOffLapsedCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SignOffLapsedCount);
				}
			}
		}

		#endregion


		#region Constructors

		public WorkAndRestViewModel(WorkAndRest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public WorkAndRestViewModel(WorkAndRest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public WorkAndRestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		public WorkAndRestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new WorkAndRest(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Does not build the tiles, so they stay null. Cleanup tolerates that.
		/// </summary>
		public WorkAndRestViewModel()
		{
		}

		#endregion

		#region On Initiliased

		void OnInitialised()
		{
			// Each tile's ValueData is a copy of the count at construction. For example, if
			// NotSubmittedCount is 3 here, the tile keeps showing 3 even after the property is
			// later set to 5.
			NotSubmitted = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(NotSubmittedCount),
				CommandData = ActionMethod,
				Type = WorkAndRestCrewCount.NotSubmitted

			};
			Alert = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(AlertCount),
				CommandData = ActionMethod,
				Type = WorkAndRestCrewCount.Alert

			};
			UnsyncedCrew = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(UnsyncedCount),
				CommandData = ActionMethod,
				Type = WorkAndRestCrewCount.UnsyncedCrew,
			};
			SignOffDateLapsed = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(SignOffLapsedCount),
				CommandData = ActionMethod,
				Type = WorkAndRestCrewCount.SignOffDateLapsed,
			};
		}

		#endregion

	}

	#endregion

}
