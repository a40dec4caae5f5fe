/*
 * Wraps a crew policies detail entity for display in the mobilisation overview. Its entity-backed
 * properties read from and write to the wrapped entity. The initialisation step, run by each
 * constructor that takes a navigation context, then derives a display name, a contract length text
 * and two KPI colours. It also replaces a blank policy status with "Missing" and maps two planning
 * statuses to a short code and a description.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper
{
	public class CrewMOPoliciesDetailsViewModel : BaseEntityWrapper<CrewMOPoliciesDetails>
	{
		#region Custom Fields

		/// <summary>
		/// These derived display values are kept in the view model, not the entity, so setting them
		/// does not mark the entity dirty.
		/// </summary>
		private string _crewFullName;
		private string _crewContractLength;
		private KPI _statusForeGroundColor;
		private KPI _daysForegroundColor;

		#endregion Custom Fields

		#region User Interface Properties

		public string CrewFullName
		{
			get { return _crewFullName; }
			set { Set(() => CrewFullName, ref _crewFullName, value); }
		}

		public string CrewContractLength
		{
			get { return _crewContractLength; }
			set { Set(() => CrewContractLength, ref _crewContractLength, value); }
		}

		public KPI StatusForeGroundColor
		{
			get
			{
				return _statusForeGroundColor;
			}
			set { Set(() => StatusForeGroundColor, ref _statusForeGroundColor, value); }
		}

		public KPI DaysForegroundColor
		{
			get
			{
				return _daysForegroundColor;
			}
			set { Set(() => DaysForegroundColor, ref _daysForegroundColor, value); }
		}

		/// <summary>
		/// Only the two listed CrewPlanningStatus keys are mapped. Any other id, or a null id,
		/// leaves the entity's short code and description as they are. The short code comes from
		/// the enum description and the description from the enum name.
		/// </summary>
		private void SetStatusShortCode()
		{
			if (CrewStatusId != null)
			{
				if (CrewStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.MissingValidatedAwaitingApproval))
				{
					PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.MissingValidatedAwaitingApproval);
					PlanningStatusDescription = CrewPlanningStatus.MissingValidatedAwaitingApproval.ToString();
				}
				else if (CrewStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ApprovedAwaitingMobilisation))
				{
					PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ApprovedAwaitingMobilisation);
					PlanningStatusDescription = CrewPlanningStatus.ApprovedAwaitingMobilisation.ToString();
				}
			}
		}


		#endregion User Interface Properties

		#region Entity props

		/// <summary>
		/// Each entity-backed property follows one pattern. With no entity the getter returns the
		/// type default and the setter does nothing. The dirty marking runs only when the value
		/// actually changes, while PropertyChanged is raised on every set, including a set to an
		/// equal value.
		/// </summary>
		public string CrewId
		{
			get { return Entity == null ? default(string) : Entity.CrewId; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewId, value))
				{
					Entity.CrewId = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewId);
			}
		}

		public string CrewPcn
		{
			get { return Entity == null ? default(string) : Entity.CrewPcn; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewPcn, value))
				{
					Entity.CrewPcn = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewPcn);
			}
		}

		public string CrewFirstName
		{
			get { return Entity == null ? default(string) : Entity.CrewFirstName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewFirstName, value))
				{
					Entity.CrewFirstName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewFirstName);
			}
		}

		public string CrewMiddleName
		{
			get { return Entity == null ? default(string) : Entity.CrewMiddleName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewMiddleName, value))
				{
					Entity.CrewMiddleName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewMiddleName);
			}
		}

		public string CrewLastName
		{
			get { return Entity == null ? default(string) : Entity.CrewLastName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewLastName, value))
				{
					Entity.CrewLastName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewLastName);
			}
		}

		public string RankDescription
		{
			get { return Entity == null ? default(string) : Entity.RankDescription; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.RankDescription, value))
				{
					Entity.RankDescription = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => RankDescription);
			}
		}

		public string VesselName
		{
			get { return Entity == null ? default(string) : Entity.VesselName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.VesselName, value))
				{
					Entity.VesselName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => VesselName);
			}
		}

		public DateTime StartDate
		{
			get { return Entity == null ? default(DateTime) : Entity.StartDate; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.StartDate, value))
				{
					Entity.StartDate = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => StartDate);
			}
		}

		public string ContractLength
		{
			get { return Entity == null ? default(string) : Entity.ContractLength; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.ContractLength, value))
				{
					Entity.ContractLength = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => ContractLength);
			}
		}

		public string ContractLengthUnit
		{
			get { return Entity == null ? default(string) : Entity.ContractLengthUnit; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.ContractLengthUnit, value))
				{
					Entity.ContractLengthUnit = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => ContractLengthUnit);
			}
		}

		/// <summary>
		/// The default of 0 with no entity counts as not negative, so OnInitialised gives it the
		/// Success colour.
		/// </summary>
		public int DaysLeft
		{
			get { return Entity == null ? default(int) : Entity.DaysLeft; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.DaysLeft, value))
				{
					Entity.DaysLeft = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => DaysLeft);
			}
		}

		public string PolicyStatus
		{
			get { return Entity == null ? default(string) : Entity.PolicyStatus; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.PolicyStatus, value))
				{
					Entity.PolicyStatus = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => PolicyStatus);
			}
		}

		public string PlanningStatusShortCode
		{
			get { return Entity == null ? default(string) : Entity.PlanningStatusShortCode; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.PlanningStatusShortCode, value))
				{
					Entity.PlanningStatusShortCode = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => PlanningStatusShortCode);
			}
		}

		public string PlanningStatusDescription
		{
			get { return Entity == null ? default(string) : Entity.PlanningStatusDescription; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.PlanningStatusDescription, value))
				{
					Entity.PlanningStatusDescription = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => PlanningStatusDescription);
			}
		}

		public string CrewStatusId
		{
			get { return Entity == null ? default(string) : Entity.CrewStatusId; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewStatusId, value))
				{
					Entity.CrewStatusId = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewStatusId);
			}
		}

		#endregion Entity Properties

		#region Constructor

		public CrewMOPoliciesDetailsViewModel(CrewMOPoliciesDetails entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps the given entity. The third base argument is false here, whereas the constructor
		/// that creates a new entity passes true.
		/// </summary>
		public CrewMOPoliciesDetailsViewModel(CrewMOPoliciesDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,
			false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public CrewMOPoliciesDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Creates a new empty entity, so OnInitialised sees blank fields. That gives an empty
		/// name, DaysLeft 0 (Success), a "Missing" status in Danger, and a null contract length.
		/// </summary>
		public CrewMOPoliciesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewMOPoliciesDetails(), context, true,
			isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// This constructor does not call OnInitialised, so every derived property keeps its
		/// default of null.
		/// </summary>
		public CrewMOPoliciesDetailsViewModel() { }

		/// <summary>
		/// The order matters. The status colour must be worked out before PolicyStatus is replaced.
		/// SetStatusShortCode runs last, so its values overwrite whatever the entity held.
		/// </summary>
		private void OnInitialised()
		{
			// For example, last name "Smith" and first name "Ann" give "Smith, Ann". A blank last
			// name gives an empty string even when a first name is present.
			CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
			// For example, DaysLeft -1 gives Danger, while 0 or more gives Success.
			DaysForegroundColor = DaysLeft < 0 ? KPI.Danger : KPI.Success;
			// This reads the raw status. If it ran after the next line, a blank status would
			// already read "Missing" and always show Success.
			StatusForeGroundColor = string.IsNullOrWhiteSpace(PolicyStatus) ? KPI.Danger : KPI.Success;
			// This goes through the entity setter, so the value is written into the entity itself
			// and can trigger AddConditionalIsDirty.
			PolicyStatus = string.IsNullOrWhiteSpace(PolicyStatus) ? "Missing" : PolicyStatus;
			// For example, "12" and "Months" give "12 Months". If either part is blank the result
			// is null rather than a partial text.
			CrewContractLength = (!string.IsNullOrWhiteSpace(ContractLength) && !string.IsNullOrWhiteSpace(ContractLengthUnit)) ?
				ContractLength + " " + ContractLengthUnit : null;

			SetStatusShortCode();
		}
		#endregion Constructor
	}
}
