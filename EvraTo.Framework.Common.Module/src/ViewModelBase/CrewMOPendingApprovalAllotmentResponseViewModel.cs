/*
 * Wraps a crew allotment record that is awaiting approval so that a view can bind to it. Each
 * entity-backed property reads from and writes to the wrapped Entity. It marks the wrapper dirty
 * through AddConditionalIsDirty only when a stored value really changes, and it raises a change
 * notification. CrewFullName is kept on the wrapper itself and is filled from the name parts by
 * SetMoCrewAllotmentDetails.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewMOPendingApprovalAllotmentResponseViewModel : BaseEntityWrapper<CrewMOPendingApprovalAllotmentResponse>
	{
		#region Constructor

		/// <summary>
		/// Wraps a newly created, empty response and passes true as the third base argument, where
		/// the other constructor passes false for an entity supplied by the caller. OnInitialised
		/// runs only after the base constructor has finished.
		/// </summary>
		public CrewMOPendingApprovalAllotmentResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new CrewMOPendingApprovalAllotmentResponse(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		#endregion

		#region OverriddenMethods

		/// <summary>
		/// Formats the display name as last name, comma, middle name, space, first name: "Cruz",
		/// "A", "Jose" gives "Cruz, A Jose". A null middle name concatenates as empty, so "Cruz",
		/// null, "Jose" gives "Cruz,  Jose" with two spaces. A null, empty or whitespace last name
		/// gives an empty string even when the other parts are set.
		/// </summary>
		void SetMoCrewAllotmentDetails()
		{
			CrewFullName = !String.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " + CrewMiddleName + " " + CrewFirstName : "";
		}
		#endregion

		#region Properties
		/// <summary>
		/// Backing field for CrewFullName; it is not part of the wrapped entity, so changing it
		/// never marks the wrapper dirty.
		/// </summary>
		private string _crewFullName;

		/// <summary>
		/// Shared by all entity-backed properties here: the getter returns null when there is no
		/// Entity, and the setter then does nothing, not even raise a notification.
		/// </summary>
		public string AllotmentId
		{
			get
			{
				if (Entity != null)
					return this.Entity.AllotmentId;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					// Object.Equals treats two nulls as equal, so writing null over null, or "A"
					// over "A", skips AddConditionalIsDirty.
					if (!Object.Equals(this.Entity.AllotmentId, value))
					{
						this.Entity.AllotmentId = value;
						AddConditionalIsDirty();
					}

					// Raised even when the value was unchanged, so bound views refresh on every
					// assignment while dirty tracking reacts only to real changes.
					RaisePropertyChanged(() => AllotmentId);
				}
			}
		}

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

		public string CrewFirstName
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrewFirstName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewFirstName, value))
					{
						this.Entity.CrewFirstName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewFirstName);
				}
			}
		}

		public string CrewMiddleName
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrewMiddleName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewMiddleName, value))
					{
						this.Entity.CrewMiddleName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewMiddleName);
				}
			}
		}

		public string CrewLastName
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrewLastName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewLastName, value))
					{
						this.Entity.CrewLastName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewLastName);
				}
			}
		}

		public string CrewPCN
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrewPCN;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewPCN, value))
					{
						this.Entity.CrewPCN = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewPCN);
				}
			}
		}
		public string RankShortCode
		{
			get
			{
				if (Entity != null)
					return this.Entity.RankShortCode;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.RankShortCode, value))
					{
						this.Entity.RankShortCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankShortCode);
				}
			}
		}
		
		public string RankDescription
		{
			get
			{
				if (Entity != null)
					return this.Entity.RankDescription;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.RankDescription, value))
					{
						this.Entity.RankDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankDescription);
				}
			}
		}
		
		public string AlloteeName
		{
			get
			{
				if (Entity != null)
					return this.Entity.AlloteeName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.AlloteeName, value))
					{
						this.Entity.AlloteeName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AlloteeName);
				}
			}
		}
		
		public string BankName
		{
			get
			{
				if (Entity != null)
					return this.Entity.BankName;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BankName, value))
					{
						this.Entity.BankName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BankName);
				}
			}
		}
		/// <summary>
		/// Non-nullable flag: with no Entity the getter yields false, so a missing entity looks the
		/// same as an unlocked one here.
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
					// Both bools are boxed and compared by value, so assigning the current value
					// again does not mark the wrapper dirty.
					if (!Object.Equals(this.Entity.IsCrewLock, value))
					{
						this.Entity.IsCrewLock = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCrewLock);
				}
			}
		}
		public string CrwOwnerPool
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrwOwnerPool;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrwOwnerPool, value))
					{
						this.Entity.CrwOwnerPool = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwOwnerPool);
				}
			}
		}
		
		public string CrwEmploymentType
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrwEmploymentType;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrwEmploymentType, value))
					{
						this.Entity.CrwEmploymentType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwEmploymentType);
				}
			}
		}
		
		public string CrwEmploymentEntity
		{
			get
			{
				if (Entity != null)
					return this.Entity.CrwEmploymentEntity;
				return null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CrwEmploymentEntity, value))
					{
						this.Entity.CrwEmploymentEntity = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwEmploymentEntity);
				}
			}
		}

		#endregion

        /// <summary>
        /// Unlike the entity-backed properties, this setter neither compares with the old value nor
        /// calls AddConditionalIsDirty; every assignment overwrites the field and raises a
        /// notification.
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
        /// Wraps a response passed in by the caller instead of a new one, with false as the third
        /// base argument; OnInitialised again follows the base constructor.
        /// </summary>
        public CrewMOPendingApprovalAllotmentResponseViewModel(CrewMOPendingApprovalAllotmentResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
