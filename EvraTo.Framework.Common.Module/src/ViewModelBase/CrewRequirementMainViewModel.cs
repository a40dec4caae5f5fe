/*
 * Wraps a CrewRequirementMain entity so a view can bind to it and track edits. Most properties
 * read straight from Entity and, on set, write to it only when the value differs, call
 * AddConditionalIsDirty, and then raise a change notification. When Entity is null, getters return
 * null (false for IsUsvisaRequired) and setters do nothing. Setting DateReceived runs a chain of
 * steps: a partial hook, then on a real change a default of the current time, a recomputed
 * StartDateAllowedPastDays, and a cleared JoiningDate. CreateValidations registers the blank-field
 * rules, and ExecuteSave passes the entity and UpdateReleivernotRequired to the crewing data
 * service.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using System;
using EvraTo.Framework.Common.Services;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewRequirementMainViewModel : BaseEntityWrapper<CrewRequirementMain>
	{
		/// <summary>
		/// Template for the entity-backed properties: object.Equals handles nulls on both sides, so
		/// null to null is no change and marks nothing dirty. RaisePropertyChanged sits outside the
		/// inner if, so bindings are notified even when the same value is assigned again.
		/// </summary>
		public string AdditionalBenefits {
			get => Entity?.AdditionalBenefits;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.AdditionalBenefits, value))
					{
						Entity.AdditionalBenefits = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AdditionalBenefits);
				}
			}
		}

		public string AdditionalLanguageRequirement {
			get => Entity?.AdditionalLanguageRequirement;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.AdditionalLanguageRequirement, value))
					{
						Entity.AdditionalLanguageRequirement = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AdditionalLanguageRequirement);
				}
			}
		}

		public string AssignedRecruiter {
			get => Entity?.AssignedRecruiter;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.AssignedRecruiter, value))
					{
						Entity.AssignedRecruiter = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AssignedRecruiter);
				}
			}
		}

		public string BerthId {
			get => Entity?.BerthId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.BerthId, value))
					{
						Entity.BerthId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BerthId);
				}
			}
		}

		public string Charter {
			get => Entity?.Charter;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.Charter, value))
					{
						Entity.Charter = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Charter);
				}
			}
		}

		public string ClientName {
			get => Entity?.ClientName;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ClientName, value))
					{
						Entity.ClientName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClientName);
				}
			}
		}

		public string ContractLengthUnit {
			get => Entity?.ContractLengthUnit;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ContractLengthUnit, value))
					{
						Entity.ContractLengthUnit = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ContractLengthUnit);
				}
			}
		}

		/// <summary>
		/// For int? the values are boxed, and object.Equals compares them by value, so assigning 5
		/// over an existing 5 does not mark the wrapper dirty.
		/// </summary>
		public int? ContractLengthValue {
			get => Entity?.ContractLengthValue;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ContractLengthValue, value))
					{
						Entity.ContractLengthValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ContractLengthValue);
				}
			}
		}

		public int? ContractTypeId {
			get => Entity?.ContractTypeId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ContractTypeId, value))
					{
						Entity.ContractTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ContractTypeId);
				}
			}
		}

		public string CrewPoolId {
			get => Entity?.CrewPoolId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.CrewPoolId, value))
					{
						Entity.CrewPoolId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewPoolId);
				}
			}
		}

		/// <summary>
		/// Unlike the plain properties, this setter lets OnDateReceivedChanging adjust the incoming
		/// value first. It then runs OnDateReceivedChanged only when the stored date actually
		/// changes.
		/// </summary>
		public DateTime? DateReceived {
			get => Entity?.DateReceived;
			set {
				if (Entity != null)
				{
					// The hook runs before the comparison, so the equality check and the stored
					// value both use whatever the hook left in value.
					OnDateReceivedChanging(ref value);
					if (!object.Equals(Entity.DateReceived, value))
					{
						Entity.DateReceived = value;
						AddConditionalIsDirty();
						// This runs after the entity already holds the new value and dirty has
						// been flagged, so OnDateReceivedChanged reads the new date through the
						// getter.
						OnDateReceivedChanged();
					}
					RaisePropertyChanged(() => DateReceived);
				}
			}
		}

		public string EngineMaker {
			get => Entity?.EngineMaker;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.EngineMaker, value))
					{
						Entity.EngineMaker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EngineMaker);
				}
			}
		}

		public string ExactDateNeeded {
			get => Entity?.ExactDateNeeded;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ExactDateNeeded, value))
					{
						Entity.ExactDateNeeded = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExactDateNeeded);
				}
			}
		}

		public bool? IsCriticalRequirement {
			get => Entity?.IsCriticalRequirement;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsCriticalRequirement, value))
					{
						Entity.IsCriticalRequirement = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCriticalRequirement);
				}
			}
		}

		/// <summary>
		/// The entity field is compared against a non-nullable bool. With no entity the getter
		/// falls back to false, so a checkbox bound here never sees an indeterminate state.
		/// </summary>
		public bool IsUsvisaRequired {
			get => Entity?.IsUsvisaRequired ?? false;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsUsvisaRequired, value))
					{
						Entity.IsUsvisaRequired = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsUsvisaRequired);
				}
			}
		}

		public DateTime? JoiningDate {
			get => Entity?.JoiningDate;
			set {
				if (Entity != null)
				{
					// JoiningDate has a pre-change hook but, unlike DateReceived, no post-change
					// hook, so assigning it never triggers further recalculation.
					OnJoiningDateChanging(ref value);
					if (!object.Equals(Entity.JoiningDate, value))
					{
						Entity.JoiningDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JoiningDate);
				}
			}
		}

		public string NationalityId {
			get => Entity?.NationalityId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.NationalityId, value))
					{
						Entity.NationalityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NationalityId);
				}
			}
		}

		private string _rankDecription;
		/// <summary>
		/// These two back the plain properties at the end of the class. They live on the view model
		/// rather than the entity, so changing them neither marks the wrapper dirty nor travels
		/// with the saved entity.
		/// </summary>
		private DateTime _startDateAllowedPastDays;
		private int _recruitmentRequestStartDateLeadDays;
		public string Notes {
			get => Entity?.Notes;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.Notes, value))
					{
						Entity.Notes = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Notes);
				}
			}
		}

		public int? NumberOfBerths {
			get => Entity?.NumberOfBerths;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.NumberOfBerths, value))
					{
						Entity.NumberOfBerths = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NumberOfBerths);
				}
			}
		}

		public string OperationArea {
			get => Entity?.OperationArea;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.OperationArea, value))
					{
						Entity.OperationArea = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OperationArea);
				}
			}
		}

		public string RaisedByUserId {
			get => Entity?.RaisedByUserId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.RaisedByUserId, value))
					{
						Entity.RaisedByUserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RaisedByUserId);
				}
			}
		}

		public string RankId {
			get => Entity?.RankId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.RankId, value))
					{
						Entity.RankId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RankId);
				}
			}
		}

		public string ReqCancelNotes {
			get => Entity?.ReqCancelNotes;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReqCancelNotes, value))
					{
						Entity.ReqCancelNotes = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqCancelNotes);
				}
			}
		}

		public string ReqCplIdRecruitment {
			get => Entity?.ReqCplIdRecruitment;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReqCplIdRecruitment, value))
					{
						Entity.ReqCplIdRecruitment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqCplIdRecruitment);
				}
			}
		}

		public int? ReqSubStatus {
			get => Entity?.ReqSubStatus;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReqSubStatus, value))
					{
						Entity.ReqSubStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqSubStatus);
				}
			}
		}

		public string RequirementId {
			get => Entity?.RequirementId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.RequirementId, value))
					{
						Entity.RequirementId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequirementId);
				}
			}
		}

		public string Salary {
			get => Entity?.Salary;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.Salary, value))
					{
						Entity.Salary = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Salary);
				}
			}
		}

		public string SiteId {
			get => Entity?.SiteId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.SiteId, value))
					{
						Entity.SiteId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SiteId);
				}
			}
		}

		public string SRMUserId {
			get => Entity?.SRMUserId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.SRMUserId, value))
					{
						Entity.SRMUserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SRMUserId);
				}
			}
		}

		public int? StatusId {
			get => Entity?.StatusId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string SupplyType {
			get => Entity?.SupplyType;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.SupplyType, value))
					{
						Entity.SupplyType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplyType);
				}
			}
		}

		public string VesselBuiltYear {
			get => Entity?.VesselBuiltYear;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselBuiltYear, value))
					{
						Entity.VesselBuiltYear = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselBuiltYear);
				}
			}
		}

		public int? VesselDeadWeight {
			get => Entity?.VesselDeadWeight;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselDeadWeight, value))
					{
						Entity.VesselDeadWeight = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselDeadWeight);
				}
			}
		}

		public string VesselFlag {
			get => Entity?.VesselFlag;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselFlag, value))
					{
						Entity.VesselFlag = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselFlag);
				}
			}
		}

		/// <summary>
		/// Float equality is exact here, so a value that differs only in its last bit still counts
		/// as a change and marks the wrapper dirty.
		/// </summary>
		public float? VesselGrossTonnage {
			get => Entity?.VesselGrossTonnage;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselGrossTonnage, value))
					{
						Entity.VesselGrossTonnage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselGrossTonnage);
				}
			}
		}

		public string VesselId {
			get => Entity?.VesselId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		public string VesselName {
			get => Entity?.VesselName;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		public string VesselTypeId {
			get => Entity?.VesselTypeId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselTypeId, value))
					{
						Entity.VesselTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselTypeId);
				}
			}
		}

		public string RecruitmentClientName {
			get => Entity?.RecruitmentClientName;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.RecruitmentClientName, value))
					{
						Entity.RecruitmentClientName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecruitmentClientName);
				}
			}
		}

		public string RecruitmentReasonId {
			get => Entity?.RecruitmentReasonId;
			set {
				if (Entity != null)
				{
					if (!object.Equals(Entity.RecruitmentReasonId, value))
					{
						Entity.RecruitmentReasonId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecruitmentReasonId);
				}
			}
		}


		/// <summary>
		/// Public field passed unchanged to SaveCrewRequirement on every save. It stays false
		/// unless a caller sets it before saving.
		/// </summary>
		public bool UpdateReleivernotRequired = false;
		/// <summary>
		/// Wraps an existing entity, passing false as the third base argument. OnInitialised runs
		/// only after the base constructor has stored the entity and context.
		/// </summary>
		public CrewRequirementMainViewModel(CrewRequirementMain entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Starts from a fresh CrewRequirementMain, passing true where the other constructor passes
		/// false, then runs the same OnInitialised step.
		/// </summary>
		public CrewRequirementMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewRequirementMain(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Called from the DateReceived setter after a real change, so its own writes must not go
		/// back through that setter.
		/// </summary>
		private void OnDateReceivedChanged()
		{
			DateTime? dateReceived = DateReceived;
			if (!dateReceived.HasValue)
			{
				// Writing Entity.DateReceived directly rather than through the property avoids
				// re-entering the setter, the hook and AddConditionalIsDirty a second time.
				// Example: a user clears the date, the setter stores null and flags dirty, and
				// this line replaces the null with the current time.
				Entity.DateReceived = new DateTime?(DateTime.Now);
				RaisePropertyChanged(() => DateReceived);
			}
			DateTime? effectiveDateReceived = DateReceived;
			// The allowed start date is the received date plus the lead days, keeping the time of
			// day. Example: a date received at 09:00 with RecruitmentRequestStartDateLeadDays = 3
			// gives 09:00 three days later. A negative lead-day count moves it earlier.
			StartDateAllowedPastDays = !effectiveDateReceived.HasValue ? DateTime.Now.AddDays(RecruitmentRequestStartDateLeadDays) : effectiveDateReceived.Value.AddDays(RecruitmentRequestStartDateLeadDays);
			DateTime? clearedJoiningDate = new DateTime?();
			// Going through the JoiningDate setter runs its hook and marks dirty only if a start
			// date was set. Because the start date is now cleared, the JoiningDate validation
			// fails until the user picks a new one.
			JoiningDate = clearedJoiningDate;
		}

		/// <summary>
		/// Identity is by RequirementId alone. Two new view models whose ids are both null compare
		/// equal, because object.Equals(null, null) is true.
		/// </summary>
		public bool Equals(CrewRequirementMainViewModel vm) => object.Equals(vm.RequirementId, RequirementId);

		/// <summary>
		/// Each rule returns a message when its field is invalid and null when it passes. The rules
		/// read the current property values each time they are evaluated, so they reflect later
		/// edits.
		/// </summary>
		public void CreateValidations()
		{
			AddPropertyValidation(() => RankId, () =>
			{
				if (string.IsNullOrWhiteSpace(RankId))
					return "Rank cannot be blank.";
				return null;
			});
			AddPropertyValidation(() => CrewPoolId, () =>
			{
				if (string.IsNullOrWhiteSpace(CrewPoolId))
					return "Planning cell cannot be blank.";
				return null;
			});
			AddPropertyValidation(() => DateReceived, () =>
			{
				if (!DateReceived.HasValue)
					return "Date Raised cannot be blank.";
				return null;
			});
			AddPropertyValidation(() => JoiningDate, () =>
			{
				if (!JoiningDate.HasValue)
					return "Start date cannot be blank.";
				return null;
			});
			AddPropertyValidation(() => VesselId, () =>
			{
				if (string.IsNullOrWhiteSpace(VesselId))
					return "Vessel cannot be blank. Please Select a valid vessel from the lookup.";
				return null;
			});
			AddPropertyValidation(() => ContractTypeId, () =>
			{
				// ContractTypeId is an int?, so only a missing value fails; zero or negative ids
				// pass this rule.
				int? contractTypeId = ContractTypeId;
				if (!contractTypeId.HasValue)
					return "Contract type cannot be blank.";
				return null;
			});
			AddPropertyValidation(() => ReqCancelNotes, () =>
			{
				string reqCancelNotes = ReqCancelNotes;
				// Cancellation notes are required only when the status id equals the integer key
				// of RecruitmentStatus.Cancelled. For any other status, or when there is no
				// status, blank notes pass.
				bool notes = string.IsNullOrWhiteSpace(reqCancelNotes) && StatusId.HasValue && StatusId.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.Cancelled));
				if (notes)
					return "Please enter cancellation notes.";
				return null;
			});
		}

		/// <summary>
		/// Strips the time and drops the Local kind so the value stays the same calendar date
		/// wherever it is later converted. Example: a Local value at 14:30 becomes midnight of the
		/// same day with Unspecified kind. Utc and Unspecified values, and null, are left
		/// untouched.
		/// </summary>
		private void RemoveLocalTimeStamp(ref DateTime? value)
		{
			if (value.HasValue)
			{
				DateTime? date = value;
				DateTimeKind kind = date.Value.Kind;
				if (kind == DateTimeKind.Local)
					value = new DateTime?(DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified));
			}
		}


		/// <summary>
		/// The entity to save is passed in by the base class. On success the response carries
		/// Entity, the wrapped instance, rather than the argument.
		/// </summary>
		protected async override Task<UpdateResponse<CrewRequirementMain>> ExecuteSave(
		  CrewRequirementMain crewRequirementMain,
		  CancellationToken token)
		{
			// The null check short-circuits, so a null entity never reaches the data service. The
			// token is handed straight through, so cancellation surfaces from SaveCrewRequirement.
			if (crewRequirementMain != null && await VMService.DataService.CrewingDataserviceAPI.SaveCrewRequirement(crewRequirementMain, UpdateReleivernotRequired, token))
				return new UpdateResponse<CrewRequirementMain>()
				{
					Result = Entity
				};
			// Both a null entity and a false result from the service end here, so callers must
			// treat a null response as a failed save.
			return null;
		}
		/// <summary>
		/// These partial hooks receive the value by ref and may rewrite it before it is compared
		/// and stored. If no part of the class implements them, their calls compile away.
		/// </summary>
		partial void OnDateReceivedChanging(ref DateTime? value);
		partial void OnJoiningDateChanging(ref DateTime? value);

        /// <summary>
        /// Computed in OnDateReceivedChanged, but it can also be assigned directly. Each set raises
        /// a notification even when the value is the same.
        /// </summary>
        public DateTime StartDateAllowedPastDays
        {
            get { return _startDateAllowedPastDays; }
            set
            {
                _startDateAllowedPastDays = value;
                RaisePropertyChanged(() => StartDateAllowedPastDays);
            }
        }

        /// <summary>
        /// Days after the received date from which the requested start date is allowed.
        /// </summary>
        public int RecruitmentRequestStartDateLeadDays
        {
            // Changing the lead days does not recompute StartDateAllowedPastDays; that happens
            // only on the next DateReceived change. Set this before assigning DateReceived so the
            // allowed start date uses it.
            get { return _recruitmentRequestStartDateLeadDays; }
            set
            {
                _recruitmentRequestStartDateLeadDays = value;
                RaisePropertyChanged(() => RecruitmentRequestStartDateLeadDays);
            }
        }
	}
}
