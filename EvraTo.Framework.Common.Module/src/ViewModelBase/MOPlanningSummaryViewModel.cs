/*
 * Wraps an MOPlanningSummary so its fourteen int counts can be bound: vessel, team size, crew on
 * board or on shore, proposed, accepted, approved, released and the NAN-related counts. Each
 * property reads and writes the wrapped Entity. A missing entity reads as 0, and writes to it are
 * ignored. Setters call AddConditionalIsDirty only when the count changes, then raise notification
 * on every assignment. The two constructors differ only in the options they pass to
 * BaseEntityWrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields and derives no totals. Every value shown comes straight from Entity.
    /// </summary>
    public class MOPlanningSummaryViewModel : BaseEntityWrapper<MOPlanningSummary>
    {
        #region Properties

        /// <summary>
        /// To access "MO.PlanningSummary.AcceptedCount" property
        /// </summary>
        public int AcceptedCount
		{
		    // Counts here are non-nullable, so a missing entity and a real count of zero both read
		    // as 0.
		    get { return Entity != null ? Entity.AcceptedCount : 0; }
		    set
				{
					// With no entity, the write and its notification are both skipped.
					if (Entity != null)
					{
						// Object.Equals compares the boxed ints by value, so assigning 5 over 5 is
						// not treated as a change.
						if (!Object.Equals(Entity.AcceptedCount, value))
						{
							Entity.AcceptedCount = value;
							// Only real changes reach this call, so re-binding the same numbers
							// never marks the wrapper.
							AddConditionalIsDirty();
						}
						// Raised even when the value is unchanged, which makes bindings refresh on
						// every assignment.
						RaisePropertyChanged(() => AcceptedCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.AwaitingAcceptanceCount" property
		/// </summary>
		public int AwaitingAcceptanceCount
		{
		    get { return Entity != null ? Entity.AwaitingAcceptanceCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.AwaitingAcceptanceCount, value))
						{
							Entity.AwaitingAcceptanceCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => AwaitingAcceptanceCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.CrewInCellCount" property
		/// </summary>
		public int CrewInCellCount
		{
		    get { return Entity != null ? Entity.CrewInCellCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.CrewInCellCount, value))
						{
							Entity.CrewInCellCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CrewInCellCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.CrewOnBoardCount" property
		/// </summary>
		public int CrewOnBoardCount
		{
		    get { return Entity != null ? Entity.CrewOnBoardCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.CrewOnBoardCount, value))
						{
							Entity.CrewOnBoardCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CrewOnBoardCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.CrewOnShoreCount" property
		/// </summary>
		public int CrewOnShoreCount
		{
		    get { return Entity != null ? Entity.CrewOnShoreCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.CrewOnShoreCount, value))
						{
							Entity.CrewOnShoreCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CrewOnShoreCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.DueToExpiredNANAwaitingCount" property
		/// </summary>
		public int DueToExpiredNANAwaitingCount
		{
		    get { return Entity != null ? Entity.DueToExpiredNANAwaitingCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.DueToExpiredNANAwaitingCount, value))
						{
							Entity.DueToExpiredNANAwaitingCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => DueToExpiredNANAwaitingCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.ExpiredNANAwaitingCount" property
		/// </summary>
		public int ExpiredNANAwaitingCount
		{
		    get { return Entity != null ? Entity.ExpiredNANAwaitingCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.ExpiredNANAwaitingCount, value))
						{
							Entity.ExpiredNANAwaitingCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => ExpiredNANAwaitingCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.NANAwaitingCount" property
		/// </summary>
		public int NANAwaitingCount
		{
		    get { return Entity != null ? Entity.NANAwaitingCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.NANAwaitingCount, value))
						{
							Entity.NANAwaitingCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => NANAwaitingCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.ProposedCrewCount" property
		/// </summary>
		public int ProposedCrewCount
		{
		    get { return Entity != null ? Entity.ProposedCrewCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.ProposedCrewCount, value))
						{
							Entity.ProposedCrewCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => ProposedCrewCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.ReleaseCrewCount" property
		/// </summary>
		public int ReleaseCrewCount
		{
		    get { return Entity != null ? Entity.ReleaseCrewCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.ReleaseCrewCount, value))
						{
							Entity.ReleaseCrewCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => ReleaseCrewCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.TeamSizeCount" property
		/// </summary>
		public int TeamSizeCount
		{
		    // Same guard, compare, mark and notify sequence as AcceptedCount.
		    get { return Entity != null ? Entity.TeamSizeCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.TeamSizeCount, value))
						{
							Entity.TeamSizeCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => TeamSizeCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.TotalNANCount" property
		/// </summary>
		public int TotalNANCount
		{
		    get { return Entity != null ? Entity.TotalNANCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.TotalNANCount, value))
						{
							Entity.TotalNANCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => TotalNANCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.PlanningSummary.VesselCount" property
		/// </summary>
		public int VesselCount
		{
		    get { return Entity != null ? Entity.VesselCount : 0; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.VesselCount, value))
						{
							Entity.VesselCount = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => VesselCount);
					}
				}
        }
        /// <summary>
        /// To access "MO.PlanningSummary.ApprovedCrewCount" property
        /// </summary>
        public int ApprovedCrewCount
        {
            // Follows the same pattern as the counts above: 0 without an entity, marked only on
            // change, notified on every assignment.
            get { return Entity != null ? Entity.ApprovedCrewCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApprovedCrewCount, value))
                    {
                        Entity.ApprovedCrewCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedCrewCount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the two-argument base constructor, so the base's default options apply.
        /// </summary>
        public MOPlanningSummaryViewModel(MOPlanningSummary entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Passes false as the first base flag and forwards isStartMarkingDirty, with true as the
        /// last flag. The manning factor and overdue contract constructors pass true as their first
        /// flag.
        /// </summary>
        public MOPlanningSummaryViewModel(MOPlanningSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
