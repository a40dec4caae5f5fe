/*
 * Exposes the fields of an OptimiserRequestHeaderDetail entity as bindable properties for a WPF
 * view. Each property reads straight from the wrapped Entity, supplied by the base wrapper, and
 * holds no copy of its own. Each setter writes through to Entity, calls AddConditionalIsDirty only
 * when the value actually differs, and then raises a property-changed notification. When Entity is
 * null, getters return null or the type default, and setters do nothing at all.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All state lives in the wrapped Entity, so replacing Entity changes every property value at
    /// once without any setter running.
    /// </summary>
    public class OptimiserRequestHeaderDetailViewModel : BaseEntityWrapper<OptimiserRequestHeaderDetail>
    {

        #region Properties

		/// <summary>
		/// Sets and gets the RequestId.
		/// </summary>
		public string RequestId
		{
			// With no Entity the binding sees null rather than an exception.
			get => Entity?.RequestId;
			set
			{
				// A null Entity makes the assignment a silent no-op: the value is dropped and no
				// change notification is raised.
				if (Entity != null)
				{
					// object.Equals handles null on either side, so assigning null over null
					// counts as unchanged and leaves the dirty state alone.
					if (!object.Equals(Entity.RequestId, value))
					{
						Entity.RequestId = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, so a binding that re-assigns the
					// same text is still refreshed.
					RaisePropertyChanged(() => RequestId);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RequestNumber.
		/// </summary>
		public string RequestNumber
		{
			get => Entity?.RequestNumber;
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RequestNumber, value))
					{
						Entity.RequestNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequestNumber);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RunType.
		/// </summary>
		public int RunType
		{
			// The nullable result falls back to 0 when Entity is null, so a missing entity and a
			// real RunType of 0 look the same to callers.
			get => Entity?.RunType ?? default(int);
			set
			{
				if (Entity != null)
				{
					// Both ints are boxed and compared by value, so setting 3 over an existing 3
					// skips the dirty call but still notifies.
					if (!object.Equals(Entity.RunType, value))
					{
						Entity.RunType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RunType);
				}
			}
		}


		/// <summary>
		/// Sets and gets the SolveType.
		/// </summary>
		public int SolveType
		{
			get => Entity?.SolveType ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SolveType, value))
					{
						Entity.SolveType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SolveType);
				}
			}
		}


		/// <summary>
		/// Sets and gets the UserId.
		/// </summary>
		public string UserId
		{
			// Same null-Entity pattern as RequestId: no Entity gives null.
			get => Entity?.UserId;
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserId, value))
					{
						Entity.UserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserId);
				}
			}
		}


		/// <summary>
		/// Sets and gets the UserDisplayName.
		/// </summary>
		public string UserDisplayName
		{
			get => Entity?.UserDisplayName;
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserDisplayName, value))
					{
						Entity.UserDisplayName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserDisplayName);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RequestDate.
		/// </summary>
		public DateTime RequestDate
		{
			// With no Entity this yields DateTime.MinValue, which a view may show as a real date.
			get => Entity?.RequestDate ?? default(DateTime);
			set
			{
				if (Entity != null)
				{
					// DateTime equality compares ticks only, so a value that differs from the
					// stored one only in Kind is treated as unchanged and is not written.
					if (!object.Equals(Entity.RequestDate, value))
					{
						Entity.RequestDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequestDate);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RequestStatusId.
		/// </summary>
		public string RequestStatusId
		{
			// Id and description are separate fields, and setting one never updates the other, so
			// a caller changing status must set both.
			get => Entity?.RequestStatusId;
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RequestStatusId, value))
					{
						Entity.RequestStatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequestStatusId);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RequestStatusDescription.
		/// </summary>
		public string RequestStatusDescription
		{
			get => Entity?.RequestStatusDescription;
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RequestStatusDescription, value))
					{
						Entity.RequestStatusDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequestStatusDescription);
				}
			}
		}


		/// <summary>
		/// Sets and gets the VesselSummaryCount.
		/// </summary>
		public int VesselSummaryCount
		{
			// No range check is applied, so negative counts are stored as given; a missing Entity
			// reads as 0.
			get => Entity?.VesselSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselSummaryCount, value))
					{
						Entity.VesselSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselSummaryCount);
				}
			}
		}


		/// <summary>
		/// Sets and gets the BerthSummaryCount.
		/// </summary>
		public int BerthSummaryCount
		{
			get => Entity?.BerthSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.BerthSummaryCount, value))
					{
						Entity.BerthSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BerthSummaryCount);
				}
			}
		}


		/// <summary>
		/// Sets and gets the CrewSummaryCount.
		/// </summary>
		public int CrewSummaryCount
		{
			get => Entity?.CrewSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewSummaryCount, value))
					{
						Entity.CrewSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewSummaryCount);
				}
			}
		}


		/// <summary>
		/// Sets and gets the SlotSummaryCount.
		/// </summary>
		public int SlotSummaryCount
		{
			get => Entity?.SlotSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SlotSummaryCount, value))
					{
						Entity.SlotSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SlotSummaryCount);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RelieverSummaryCount.
		/// </summary>
		public int RelieverSummaryCount
		{
			// Follows the same compare, write, mark-dirty, notify order as the other counts.
			get => Entity?.RelieverSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RelieverSummaryCount, value))
					{
						Entity.RelieverSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RelieverSummaryCount);
				}
			}
		}


		/// <summary>
		/// Sets and gets the RecruitmentSummaryCount.
		/// </summary>
		public int RecruitmentSummaryCount
		{
			// Last of the summary counts; with no Entity it reads 0 and ignores assignments.
			get => Entity?.RecruitmentSummaryCount ?? default(int);
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RecruitmentSummaryCount, value))
					{
						Entity.RecruitmentSummaryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecruitmentSummaryCount);
				}
			}
		}



        #endregion
    }
}
