/*
 * Wraps the dimension and tonnage part of a vessel planning record as nullable decimals for
 * binding. Each property reads from the entity and writes through to it only when the value
 * changes, marking the wrapper dirty in that case. While an entity exists, PropertyChanged is
 * raised on every write. Partial Changing and Changed hooks surround every write. Of the three
 * constructors, only the one taking isStartMarkingDirty calls OnCreated and OnInitialised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Seemp
{
	public partial class SeempPlanningVesselDimensionDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails>
	{
		#region Wrapped properties.
		/// <summary>
		/// A null entity reads as null and makes the setter a no-op. object.Equals on the boxed
		/// decimals compares numeric value. An entity holding 120.5 and a new value of 120.50 count
		/// as equal, so there is no dirty mark and the stored scale stays as before, though
		/// PropertyChanged still fires.
		/// </summary>
		public  System.Decimal? LengthOverall
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.LengthOverall; }

			set
			{
				if (Entity != null)
				{
					// The hook may change value before it is compared and stored; the Changed hook
					// runs only after a real change and after the dirty mark.
					OnLengthOverallChanging(ref value);
					if (!object.Equals(Entity.LengthOverall, value))
					{
						Entity.LengthOverall = value;
						AddConditionalIsDirty();
						OnLengthOverallChanged();
					}	
					RaisePropertyChanged(() => LengthOverall);
				}
			}
		}

		public  System.Decimal? LengthBP
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.LengthBP; }

			set
			{
				if (Entity != null)
				{
					OnLengthBPChanging(ref value);
					if (!object.Equals(Entity.LengthBP, value))
					{
						Entity.LengthBP = value;
						AddConditionalIsDirty();
						OnLengthBPChanged();
					}	
					RaisePropertyChanged(() => LengthBP);
				}
			}
		}

		public  System.Decimal? Breadth
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.Breadth; }

			set
			{
				if (Entity != null)
				{
					OnBreadthChanging(ref value);
					if (!object.Equals(Entity.Breadth, value))
					{
						Entity.Breadth = value;
						AddConditionalIsDirty();
						OnBreadthChanged();
					}	
					RaisePropertyChanged(() => Breadth);
				}
			}
		}

		public  System.Decimal? MouldedDepth
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.MouldedDepth; }

			set
			{
				if (Entity != null)
				{
					OnMouldedDepthChanging(ref value);
					if (!object.Equals(Entity.MouldedDepth, value))
					{
						Entity.MouldedDepth = value;
						AddConditionalIsDirty();
						OnMouldedDepthChanged();
					}	
					RaisePropertyChanged(() => MouldedDepth);
				}
			}
		}

		public  System.Decimal? GrossTonnage
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.GrossTonnage; }

			set
			{
				if (Entity != null)
				{
					OnGrossTonnageChanging(ref value);
					if (!object.Equals(Entity.GrossTonnage, value))
					{
						Entity.GrossTonnage = value;
						AddConditionalIsDirty();
						OnGrossTonnageChanged();
					}	
					RaisePropertyChanged(() => GrossTonnage);
				}
			}
		}

		public  System.Decimal? NetTonnage
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.NetTonnage; }

			set
			{
				if (Entity != null)
				{
					OnNetTonnageChanging(ref value);
					if (!object.Equals(Entity.NetTonnage, value))
					{
						Entity.NetTonnage = value;
						AddConditionalIsDirty();
						OnNetTonnageChanged();
					}	
					RaisePropertyChanged(() => NetTonnage);
				}
			}
		}

		public  System.Decimal? DeadweightTonnage
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.DeadweightTonnage; }

			set
			{
				if (Entity != null)
				{
					OnDeadweightTonnageChanging(ref value);
					if (!object.Equals(Entity.DeadweightTonnage, value))
					{
						Entity.DeadweightTonnage = value;
						AddConditionalIsDirty();
						OnDeadweightTonnageChanged();
					}	
					RaisePropertyChanged(() => DeadweightTonnage);
				}
			}
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Builds on a new dimension entity with the caller's dirty-marking choice, then runs
		/// OnCreated and OnInitialised in that order.
		/// </summary>
		public SeempPlanningVesselDimensionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails(), context, true, isStartMarkingDirty, true)
		{
            OnCreated();
			OnInitialised();
		}
		#endregion

		/// <summary>
		/// Each Changing hook receives the incoming value by ref so an implementation can adjust
		/// it; unimplemented hooks cost nothing because the compiler drops their calls.
		/// </summary>
		partial void OnLengthOverallChanging(ref System.Decimal? value);
		partial void OnLengthOverallChanged();
		partial void OnLengthBPChanging(ref System.Decimal? value);
		partial void OnLengthBPChanged();
		partial void OnBreadthChanging(ref System.Decimal? value);
		partial void OnBreadthChanged();
		partial void OnMouldedDepthChanging(ref System.Decimal? value);
		partial void OnMouldedDepthChanged();
		partial void OnGrossTonnageChanging(ref System.Decimal? value);
		partial void OnGrossTonnageChanged();
		partial void OnNetTonnageChanging(ref System.Decimal? value);
		partial void OnNetTonnageChanged();
		partial void OnDeadweightTonnageChanging(ref System.Decimal? value);
		partial void OnDeadweightTonnageChanged();

		/// <summary>
		/// Used by the parent vessel details wrapper when a dimension entity already exists. It
		/// passes only entity and context to the base and runs no initialisation hooks.
		/// </summary>
		public SeempPlanningVesselDimensionDetailsViewModel(EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails entity, INavigationContext context)
			: base(entity, context)
		{
		}

		/// <summary>
		/// Used by the parent when no dimension entity exists. The wrapper owns a new entity and,
		/// unlike the two-argument overload with isStartMarkingDirty, calls neither OnCreated nor
		/// OnInitialised.
		/// </summary>
		public SeempPlanningVesselDimensionDetailsViewModel(INavigationContext context)
			: base(new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails(), context, true)
		{
		}
	}
}
