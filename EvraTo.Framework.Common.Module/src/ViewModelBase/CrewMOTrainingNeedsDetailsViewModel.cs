/*
 * Wraps a crew training-need record so that a view can bind to it. Each entity-backed property
 * forwards to the wrapped Entity and calls AddConditionalIsDirty only on a real change. It raises
 * a notification on every assignment, and it returns null or false and ignores writes while Entity
 * is null. The display name CrewFullName is held on the wrapper and is built by
 * SetMoTrainingNeedsDetails from surname and forename.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewMOTrainingNeedsDetailsViewModel : BaseEntityWrapper<CrewMOTrainingNeedsDetails>
	{
		#region Constructor

		/// <summary>
		/// Wraps a newly created, empty entity, passing true as the third base argument where the
		/// entity-taking constructor passes false; OnInitialised runs after the base constructor
		/// has set things up.
		/// </summary>
		public CrewMOTrainingNeedsDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new CrewMOTrainingNeedsDetails(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		#endregion

		#region OverriddenMethods

		/// <summary>
		/// Produces surname, comma, space, forename: "Reyes" and "Ana" give "Reyes, Ana". A null
		/// forename leaves "Reyes, " with a trailing space, and a null, empty or whitespace surname
		/// gives an empty string whatever the forename holds.
		/// </summary>
		void SetMoTrainingNeedsDetails()
		{
			CrewFullName = !String.IsNullOrWhiteSpace(SurName) ? SurName + ", " + ForeName : "";
		}
		#endregion

		#region Properties
		/// <summary>
		/// Backing field for CrewFullName, kept outside the wrapped entity, so it takes no part in
		/// dirty tracking.
		/// </summary>
		private string _crewFullName;
		/// <summary>
		/// The getter returns null without an Entity, and the setter then ignores the value
		/// entirely, raising no notification.
		/// </summary>
		public string CrewId
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrewId;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewId, value))
					{
						this.Entity.CrewId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewId);
				}
			}
		}

		public string ForeName
		{
			get
			{
				if (Entity != null)
					return this.Entity.ForeName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ForeName, value))
					{
						this.Entity.ForeName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ForeName);
				}
			}
		}

		public string SurName
		{
			get
			{
				if (Entity != null)
					return this.Entity.SurName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.SurName, value))
					{
						this.Entity.SurName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SurName);
				}
			}
		}

		public string TrainingNeedName
		{
			get
			{
				if (Entity != null)
					return this.Entity.TrainingNeedName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.TrainingNeedName, value))
					{
						this.Entity.TrainingNeedName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TrainingNeedName);
				}
			}
		}
		/// <summary>
		/// Nullable dates are compared by value through Object.Equals, so null over null or the
		/// same date and time again is not a change, while a date that differs only in its time of
		/// day is.
		/// </summary>
		public DateTime? DueDate
		{
			get
			{
				if (Entity != null)
					return this.Entity.DueDate;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.DueDate, value))
					{
						this.Entity.DueDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DueDate);
				}
			}
		}
		/// <summary>
		/// Has three states: null when unset or when there is no Entity, otherwise true or false.
		/// </summary>
		public Boolean? IsMandatory
		{
			get
			{
				if (Entity != null)
					return this.Entity.IsMandatory;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsMandatory, value))
					{
						this.Entity.IsMandatory = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsMandatory);
				}
			}
		}
		
		public DateTime? RaisedOnDate
		{
			get
			{
				if (Entity != null)
					return this.Entity.RaisedOnDate;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.RaisedOnDate, value))
					{
						this.Entity.RaisedOnDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RaisedOnDate);
				}
			}
		}

		/// <summary>
		/// Non-nullable, so the getter falls back to false when there is no Entity, which cannot be
		/// told apart from a stored false.
		/// </summary>
		public Boolean IsCrewLock
		{
			get
			{
				if (Entity != null)
					return this.Entity.IsCrewLock;
				return default(Boolean);
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsCrewLock, value))
					{
						this.Entity.IsCrewLock = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCrewLock);
				}
			}
		}

		/// <summary>
		/// Null both when the entity holds no status and when there is no Entity at all.
		/// </summary>
		public int? ValidationStatusId
		{
			get
			{
				if (Entity != null)
					return this.Entity.ValidationStatusId;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ValidationStatusId, value))
					{
						this.Entity.ValidationStatusId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ValidationStatusId);
				}
			}
		}


		public string ValidationStatusDescription
		{
			get
			{
				if (Entity != null)
					return this.Entity.ValidationStatusDescription;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ValidationStatusDescription, value))
					{
						this.Entity.ValidationStatusDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ValidationStatusDescription);
				}
			}
		}

		public string ValidationStatusColorCode
		{
			get
			{
				if (Entity != null)
					return this.Entity.ValidationStatusColorCode;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ValidationStatusColorCode, value))
					{
						this.Entity.ValidationStatusColorCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ValidationStatusColorCode);
				}
			}
		}
		public string TrainingNeedsStatus
		{
			get
			{
				if (Entity != null)
					return this.Entity.TrainingNeedsStatus;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.TrainingNeedsStatus, value))
					{
						this.Entity.TrainingNeedsStatus = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TrainingNeedsStatus);
				}
			}
		}
		#endregion

        /// <summary>
        /// Assignments always overwrite the field and notify, with no equality check and no dirty
        /// marking.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Wraps an entity supplied by the caller, passing false as the third base argument, and
        /// calls OnInitialised once the base constructor has finished.
        /// </summary>
        public CrewMOTrainingNeedsDetailsViewModel(CrewMOTrainingNeedsDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
