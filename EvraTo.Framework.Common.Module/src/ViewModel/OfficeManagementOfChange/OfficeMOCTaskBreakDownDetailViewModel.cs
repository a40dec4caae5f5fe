/*
 * Exposes each field of a wrapped OfficeMOCTaskBreakDownDetail entity as a view-model property
 * that reads from and writes straight through to the Entity held by the BaseEntityWrapper base
 * class. Every getter falls back to its type's default when no entity is present, and every setter
 * then does nothing at all. When an entity exists, a setter first passes the incoming value
 * through a Changing hook that may rewrite it. It stores the value, marks the wrapper dirty and
 * runs the Changed hook only if the value differs from the entity's current one, and raises a
 * property-changed notification either way. The constructor wraps a new entity and then runs the
 * creation and initialisation hooks in that order.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using OfficeMOCTaskBreakDownDetail = EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskBreakDownDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
	/// <summary>
	/// The OfficeMOCTaskBreakDownDetail view model
	/// </summary>
	public partial class OfficeMOCTaskBreakDownDetailViewModel : BaseEntityWrapper<OfficeMOCTaskBreakDownDetail>
	{


		/// <summary>
		/// View Model property for Entity property MtdId
		/// </summary>
		public string MtdId
		{
			// All getters share one shape: read the wrapped entity's field, or return the type's
			// default when there is no entity.
			get
			{
				// With no entity this yields null, so a caller cannot tell "no entity" from
				// "entity with MtdId unset".
				return (Entity != null ? Entity.MtdId : null);
			}
			// All setters share one shape. They guard on the entity, let the Changing hook adjust
			// the value, write and mark dirty only on a real difference, run the Changed hook, and
			// then notify.
			set
			{
				// Without an entity the assignment is dropped silently. No hook runs, nothing is
				// marked dirty and no notification is raised, so a binding keeps showing the old
				// value.
				if ( Entity != null)
				{
					// The value is passed by ref, so an implementation of this hook can replace
					// it. Whatever it leaves in value is what gets compared and stored below.
					OnMtdIdChanging(ref value);
					// For strings, object.Equals compares text ordinally and case-sensitively, so
					// changing "abc" to "ABC" counts as a change and marks the wrapper dirty.
					if (!object.Equals(Entity.MtdId, value))
					{
						// The entity is written before AddConditionalIsDirty and the Changed hook
						// run, so both already see the new value when they read the entity.
						Entity.MtdId = value;
						AddConditionalIsDirty();
						// This runs only on an actual change, so code placed in this hook is not
						// triggered by re-assigning the same value.
						OnMtdIdChanged();
					}
					// This runs on every assignment while an entity exists, even when the value
					// was equal and nothing was stored. The property is named through a lambda
					// rather than a string, so renaming the property also updates this reference.
					this.RaisePropertyChanged(() => MtdId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property ModId
		/// </summary>
		public string ModId
		{
			get
			{
				// Same fallback as the other string properties: null when no entity is wrapped.
				return (Entity != null ? Entity.ModId : null);
			}
			set
			{
				if ( Entity != null)
				{
					// Example: if an implementation of this hook trims "  M1 " to "M1" and the
					// entity already holds "M1", the comparison below finds them equal. Nothing is
					// written or marked dirty, but the notification still fires.
					OnModIdChanging(ref value);
					if (!object.Equals(Entity.ModId, value))
					{
						Entity.ModId = value;
						AddConditionalIsDirty();
						OnModIdChanged();
					}
					this.RaisePropertyChanged(() => ModId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CrewId
		/// </summary>
		public string CrewId
		{
			get
			{
				return (Entity != null ? Entity.CrewId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCrewIdChanging(ref value);
					// A null and an empty string are not equal here. Changing CrewId from null to
					// "" therefore writes "" to the entity and marks the wrapper dirty.
					if (!object.Equals(Entity.CrewId, value))
					{
						Entity.CrewId = value;
						AddConditionalIsDirty();
						OnCrewIdChanged();
					}
					this.RaisePropertyChanged(() => CrewId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CrewForeName
		/// </summary>
		public string CrewForeName
		{
			get
			{
				return (Entity != null ? Entity.CrewForeName : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCrewForeNameChanging(ref value);
					// Only CrewForeName is touched. CrewLastName, Forename and Surname are
					// separate entity fields, and no setter here copies one into another.
					if (!object.Equals(Entity.CrewForeName, value))
					{
						Entity.CrewForeName = value;
						AddConditionalIsDirty();
						OnCrewForeNameChanged();
					}
					this.RaisePropertyChanged(() => CrewForeName);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CrewLastName
		/// </summary>
		public string CrewLastName
		{
			get
			{
				return (Entity != null ? Entity.CrewLastName : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCrewLastNameChanging(ref value);
					if (!object.Equals(Entity.CrewLastName, value))
					{
						Entity.CrewLastName = value;
						AddConditionalIsDirty();
						OnCrewLastNameChanged();
					}
					this.RaisePropertyChanged(() => CrewLastName);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property RankId
		/// </summary>
		public string RankId
		{
			get
			{
				return (Entity != null ? Entity.RankId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnRankIdChanging(ref value);
					// RankId and Rank are stored independently. Setting one leaves the other
					// unchanged, so keeping them consistent is up to the caller or a hook
					// implementation.
					if (!object.Equals(Entity.RankId, value))
					{
						Entity.RankId = value;
						AddConditionalIsDirty();
						OnRankIdChanged();
					}
					this.RaisePropertyChanged(() => RankId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property Rank
		/// </summary>
		public string Rank
		{
			get
			{
				return (Entity != null ? Entity.Rank : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnRankChanging(ref value);
					if (!object.Equals(Entity.Rank, value))
					{
						Entity.Rank = value;
						AddConditionalIsDirty();
						OnRankChanged();
					}
					this.RaisePropertyChanged(() => Rank);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property StepDescription
		/// </summary>
		public string StepDescription
		{
			get
			{
				return (Entity != null ? Entity.StepDescription : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnStepDescriptionChanging(ref value);
					// The comparison sees the value after OnStepDescriptionChanging has run, not
					// the raw value the caller assigned.
					if (!object.Equals(Entity.StepDescription, value))
					{
						Entity.StepDescription = value;
						AddConditionalIsDirty();
						OnStepDescriptionChanged();
					}
					this.RaisePropertyChanged(() => StepDescription);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property TaskDescription
		/// </summary>
		public string TaskDescription
		{
			get
			{
				return (Entity != null ? Entity.TaskDescription : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnTaskDescriptionChanging(ref value);
					if (!object.Equals(Entity.TaskDescription, value))
					{
						Entity.TaskDescription = value;
						AddConditionalIsDirty();
						OnTaskDescriptionChanged();
					}
					this.RaisePropertyChanged(() => TaskDescription);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property EstCompletionDateTime
		/// </summary>
		public DateTime? EstCompletionDateTime
		{
			get
			{
				// default(DateTime?) is null, so an absent entity and an entity with no estimated
				// completion date read the same.
				return (Entity != null ? Entity.EstCompletionDateTime : default(DateTime?));
			}
			set
			{
				if ( Entity != null)
				{
					OnEstCompletionDateTimeChanging(ref value);
					// Both operands are boxed nullable DateTimes. Two nulls compare equal, null
					// against a date counts as a change, and two dates compare by their DateTime
					// values.
					if (!object.Equals(Entity.EstCompletionDateTime, value))
					{
						Entity.EstCompletionDateTime = value;
						AddConditionalIsDirty();
						OnEstCompletionDateTimeChanged();
					}
					this.RaisePropertyChanged(() => EstCompletionDateTime);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property IsDeleted
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				// Reads false when no entity is wrapped, the same as an entity that is not marked
				// deleted.
				return (Entity != null ? Entity.IsDeleted : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnIsDeletedChanging(ref value);
					// The bools are boxed for object.Equals but compared by value, so assigning
					// false over false is not treated as a change.
					if (!object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
						OnIsDeletedChanged();
					}
					this.RaisePropertyChanged(() => IsDeleted);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property MtdIdParent
		/// </summary>
		public string MtdIdParent
		{
			get
			{
				return (Entity != null ? Entity.MtdIdParent : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnMtdIdParentChanging(ref value);
					// MtdIdParent is a plain string copied to the entity. Nothing here checks it
					// against MtdId or any other record.
					if (!object.Equals(Entity.MtdIdParent, value))
					{
						Entity.MtdIdParent = value;
						AddConditionalIsDirty();
						OnMtdIdParentChanged();
					}
					this.RaisePropertyChanged(() => MtdIdParent);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property TaskSequenceNumber
		/// </summary>
		public string TaskSequenceNumber
		{
			get
			{
				// TaskSequenceNumber is a string, so comparisons are textual. Changing "1" to "01"
				// counts as a change even though both read as the same number.
				return (Entity != null ? Entity.TaskSequenceNumber : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnTaskSequenceNumberChanging(ref value);
					if (!object.Equals(Entity.TaskSequenceNumber, value))
					{
						Entity.TaskSequenceNumber = value;
						AddConditionalIsDirty();
						OnTaskSequenceNumberChanged();
					}
					this.RaisePropertyChanged(() => TaskSequenceNumber);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property TaskOrderSequence
		/// </summary>
		public decimal? TaskOrderSequence
		{
			get
			{
				// Null when no entity is wrapped, which is the same as an entity with no order
				// value.
				return (Entity != null ? Entity.TaskOrderSequence : default(decimal?));
			}
			set
			{
				if ( Entity != null)
				{
					OnTaskOrderSequenceChanging(ref value);
					// Decimal equality ignores scale. If the entity holds 1.0m and 1.00m is
					// assigned, they compare equal, so the entity keeps 1.0m and nothing is marked
					// dirty.
					if (!object.Equals(Entity.TaskOrderSequence, value))
					{
						Entity.TaskOrderSequence = value;
						AddConditionalIsDirty();
						OnTaskOrderSequenceChanged();
					}
					this.RaisePropertyChanged(() => TaskOrderSequence);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property StartDateTime
		/// </summary>
		public DateTime? StartDateTime
		{
			get
			{
				// Null both when no entity is wrapped and when the entity has no start time.
				return (Entity != null ? Entity.StartDateTime : default(DateTime?));
			}
			set
			{
				if ( Entity != null)
				{
					OnStartDateTimeChanging(ref value);
					// Nothing here relates StartDateTime to EstCompletionDateTime or CompletedOn.
					// Each date setter checks only its own field.
					if (!object.Equals(Entity.StartDateTime, value))
					{
						Entity.StartDateTime = value;
						AddConditionalIsDirty();
						OnStartDateTimeChanged();
					}
					this.RaisePropertyChanged(() => StartDateTime);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property StaffTypeId
		/// </summary>
		public string StaffTypeId
		{
			get
			{
				return (Entity != null ? Entity.StaffTypeId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnStaffTypeIdChanging(ref value);
					// StaffTypeId and StaffType are separate fields, and changing one does not
					// update the other.
					if (!object.Equals(Entity.StaffTypeId, value))
					{
						Entity.StaffTypeId = value;
						AddConditionalIsDirty();
						OnStaffTypeIdChanged();
					}
					this.RaisePropertyChanged(() => StaffTypeId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property StaffType
		/// </summary>
		public string StaffType
		{
			get
			{
				return (Entity != null ? Entity.StaffType : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnStaffTypeChanging(ref value);
					if (!object.Equals(Entity.StaffType, value))
					{
						Entity.StaffType = value;
						AddConditionalIsDirty();
						OnStaffTypeChanged();
					}
					this.RaisePropertyChanged(() => StaffType);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property TempCrewId
		/// </summary>
		public string TempCrewId
		{
			get
			{
				return (Entity != null ? Entity.TempCrewId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnTempCrewIdChanging(ref value);
					// Same guarded write-through as the other string properties; a hook
					// implementation may still rewrite the value first.
					if (!object.Equals(Entity.TempCrewId, value))
					{
						Entity.TempCrewId = value;
						AddConditionalIsDirty();
						OnTempCrewIdChanged();
					}
					this.RaisePropertyChanged(() => TempCrewId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property Forename
		/// </summary>
		public string Forename
		{
			get
			{
				return (Entity != null ? Entity.Forename : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnForenameChanging(ref value);
					if (!object.Equals(Entity.Forename, value))
					{
						Entity.Forename = value;
						AddConditionalIsDirty();
						OnForenameChanged();
					}
					this.RaisePropertyChanged(() => Forename);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property Surname
		/// </summary>
		public string Surname
		{
			get
			{
				return (Entity != null ? Entity.Surname : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnSurnameChanging(ref value);
					if (!object.Equals(Entity.Surname, value))
					{
						Entity.Surname = value;
						AddConditionalIsDirty();
						OnSurnameChanged();
					}
					this.RaisePropertyChanged(() => Surname);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CompanyName
		/// </summary>
		public string CompanyName
		{
			get
			{
				return (Entity != null ? Entity.CompanyName : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCompanyNameChanging(ref value);
					// Empty and whitespace strings are stored as given, because the only filter
					// before the write is the optional Changing hook.
					if (!object.Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
						OnCompanyNameChanged();
					}
					this.RaisePropertyChanged(() => CompanyName);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property ThirdPartyRankDescription
		/// </summary>
		public string ThirdPartyRankDescription
		{
			get
			{
				return (Entity != null ? Entity.ThirdPartyRankDescription : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnThirdPartyRankDescriptionChanging(ref value);
					if (!object.Equals(Entity.ThirdPartyRankDescription, value))
					{
						Entity.ThirdPartyRankDescription = value;
						AddConditionalIsDirty();
						OnThirdPartyRankDescriptionChanged();
					}
					this.RaisePropertyChanged(() => ThirdPartyRankDescription);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property Comment
		/// </summary>
		public string Comment
		{
			get
			{
				return (Entity != null ? Entity.Comment : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCommentChanging(ref value);
					// Only the Comment text is written here; the CommentDetail object further down
					// is a separate field and is not touched.
					if (!object.Equals(Entity.Comment, value))
					{
						Entity.Comment = value;
						AddConditionalIsDirty();
						OnCommentChanged();
					}
					this.RaisePropertyChanged(() => Comment);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property VrtId
		/// </summary>
		public string VrtId
		{
			get
			{
				return (Entity != null ? Entity.VrtId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnVrtIdChanging(ref value);
					if (!object.Equals(Entity.VrtId, value))
					{
						Entity.VrtId = value;
						AddConditionalIsDirty();
						OnVrtIdChanged();
					}
					this.RaisePropertyChanged(() => VrtId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property VrtDescription
		/// </summary>
		public string VrtDescription
		{
			get
			{
				return (Entity != null ? Entity.VrtDescription : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnVrtDescriptionChanging(ref value);
					// VrtId and VrtDescription are written independently, like the other
					// id/description pairs in this class.
					if (!object.Equals(Entity.VrtDescription, value))
					{
						Entity.VrtDescription = value;
						AddConditionalIsDirty();
						OnVrtDescriptionChanged();
					}
					this.RaisePropertyChanged(() => VrtDescription);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property RowIdentifier
		/// </summary>
		public Guid? RowIdentifier
		{
			get
			{
				// Null when no entity is wrapped.
				return (Entity != null ? Entity.RowIdentifier : default(Guid?));
			}
			set
			{
				if ( Entity != null)
				{
					OnRowIdentifierChanging(ref value);
					// A null Guid and Guid.Empty are different values here, so switching between
					// them counts as a change and marks the wrapper dirty.
					if (!object.Equals(Entity.RowIdentifier, value))
					{
						Entity.RowIdentifier = value;
						AddConditionalIsDirty();
						OnRowIdentifierChanged();
					}
					this.RaisePropertyChanged(() => RowIdentifier);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CommentDetail
		/// </summary>
		public OfficeMOCTaskBreakDownCommentHistory CommentDetail
		{
			get
			{
				// The getter hands out the entity's own CommentDetail object. Edits made to that
				// object's members bypass this setter, so they raise no notification and no dirty
				// marking from here.
				return (Entity != null ? Entity.CommentDetail : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCommentDetailChanging(ref value);
					// This uses the Equals of OfficeMOCTaskBreakDownCommentHistory. Unless that
					// class overrides it, only assigning a different instance counts as a change,
					// and re-assigning the same instance after editing it does not.
					if (!object.Equals(Entity.CommentDetail, value))
					{
						Entity.CommentDetail = value;
						AddConditionalIsDirty();
						OnCommentDetailChanged();
					}
					this.RaisePropertyChanged(() => CommentDetail);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property AttachmentCount
		/// </summary>
		public int AttachmentCount
		{
			get
			{
				// Reads 0 when no entity is wrapped, which cannot be told apart from an entity
				// with no attachments.
				return (Entity != null ? Entity.AttachmentCount : 0);
			}
			set
			{
				if ( Entity != null)
				{
					OnAttachmentCountChanging(ref value);
					// Any int is accepted, including negative values. Only the Changing hook can
					// limit what reaches the entity.
					if (!object.Equals(Entity.AttachmentCount, value))
					{
						Entity.AttachmentCount = value;
						AddConditionalIsDirty();
						OnAttachmentCountChanged();
					}
					this.RaisePropertyChanged(() => AttachmentCount);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property UserIdResponsibility
		/// </summary>
		public string UserIdResponsibility
		{
			get
			{
				return (Entity != null ? Entity.UserIdResponsibility : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnUserIdResponsibilityChanging(ref value);
					if (!object.Equals(Entity.UserIdResponsibility, value))
					{
						Entity.UserIdResponsibility = value;
						AddConditionalIsDirty();
						OnUserIdResponsibilityChanged();
					}
					this.RaisePropertyChanged(() => UserIdResponsibility);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property PermitsAvailable
		/// </summary>
		public bool PermitsAvailable
		{
			get
			{
				// False when no entity is wrapped.
				return (Entity != null ? Entity.PermitsAvailable : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnPermitsAvailableChanging(ref value);
					if (!object.Equals(Entity.PermitsAvailable, value))
					{
						Entity.PermitsAvailable = value;
						AddConditionalIsDirty();
						OnPermitsAvailableChanged();
					}
					this.RaisePropertyChanged(() => PermitsAvailable);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property LinkedWorkOrder
		/// </summary>
		public bool LinkedWorkOrder
		{
			get
			{
				return (Entity != null ? Entity.LinkedWorkOrder : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnLinkedWorkOrderChanging(ref value);
					// LinkedWorkOrder, LinkedJSA, LinkedRequisition and LinkedDefect are
					// independent flags. Setting one never updates the others.
					if (!object.Equals(Entity.LinkedWorkOrder, value))
					{
						Entity.LinkedWorkOrder = value;
						AddConditionalIsDirty();
						OnLinkedWorkOrderChanged();
					}
					this.RaisePropertyChanged(() => LinkedWorkOrder);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property LinkedJSA
		/// </summary>
		public bool LinkedJSA
		{
			get
			{
				return (Entity != null ? Entity.LinkedJSA : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnLinkedJSAChanging(ref value);
					if (!object.Equals(Entity.LinkedJSA, value))
					{
						Entity.LinkedJSA = value;
						AddConditionalIsDirty();
						OnLinkedJSAChanged();
					}
					this.RaisePropertyChanged(() => LinkedJSA);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property LinkedRequisition
		/// </summary>
		public bool LinkedRequisition
		{
			get
			{
				// Same false fallback as the other flag properties.
				return (Entity != null ? Entity.LinkedRequisition : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnLinkedRequisitionChanging(ref value);
					if (!object.Equals(Entity.LinkedRequisition, value))
					{
						Entity.LinkedRequisition = value;
						AddConditionalIsDirty();
						OnLinkedRequisitionChanged();
					}
					this.RaisePropertyChanged(() => LinkedRequisition);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property LinkedDefect
		/// </summary>
		public bool LinkedDefect
		{
			get
			{
				return (Entity != null ? Entity.LinkedDefect : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnLinkedDefectChanging(ref value);
					if (!object.Equals(Entity.LinkedDefect, value))
					{
						Entity.LinkedDefect = value;
						AddConditionalIsDirty();
						OnLinkedDefectChanged();
					}
					this.RaisePropertyChanged(() => LinkedDefect);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property ActionsAvailable
		/// </summary>
		public bool ActionsAvailable
		{
			get
			{
				return (Entity != null ? Entity.ActionsAvailable : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnActionsAvailableChanging(ref value);
					// Same value comparison as the other bool flags: re-assigning the current
					// value neither stores nor marks dirty.
					if (!object.Equals(Entity.ActionsAvailable, value))
					{
						Entity.ActionsAvailable = value;
						AddConditionalIsDirty();
						OnActionsAvailableChanged();
					}
					this.RaisePropertyChanged(() => ActionsAvailable);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property StatusId
		/// </summary>
		public string StatusId
		{
			get
			{
				return (Entity != null ? Entity.StatusId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnStatusIdChanging(ref value);
					// StatusId and Status are stored independently, with no lookup between them.
					if (!object.Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
						OnStatusIdChanged();
					}
					this.RaisePropertyChanged(() => StatusId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property Status
		/// </summary>
		public string Status
		{
			get
			{
				return (Entity != null ? Entity.Status : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnStatusChanging(ref value);
					if (!object.Equals(Entity.Status, value))
					{
						Entity.Status = value;
						AddConditionalIsDirty();
						OnStatusChanged();
					}
					this.RaisePropertyChanged(() => Status);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CompletedOn
		/// </summary>
		public DateTime? CompletedOn
		{
			get
			{
				// Null when no entity is wrapped or when the entity has no completion date.
				return (Entity != null ? Entity.CompletedOn : default(DateTime?));
			}
			set
			{
				if ( Entity != null)
				{
					OnCompletedOnChanging(ref value);
					// Setting CompletedOn does not set CompletedBy or CompletionDescription, and
					// those setters do not set this one.
					if (!object.Equals(Entity.CompletedOn, value))
					{
						Entity.CompletedOn = value;
						AddConditionalIsDirty();
						OnCompletedOnChanged();
					}
					this.RaisePropertyChanged(() => CompletedOn);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CompletionDescription
		/// </summary>
		public string CompletionDescription
		{
			get
			{
				return (Entity != null ? Entity.CompletionDescription : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCompletionDescriptionChanging(ref value);
					if (!object.Equals(Entity.CompletionDescription, value))
					{
						Entity.CompletionDescription = value;
						AddConditionalIsDirty();
						OnCompletionDescriptionChanged();
					}
					this.RaisePropertyChanged(() => CompletionDescription);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property CompletedBy
		/// </summary>
		public string CompletedBy
		{
			get
			{
				return (Entity != null ? Entity.CompletedBy : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnCompletedByChanging(ref value);
					if (!object.Equals(Entity.CompletedBy, value))
					{
						Entity.CompletedBy = value;
						AddConditionalIsDirty();
						OnCompletedByChanged();
					}
					this.RaisePropertyChanged(() => CompletedBy);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property EtdId
		/// </summary>
		public string EtdId
		{
			get
			{
				return (Entity != null ? Entity.EtdId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnEtdIdChanging(ref value);
					// Same guarded write-through as the other string properties.
					if (!object.Equals(Entity.EtdId, value))
					{
						Entity.EtdId = value;
						AddConditionalIsDirty();
						OnEtdIdChanged();
					}
					this.RaisePropertyChanged(() => EtdId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property EscalationReviewRemark
		/// </summary>
		public string EscalationReviewRemark
		{
			get
			{
				return (Entity != null ? Entity.EscalationReviewRemark : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnEscalationReviewRemarkChanging(ref value);
					if (!object.Equals(Entity.EscalationReviewRemark, value))
					{
						Entity.EscalationReviewRemark = value;
						AddConditionalIsDirty();
						OnEscalationReviewRemarkChanged();
					}
					this.RaisePropertyChanged(() => EscalationReviewRemark);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property EscalationTaskStatusId
		/// </summary>
		public string EscalationTaskStatusId
		{
			get
			{
				return (Entity != null ? Entity.EscalationTaskStatusId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnEscalationTaskStatusIdChanging(ref value);
					// EscalationTaskStatusId and EscalationTaskStatus are written independently,
					// like StatusId and Status.
					if (!object.Equals(Entity.EscalationTaskStatusId, value))
					{
						Entity.EscalationTaskStatusId = value;
						AddConditionalIsDirty();
						OnEscalationTaskStatusIdChanged();
					}
					this.RaisePropertyChanged(() => EscalationTaskStatusId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property EscalationTaskStatus
		/// </summary>
		public string EscalationTaskStatus
		{
			get
			{
				return (Entity != null ? Entity.EscalationTaskStatus : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnEscalationTaskStatusChanging(ref value);
					if (!object.Equals(Entity.EscalationTaskStatus, value))
					{
						Entity.EscalationTaskStatus = value;
						AddConditionalIsDirty();
						OnEscalationTaskStatusChanged();
					}
					this.RaisePropertyChanged(() => EscalationTaskStatus);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property MedId
		/// </summary>
		public string MedId
		{
			get
			{
				return (Entity != null ? Entity.MedId : null);
			}
			set
			{
				if ( Entity != null)
				{
					OnMedIdChanging(ref value);
					if (!object.Equals(Entity.MedId, value))
					{
						Entity.MedId = value;
						AddConditionalIsDirty();
						OnMedIdChanged();
					}
					this.RaisePropertyChanged(() => MedId);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property IsEscalationTaskApproved
		/// </summary>
		public bool? IsEscalationTaskApproved
		{
			get
			{
				// This flag has three states. Null is returned both when no entity is wrapped and
				// when the entity holds no decision.
				return (Entity != null ? Entity.IsEscalationTaskApproved : default(bool?));
			}
			set
			{
				if ( Entity != null)
				{
					OnIsEscalationTaskApprovedChanging(ref value);
					// Null, true and false are all distinct here. Moving from null to false counts
					// as a change and marks the wrapper dirty, while false to false does not.
					if (!object.Equals(Entity.IsEscalationTaskApproved, value))
					{
						Entity.IsEscalationTaskApproved = value;
						AddConditionalIsDirty();
						OnIsEscalationTaskApprovedChanged();
					}
					this.RaisePropertyChanged(() => IsEscalationTaskApproved);
				}
			}
		}


		/// <summary>
		/// View Model property for Entity property IsTaskWithExpiredPermit
		/// </summary>
		public bool IsTaskWithExpiredPermit
		{
			get
			{
				// False when no entity is wrapped.
				return (Entity != null ? Entity.IsTaskWithExpiredPermit : false);
			}
			set
			{
				if ( Entity != null)
				{
					OnIsTaskWithExpiredPermitChanging(ref value);
					// Same value comparison as the other bool properties; the hook may still flip
					// the value before it is compared.
					if (!object.Equals(Entity.IsTaskWithExpiredPermit, value))
					{
						Entity.IsTaskWithExpiredPermit = value;
						AddConditionalIsDirty();
						OnIsTaskWithExpiredPermitChanged();
					}
					this.RaisePropertyChanged(() => IsTaskWithExpiredPermit);
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OfficeMOCTaskBreakDownDetailViewModel"/> class.
		/// </summary>
		public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new OfficeMOCTaskBreakDownDetail(), context, true, isStartMarkingDirty, true)
		{
			// By this point the base constructor has received a new empty
			// OfficeMOCTaskBreakDownDetail, so getters read that entity's defaults until it is
			// changed. OnCreated runs first.
			OnCreated();
			// OnInitialised runs after OnCreated, so code placed here can rely on anything
			// OnCreated set up.
			OnInitialised();
		}
		/// <summary>
		/// Each property has a Changing hook and a Changed hook. If no other part of this partial
		/// class implements a hook, calling it does nothing and the setter behaves as a plain
		/// write-through.
		/// </summary>
		partial void OnMtdIdChanging(ref string value);
		/// <summary>
		/// A Changed hook runs only after the entity was written and the wrapper marked dirty, and
		/// before the property-changed notification is raised.
		/// </summary>
		partial void OnMtdIdChanged();
		partial void OnModIdChanging(ref string value);
		partial void OnModIdChanged();
		partial void OnCrewIdChanging(ref string value);
		partial void OnCrewIdChanged();
		partial void OnCrewForeNameChanging(ref string value);
		partial void OnCrewForeNameChanged();
		partial void OnCrewLastNameChanging(ref string value);
		partial void OnCrewLastNameChanged();
		partial void OnRankIdChanging(ref string value);
		partial void OnRankIdChanged();
		partial void OnRankChanging(ref string value);
		partial void OnRankChanged();
		partial void OnStepDescriptionChanging(ref string value);
		partial void OnStepDescriptionChanged();
		partial void OnTaskDescriptionChanging(ref string value);
		partial void OnTaskDescriptionChanged();
		partial void OnEstCompletionDateTimeChanging(ref DateTime? value);
		partial void OnEstCompletionDateTimeChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnMtdIdParentChanging(ref string value);
		partial void OnMtdIdParentChanged();
		partial void OnTaskSequenceNumberChanging(ref string value);
		partial void OnTaskSequenceNumberChanged();
		partial void OnTaskOrderSequenceChanging(ref decimal? value);
		partial void OnTaskOrderSequenceChanged();
		partial void OnStartDateTimeChanging(ref DateTime? value);
		partial void OnStartDateTimeChanged();
		partial void OnStaffTypeIdChanging(ref string value);
		partial void OnStaffTypeIdChanged();
		partial void OnStaffTypeChanging(ref string value);
		partial void OnStaffTypeChanged();
		partial void OnTempCrewIdChanging(ref string value);
		partial void OnTempCrewIdChanged();
		partial void OnForenameChanging(ref string value);
		partial void OnForenameChanged();
		partial void OnSurnameChanging(ref string value);
		partial void OnSurnameChanged();
		partial void OnCompanyNameChanging(ref string value);
		partial void OnCompanyNameChanged();
		partial void OnThirdPartyRankDescriptionChanging(ref string value);
		partial void OnThirdPartyRankDescriptionChanged();
		partial void OnCommentChanging(ref string value);
		partial void OnCommentChanged();
		partial void OnVrtIdChanging(ref string value);
		partial void OnVrtIdChanged();
		partial void OnVrtDescriptionChanging(ref string value);
		partial void OnVrtDescriptionChanged();
		partial void OnRowIdentifierChanging(ref Guid? value);
		partial void OnRowIdentifierChanged();
		/// <summary>
		/// Because the value is passed by ref, an implementation can substitute a different
		/// CommentDetail instance or null before the equality check.
		/// </summary>
		partial void OnCommentDetailChanging(ref OfficeMOCTaskBreakDownCommentHistory value);
		partial void OnCommentDetailChanged();
		/// <summary>
		/// An implementation could use this hook to clamp AttachmentCount, since the setter itself
		/// accepts any int.
		/// </summary>
		partial void OnAttachmentCountChanging(ref int value);
		partial void OnAttachmentCountChanged();
		partial void OnUserIdResponsibilityChanging(ref string value);
		partial void OnUserIdResponsibilityChanged();
		partial void OnPermitsAvailableChanging(ref bool value);
		partial void OnPermitsAvailableChanged();
		partial void OnLinkedWorkOrderChanging(ref bool value);
		partial void OnLinkedWorkOrderChanged();
		partial void OnLinkedJSAChanging(ref bool value);
		partial void OnLinkedJSAChanged();
		partial void OnLinkedRequisitionChanging(ref bool value);
		partial void OnLinkedRequisitionChanged();
		partial void OnLinkedDefectChanging(ref bool value);
		partial void OnLinkedDefectChanged();
		partial void OnActionsAvailableChanging(ref bool value);
		partial void OnActionsAvailableChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();
		partial void OnStatusChanging(ref string value);
		partial void OnStatusChanged();
		partial void OnCompletedOnChanging(ref DateTime? value);
		partial void OnCompletedOnChanged();
		partial void OnCompletionDescriptionChanging(ref string value);
		partial void OnCompletionDescriptionChanged();
		partial void OnCompletedByChanging(ref string value);
		partial void OnCompletedByChanged();
		partial void OnEtdIdChanging(ref string value);
		partial void OnEtdIdChanged();
		partial void OnEscalationReviewRemarkChanging(ref string value);
		partial void OnEscalationReviewRemarkChanged();
		partial void OnEscalationTaskStatusIdChanging(ref string value);
		partial void OnEscalationTaskStatusIdChanged();
		partial void OnEscalationTaskStatusChanging(ref string value);
		partial void OnEscalationTaskStatusChanged();
		partial void OnMedIdChanging(ref string value);
		partial void OnMedIdChanged();
		/// <summary>
		/// This hook receives a nullable bool, so an implementation must handle null as well as
		/// true and false.
		/// </summary>
		partial void OnIsEscalationTaskApprovedChanging(ref bool? value);
		partial void OnIsEscalationTaskApprovedChanged();
		/// <summary>
		/// Last hook pair; each of the 46 properties above has exactly one Changing and one Changed
		/// declaration in this list.
		/// </summary>
		partial void OnIsTaskWithExpiredPermitChanging(ref bool value);
		partial void OnIsTaskWithExpiredPermitChanged();
	}
}
