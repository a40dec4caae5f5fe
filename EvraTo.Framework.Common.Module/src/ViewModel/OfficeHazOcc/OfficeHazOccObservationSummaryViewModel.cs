/*
 * Wraps an OfficeHazOccObservationSummary entity for binding, using the same pattern for each
 * property: write through to Entity, mark dirty only on a real change, call the Changing and
 * Changed hooks, then raise notification. On top of that, it turns the nullable HasWorkStopped
 * into a pair of Yes and No flags, which OnInitialised seeds from the entity and whose setters
 * write back to it. OnInitialised, called from the constructor, also works out whether the report
 * type is the OB code, registers the Description and ReportDate rules and hides the closure
 * comment. A change of ObservationDateTime is broadcast through the MvvmLight messenger, and
 * saving passes the entity to the hazocc data service.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
	public partial class OfficeHazOccObservationSummaryViewModel : BaseEntityWrapper<OfficeHazOccObservationSummary>
	{
		/// <summary>
		/// True only when ReportTypeId is non-blank and equals the key of type code OB; worked out
		/// once in OnInitialised and not updated when ReportTypeId later changes.
		/// </summary>
		private bool _isUnsafeActOrCondition;
		/// <summary>
		/// Backing field for the read-only ClosureComments; the view model holds it and does not
		/// store it in the entity.
		/// </summary>
		private string _closureComments;
		/// <summary>
		/// Backing field for IsClosureCommentVisible, which SetClosureComments sets to false.
		/// </summary>
		private bool _isClosureCommentVisible;

		#region Input Properties
		public string ImrId
		{
			get { return (Entity != null) ? Entity.ImrId : default(string); }
			set
			{
				// With no Entity the setter drops the value and raises nothing, and the getter
				// returns null; every entity-backed property here follows this pattern.
				if (Entity != null)
				{
					// The hook takes the value by ref before the comparison, so it can replace
					// what gets stored.
					OnImrIdChanging(ref value);
					if (!Object.Equals(Entity.ImrId, value))
					{
						Entity.ImrId = value;
						AddConditionalIsDirty();
						OnImrIdChanged();
					}
					// Raised even when the value was unchanged, so bindings pick up the stored
					// value after any hook rewrite.
					RaisePropertyChanged(() => ImrId);
				}
			}
		}
		public string VesselId
		{
			get { return (Entity != null) ? Entity.VesselId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnVesselIdChanging(ref value);
					if (!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public DateTime? ReportDate
		{
			get { return (Entity != null) ? Entity.ReportDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnReportDateChanging(ref value);
					if (!Object.Equals(Entity.ReportDate, value))
					{
						Entity.ReportDate = value;
						AddConditionalIsDirty();
						OnReportDateChanged();
					}
					RaisePropertyChanged(() => ReportDate);
				}
			}
		}
		public DateTime? UpdatedDate
		{
			get { return (Entity != null) ? Entity.UpdatedDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnUpdatedDateChanging(ref value);
					if (!Object.Equals(Entity.UpdatedDate, value))
					{
						Entity.UpdatedDate = value;
						AddConditionalIsDirty();
						OnUpdatedDateChanged();
					}
					RaisePropertyChanged(() => UpdatedDate);
				}
			}
		}
		public string CreatedBy
		{
			get { return (Entity != null) ? Entity.CreatedBy : default(string); }
			set
			{
				if (Entity != null)
				{
					OnCreatedByChanging(ref value);
					if (!Object.Equals(Entity.CreatedBy, value))
					{
						Entity.CreatedBy = value;
						AddConditionalIsDirty();
						OnCreatedByChanged();
					}
					RaisePropertyChanged(() => CreatedBy);
				}
			}
		}
		public DateTime? ObservationDateTime
		{
			get { return (Entity != null) ? Entity.ObservationDateTime : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnObservationDateTimeChanging(ref value);
					if (!Object.Equals(Entity.ObservationDateTime, value))
					{
						Entity.ObservationDateTime = value;
						AddConditionalIsDirty();
						// This is the public OnObservationDateTimeChanged further down, so every
						// real change of the observation time is broadcast, while an unchanged
						// value is not.
						OnObservationDateTimeChanged();
					}
					RaisePropertyChanged(() => ObservationDateTime);
				}
			}
		}
		public string ParentReportId
		{
			get { return (Entity != null) ? Entity.ParentReportId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnParentReportIdChanging(ref value);
					if (!Object.Equals(Entity.ParentReportId, value))
					{
						Entity.ParentReportId = value;
						AddConditionalIsDirty();
						OnParentReportIdChanged();
					}
					RaisePropertyChanged(() => ParentReportId);
				}
			}
		}
		public string ClassificationId
		{
			get { return (Entity != null) ? Entity.ClassificationId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnClassificationIdChanging(ref value);
					if (!Object.Equals(Entity.ClassificationId, value))
					{
						Entity.ClassificationId = value;
						AddConditionalIsDirty();
						OnClassificationIdChanged();
					}
					RaisePropertyChanged(() => ClassificationId);
				}
			}
		}
		public string Classification
		{
			get { return (Entity != null) ? Entity.Classification : default(string); }
			set
			{
				if (Entity != null)
				{
					OnClassificationChanging(ref value);
					if (!Object.Equals(Entity.Classification, value))
					{
						Entity.Classification = value;
						AddConditionalIsDirty();
						OnClassificationChanged();
					}
					RaisePropertyChanged(() => Classification);
				}
			}
		}
		public string ShipRefNo
		{
			get { return (Entity != null) ? Entity.ShipRefNo : default(string); }
			set
			{
				if (Entity != null)
				{
					OnShipRefNoChanging(ref value);
					if (!Object.Equals(Entity.ShipRefNo, value))
					{
						Entity.ShipRefNo = value;
						AddConditionalIsDirty();
						OnShipRefNoChanged();
					}
					RaisePropertyChanged(() => ShipRefNo);
				}
			}
		}
		public string PotentialSeverityId
		{
			get { return (Entity != null) ? Entity.PotentialSeverityId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnPotentialSeverityIdChanging(ref value);
					if (!Object.Equals(Entity.PotentialSeverityId, value))
					{
						Entity.PotentialSeverityId = value;
						AddConditionalIsDirty();
						OnPotentialSeverityIdChanged();
					}
					RaisePropertyChanged(() => PotentialSeverityId);
				}
			}
		}
		public string RoleId
		{
			get { return (Entity != null) ? Entity.RoleId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnRoleIdChanging(ref value);
					if (!Object.Equals(Entity.RoleId, value))
					{
						Entity.RoleId = value;
						AddConditionalIsDirty();
						OnRoleIdChanged();
					}
					RaisePropertyChanged(() => RoleId);
				}
			}
		}
		public string RoleName
		{
			get { return (Entity != null) ? Entity.RoleName : default(string); }
			set
			{
				if (Entity != null)
				{
					OnRoleNameChanging(ref value);
					if (!Object.Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value;
						AddConditionalIsDirty();
						OnRoleNameChanged();
					}
					RaisePropertyChanged(() => RoleName);
				}
			}
		}
		public string ObservationRaisedByUserID
		{
			get { return (Entity != null) ? Entity.ObservationRaisedByUserID : default(string); }
			set
			{
				if (Entity != null)
				{
					OnObservationRaisedByUserIDChanging(ref value);
					if (!Object.Equals(Entity.ObservationRaisedByUserID, value))
					{
						Entity.ObservationRaisedByUserID = value;
						AddConditionalIsDirty();
						OnObservationRaisedByUserIDChanged();
					}
					RaisePropertyChanged(() => ObservationRaisedByUserID);
				}
			}
		}
		public string ObservationRaisedByUserName
		{
			get { return (Entity != null) ? Entity.ObservationRaisedByUserName : default(string); }
			set
			{
				if (Entity != null)
				{
					OnObservationRaisedByUserNameChanging(ref value);
					if (!Object.Equals(Entity.ObservationRaisedByUserName, value))
					{
						Entity.ObservationRaisedByUserName = value;
						AddConditionalIsDirty();
						OnObservationRaisedByUserNameChanged();
					}
					RaisePropertyChanged(() => ObservationRaisedByUserName);
				}
			}
		}
		public string Description
		{
			get { return (Entity != null) ? Entity.Description : default(string); }
			set
			{
				if (Entity != null)
				{
					OnDescriptionChanging(ref value);
					if (!Object.Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
						OnDescriptionChanged();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}
		public string ShipOperationId
		{
			get { return (Entity != null) ? Entity.ShipOperationId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnShipOperationIdChanging(ref value);
					if (!Object.Equals(Entity.ShipOperationId, value))
					{
						Entity.ShipOperationId = value;
						AddConditionalIsDirty();
						OnShipOperationIdChanged();
					}
					RaisePropertyChanged(() => ShipOperationId);
				}
			}
		}
		public string PossibleConsequenceId
		{
			get { return (Entity != null) ? Entity.PossibleConsequenceId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnPossibleConsequenceIdChanging(ref value);
					if (!Object.Equals(Entity.PossibleConsequenceId, value))
					{
						Entity.PossibleConsequenceId = value;
						AddConditionalIsDirty();
						OnPossibleConsequenceIdChanged();
					}
					RaisePropertyChanged(() => PossibleConsequenceId);
				}
			}
		}
		public string ImmediateActionTaken
		{
			get { return (Entity != null) ? Entity.ImmediateActionTaken : default(string); }
			set
			{
				if (Entity != null)
				{
					OnImmediateActionTakenChanging(ref value);
					if (!Object.Equals(Entity.ImmediateActionTaken, value))
					{
						Entity.ImmediateActionTaken = value;
						AddConditionalIsDirty();
						OnImmediateActionTakenChanged();
					}
					RaisePropertyChanged(() => ImmediateActionTaken);
				}
			}
		}
		public string ActId
		{
			get { return (Entity != null) ? Entity.ActId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnActIdChanging(ref value);
					if (!Object.Equals(Entity.ActId, value))
					{
						Entity.ActId = value;
						AddConditionalIsDirty();
						OnActIdChanged();
					}
					RaisePropertyChanged(() => ActId);
				}
			}
		}
		public string Comments
		{
			get { return (Entity != null) ? Entity.Comments : default(string); }
			set
			{
				if (Entity != null)
				{
					OnCommentsChanging(ref value);
					if (!Object.Equals(Entity.Comments, value))
					{
						Entity.Comments = value;
						AddConditionalIsDirty();
						OnCommentsChanged();
					}
					RaisePropertyChanged(() => Comments);
				}
			}
		}
		public bool? HasWorkStopped
		{
			get { return (Entity != null) ? Entity.HasWorkStopped : default(bool?); }
			set
			{
				if (Entity != null)
				{
					OnHasWorkStoppedChanging(ref value);
					// Written by the WorkStoppedYes and WorkStoppedNo setters, but setting
					// HasWorkStopped directly does not update those two flags.
					if (!Object.Equals(Entity.HasWorkStopped, value))
					{
						Entity.HasWorkStopped = value;
						AddConditionalIsDirty();
						OnHasWorkStoppedChanged();
					}
					RaisePropertyChanged(() => HasWorkStopped);
				}
			}
		}
		public DateTime? ClosedDate
		{
			get { return (Entity != null) ? Entity.ClosedDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnClosedDateChanging(ref value);
					if (!Object.Equals(Entity.ClosedDate, value))
					{
						Entity.ClosedDate = value;
						AddConditionalIsDirty();
						OnClosedDateChanged();
					}
					RaisePropertyChanged(() => ClosedDate);
				}
			}
		}
		public string ReportTypeId
		{
			get { return (Entity != null) ? Entity.ReportTypeId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnReportTypeIdChanging(ref value);
					if (!Object.Equals(Entity.ReportTypeId, value))
					{
						Entity.ReportTypeId = value;
						AddConditionalIsDirty();
						OnReportTypeIdChanged();
					}
					RaisePropertyChanged(() => ReportTypeId);
				}
			}
		}

		/// <summary>
		/// Read-only view of the held closure text; change notification for it is raised from
		/// SetClosureComments.
		/// </summary>
		public string ClosureComments
		{
			get
			{
				return _closureComments;
			}
		}

		/// <summary>
		/// Read-only; SetClosureComments sets it false and raises the change.
		/// </summary>
		public bool IsClosureCommentVisible
		{
			get { return _isClosureCommentVisible; }
		}

		private bool _workStoppedYes;
		public bool WorkStoppedYes
		{
			get { return _workStoppedYes; }
			set
			{
				// Set raises the change and returns true only when the flag really changes, so
				// HasWorkStopped is written only then.
				if (Set(() => WorkStoppedYes, ref _workStoppedYes, value))
				{
					// Only HasWorkStopped is written; WorkStoppedNo keeps its own value until it
					// is set too.
					HasWorkStopped = value;
				}
			}
		}

		private bool _workStoppedNo;
		public bool WorkStoppedNo
		{
			get { return _workStoppedNo; }
			set
			{
				if (Set(() => WorkStoppedNo, ref _workStoppedNo, value))
				{
					// Inverted so both flags agree: picking No sets No to true (HasWorkStopped
					// false) and Yes to false (also false), and in either order the result is
					// false; picking Yes gives true in the same way.
					HasWorkStopped = !value;
				}
			}
		}
		#endregion Input Properties

		#region Input Arguments
		#endregion Input Arguments

		#region Input Commands Properties
		#endregion Input Commands Properties

		#region Constructors
		/// <summary>
		/// Starts from a new OfficeHazOccObservationSummary and then runs OnInitialised, so the Yes
		/// and No flags, the type check and the validation rules are set up against that entity.
		/// </summary>
		public OfficeHazOccObservationSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new OfficeHazOccObservationSummary(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		#endregion Constructors

		#region TestData
		#endregion

		#region Entity Execute Methods
		/// <summary>
		/// Overrides the base save step by awaiting the hazocc service and returning its update
		/// response unchanged.
		/// </summary>
		protected override async Task<UpdateResponse<OfficeHazOccObservationSummary>> ExecuteSave(OfficeHazOccObservationSummary entity, CancellationToken token)
		{
			return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccObservationSummary(entity, token);
		}
		#endregion Entity Execute Methods

		#region Method Implementation
		public void OnInitialised()
		{
			// With HasWorkStopped null, both flags stay false, so neither Yes nor No is shown as
			// chosen.
			if (HasWorkStopped != null)
			{
				// Writes the backing fields rather than the properties, so seeding does not write
				// back into HasWorkStopped or mark the view model dirty; each flag then gets its
				// own change notification.
				_workStoppedYes = Convert.ToBoolean(HasWorkStopped);
				RaisePropertyChanged(() => WorkStoppedYes);
				// Always the opposite of the Yes flag: a stored true gives Yes true and No false.
				_workStoppedNo = !Convert.ToBoolean(HasWorkStopped);
				RaisePropertyChanged(() => WorkStoppedNo);
			}
			// The blank check comes first, so a null or whitespace ReportTypeId gives false
			// without comparing it to the OB key.
			_isUnsafeActOrCondition = (!string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.OB));

			// Each call to OnInitialised registers the Description and ReportDate rules again
			// through AddPropertyValidation.
			CreateValidation();
			// Last step, so the view hears about the closure properties once the rest of the
			// set-up is done.
			SetClosureComments();
		}
		/// <summary>
		/// create validation rule for single or multi-property comparison
		/// </summary>
		private void CreateValidation()
		{
			// Null, empty or whitespace-only Description fails; any other text gives an empty
			// string.
			AddPropertyValidation(() => Description, () => (string.IsNullOrWhiteSpace(Description)) ? "Description cannot be blank." : string.Empty);
			// Only the absence of a date is checked; any ReportDate value passes.
			AddPropertyValidation(() => ReportDate, () => (!ReportDate.HasValue) ? "Reported date cannnot be blank." : string.Empty);
		}
		private void SetClosureComments()
		{
			// Sets the field rather than a property, so the two RaisePropertyChanged calls below
			// are what tell the view about the closure state.
			_isClosureCommentVisible = false;
			RaisePropertyChanged(() => ClosureComments);
			RaisePropertyChanged(() => IsClosureCommentVisible);
		}
		/// <summary>
		/// send notification that the observation date time changed
		/// </summary>
		public void OnObservationDateTimeChanged()
		{
			// Sends the possibly null DateTime with the token ObservationDateTimeChanged; only
			// recipients registered for DateTime? under that same token receive it.
			Messenger.Default.Send<DateTime?>(ObservationDateTime, "ObservationDateTimeChanged");
		}
		#endregion
		partial void OnImrIdChanging(ref string value);
		partial void OnImrIdChanged();
		partial void OnVesselIdChanging(ref string value);
		partial void OnVesselIdChanged();
		partial void OnReportDateChanging(ref DateTime? value);
		partial void OnReportDateChanged();
		partial void OnUpdatedDateChanging(ref DateTime? value);
		partial void OnUpdatedDateChanged();
		partial void OnCreatedByChanging(ref string value);
		partial void OnCreatedByChanged();
		/// <summary>
		/// No partial Changed hook is declared for ObservationDateTime, because the setter calls
		/// the public OnObservationDateTimeChanged above.
		/// </summary>
		partial void OnObservationDateTimeChanging(ref DateTime? value);
		partial void OnParentReportIdChanging(ref string value);
		partial void OnParentReportIdChanged();
		partial void OnClassificationIdChanging(ref string value);
		partial void OnClassificationIdChanged();
		partial void OnClassificationChanging(ref string value);
		partial void OnClassificationChanged();
		partial void OnShipRefNoChanging(ref string value);
		partial void OnShipRefNoChanged();
		partial void OnPotentialSeverityIdChanging(ref string value);
		partial void OnPotentialSeverityIdChanged();
		partial void OnRoleIdChanging(ref string value);
		partial void OnRoleIdChanged();
		partial void OnRoleNameChanging(ref string value);
		partial void OnRoleNameChanged();
		partial void OnObservationRaisedByUserIDChanging(ref string value);
		partial void OnObservationRaisedByUserIDChanged();
		partial void OnObservationRaisedByUserNameChanging(ref string value);
		partial void OnObservationRaisedByUserNameChanged();
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnShipOperationIdChanging(ref string value);
		partial void OnShipOperationIdChanged();
		partial void OnPossibleConsequenceIdChanging(ref string value);
		partial void OnPossibleConsequenceIdChanged();
		partial void OnImmediateActionTakenChanging(ref string value);
		partial void OnImmediateActionTakenChanged();
		partial void OnActIdChanging(ref string value);
		partial void OnActIdChanged();
		partial void OnCommentsChanging(ref string value);
		partial void OnCommentsChanged();
		/// <summary>
		/// Changing hooks receive the value by ref and Changed hooks run after the write; a partial
		/// void method with no implementing declaration is removed together with its calls.
		/// </summary>
		partial void OnHasWorkStoppedChanging(ref bool? value);
		partial void OnHasWorkStoppedChanged();
		partial void OnClosedDateChanging(ref DateTime? value);
		partial void OnClosedDateChanged();
		partial void OnReportTypeIdChanging(ref string value);
		partial void OnReportTypeIdChanged();
	}
}
