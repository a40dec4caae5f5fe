/*
 * Wraps a WorkAndRest entity for a dashboard and exposes four counts. Each count writes to Entity
 * and calls AddConditionalIsDirty only on a real change, and it raises PropertyChanged whenever an
 * entity is present. Four LandingPageDetails properties sit beside them on the view model itself.
 * Constructors that take a context run OnInitialised after the base wrapper is built.
 */
#region Directives

using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region WorkAndRestViewModel

	public partial class WorkAndRestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.WorkAndRest>
	{

		/// <summary>
		/// Plain auto-properties: they are not stored on Entity and raise no change notification
		/// when replaced.
		/// </summary>
		public LandingPageDetails NotSubmitted { get; set; }
		public LandingPageDetails Alert { get; set; }
		public LandingPageDetails UnsyncedCrew { get; set; }
		public LandingPageDetails SignOffDateLapsed { get; set; }

		#region Properties
		/// <summary>
		/// Sets and gets the NotSubmittedCount property.
		/// </summary>
		public Int32 NotSubmittedCount
		{
			// Reads 0 while no entity is wrapped, and the setter then does nothing.
			get { return Entity != null ? Entity.NotSubmittedCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					// The Int32 values are boxed and compared by value, so setting 5 over 5 leaves
					// the entity and dirty state alone but still notifies below.
					if (!object.Equals(Entity.NotSubmittedCount, value))
					{
						Entity.NotSubmittedCount = value;
						AddConditionalIsDirty();
					}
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

		/// <summary>
		/// Defaults isStartMarkingDirty to true through the three-argument overload.
		/// </summary>
		public WorkAndRestViewModel(EvraTo.Contracts.Custom.VesselDashboard.WorkAndRest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public WorkAndRestViewModel(EvraTo.Contracts.Custom.VesselDashboard.WorkAndRest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public WorkAndRestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a freshly constructed WorkAndRest; the third base argument is true here and false
		/// when an existing entity is passed.
		/// </summary>
		public WorkAndRestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.VesselDashboard.WorkAndRest(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Neither supplies an entity nor runs OnInitialised, so the counts read as 0 and ignore
		/// sets until Entity is assigned elsewhere.
		/// </summary>
		public WorkAndRestViewModel()
		{
		}

		#endregion
		#region On Initiliased

		#endregion

	}

	#endregion

}
