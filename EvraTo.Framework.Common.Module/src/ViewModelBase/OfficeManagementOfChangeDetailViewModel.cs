/*
 * Wraps a management-of-change request entity for a detail screen, exposing most entity fields as
 * notifying properties whose setters write through to the entity and call the dirty check only on
 * a real change. OnInitialised builds the derived state from the loaded entity in a fixed order:
 * affected-area and approval text, component and stakeholder child view models, the status colour,
 * editable date and type copies, and the off-hire flag, with the validation rules registered last.
 * Editable copies such as ProposedStartDateTime live in fields of this class rather than on the
 * entity, and the date and type rules check those copies. Validate combines the registered field
 * rules with a task-breakdown check when editing, ExecuteSave sends the entity through the MOC
 * service, and Cleanup releases the approver and stakeholder child view models before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using MOCApproverType = EvraTo.DataServices.Shared.Enumerations.Document.MOCApproverType;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [SuppressMessage("Microsoft.Design", "CA1001: TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class OfficeManagementOfChangeDetailViewModel :BaseEntityWrapper<OfficeManagementOfChangeDetail>
    {
        #region Members
        /// <summary>
        /// The view supplies this check for the task breakdown rows. It is only consulted when
        /// editing and when the list is not empty.
        /// </summary>
        public Func<bool> ValidatesTaskBreakdownList;
        /// <summary>
        /// Assigned only when the current-user lookup returns a user, so it is null until the first
        /// successful lookup and then keeps the last id found. OnInitialised and GetLoggedInUser
        /// both match stakeholder rows against it.
        /// </summary>
        private string _userId;
        /// <summary>
        /// When this flag is true, Validate skips the task breakdown requirement.
        /// </summary>
        private bool _isAddMOC;
        /// <summary>
        /// Set to true as the very last step of OnInitialised, after the validation rules have been
        /// registered.
        /// </summary>
        private bool _isIntialized;
        private List<OfficeMOCTaskBreakDownDetail> _taskBreakdownList;
        /// <summary>
        /// Editable copy of ProposedStartDate that the date rules check. Its property setter stores
        /// the value and raises a change without writing to Entity or calling the dirty check.
        /// </summary>
        private DateTime? _proposedStartDateTime;
        /// <summary>
        /// Editable copy of EstimatedEndDate, filled in OnInitialised unless the entity holds
        /// DateTime.MinValue. Like the start copy, its setter does not touch Entity.
        /// </summary>
        private DateTime? _estimatedEndDateTime;
        /// <summary>
        /// Nullable copy of IsTemporary that the type-of-change rule checks. Assigning it through
        /// its property does not change Entity.IsTemporary.
        /// </summary>
        private bool? _isTemporaryNullable;
        /// <summary>
        /// Backing field for AffectedAreaCount. OnInitialised writes it directly from the number of
        /// affected-area rows, so after such a load it equals AffectedAreaList.Count. Without such
        /// rows it keeps its prior value, which is 0 for a new instance.
        /// </summary>
        private int _affectedAreaCount;
        /// <summary>
        /// Comma-joined affected-area descriptions, written directly by OnInitialised alongside the
        /// count and from the same filter.
        /// </summary>
        private string _affectedAreaDetail;
        /// <summary>
        /// Comma-joined descriptions of the approval-required attribute rows, assigned through
        /// ApprovalRequiredDetail during OnInitialised.
        /// </summary>
        private string _approvalRequiredDetail;
        /// <summary>
        /// Off-hire flag derived from IsOffHireRequired at load. The off-hire period and
        /// period-unit rules read it through OffHireRequired.
        /// </summary>
        private bool _offHireRequired;
        /// <summary>
        /// Child view models, one for each hierarchy mapping on the entity.
        /// </summary>
        private SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> _componentList;
        /// <summary>
        /// "Yes" or "No" text derived from _offHireRequired, and only in OnInitialised.
        /// </summary>
        private string _offHirePeriodRequiredText;
        private List<OfficeMOCAttributeDetail> _affectedAreaList;
        /// <summary>
        /// Backing field for StatusColor. SetStatusColor writes it, and only when StatusId matches
        /// one of the listed statuses.
        /// </summary>
        private KPI _statusColor;
        private KPI _riskColor;
        /// <summary>
        /// Approver view model, built from the first Approver row. It is an empty view model when
        /// the entity has no approver or stakeholder rows at all.
        /// </summary>
        private OfficeMOCApproverStakeholderDetailViewModel _approverDetails;
        /// <summary>
        /// View model for the current user's stakeholder row, or an empty one when no row matches.
        /// It is replaced once the asynchronous user lookup finds a matching row.
        /// </summary>
        private OfficeMOCApproverStakeholderDetailViewModel _stakeholderDetails;
        /// <summary>
        /// Holds stakeholder rows only. Each row gets its Status and IsPending set from its
        /// comments during OnInitialised.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMOCApproverStakeholderDetailViewModel> _stakeholderList;
        #endregion Members

        #region Properties
        /// <summary>
        /// OnInitialised reads ModId to tell a saved request from a new one. Setting it before
        /// initialisation therefore changes whether the type-of-change field starts filled.
        /// </summary>
        public string ModId
        {
            get
            {
                // All wrapped properties read through to Entity. They return null, false or 0 when
                // there is no entity, and their setters do nothing in that case.
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    // The entity is only marked dirty when the value really changes. The change
                    // notification is still raised on every set, including unchanged values.
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares two strings by value and treats two nulls as equal,
                    // so assigning null over null skips the dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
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

        public string InitiatedBy
        {
            get
            {
                return Entity == null ? null : Entity.InitiatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitiatedBy, value))
                    {
                        Entity.InitiatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatedBy);
                }
            }
        }

        public DateTime? RequestDate
        {
            get
            {
                return Entity == null ? null : Entity.RequestDate;
            }
            set
            {
                if (Entity != null)
                {
                    // For DateTime? both sides are boxed. object.Equals treats null and null as
                    // equal and otherwise compares the dates, so setting the same date again skips
                    // the dirty call.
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
        /// Loaded value of the proposed start date. The date rules and the view edit
        /// ProposedStartDateTime instead, and OnInitialised copies this value into it unless it
        /// equals DateTime.MinValue.
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get
            {
                return Entity == null ? null : Entity.ProposedStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProposedStartDate, value))
                    {
                        Entity.ProposedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedStartDate);
                }
            }
        }

        /// <summary>
        /// Loaded value of the estimated end date. It is copied into EstimatedEndDateTime in
        /// OnInitialised under the same MinValue check as the start date.
        /// </summary>
        public DateTime? EstimatedEndDate
        {
            get
            {
                return Entity == null ? null : Entity.EstimatedEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity, so this getter cannot tell an unset type of change
        /// from a false one. OnInitialised copies it to IsTemporaryNullable only for saved
        /// requests.
        /// </summary>
        public bool IsTemporary
        {
            get
            {
                return Entity != null && Entity.IsTemporary;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two boxed bools compares their values, so re-assigning the
                    // current value skips the dirty call.
                    if (!object.Equals(Entity.IsTemporary, value))
                    {
                        Entity.IsTemporary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemporary);
                }
            }
        }

        /// <summary>
        /// Checked by a rule registered in AddPropertyValidation. Null, empty or whitespace-only
        /// text fails, and the same applies to name, details and reason of change.
        /// </summary>
        public string ObjectOfChange
        {
            get
            {
                return Entity == null ? null : Entity.ObjectOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObjectOfChange, value))
                    {
                        Entity.ObjectOfChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObjectOfChange);
                }
            }
        }

        public string DetailsOfChange
        {
            get
            {
                return Entity == null ? null : Entity.DetailsOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DetailsOfChange, value))
                    {
                        Entity.DetailsOfChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailsOfChange);
                }
            }
        }

        public string ReasonForChange
        {
            get
            {
                return Entity == null ? null : Entity.ReasonForChange;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonForChange, value))
                    {
                        Entity.ReasonForChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonForChange);
                }
            }
        }

        /// <summary>
        /// Holds the status key. Status and StatusShortCode are separate entity fields, and setting
        /// this property does not update them.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity == null ? null : Entity.StatusId;
            }
            set
            {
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

        /// <summary>
        /// Display text for the status. OnInitialised never reads it, and the colour comes only
        /// from StatusId.
        /// </summary>
        public string Status
        {
            get
            {
                return Entity == null ? null : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string Reason
        {
            get
            {
                return Entity == null ? null : Entity.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string ClosedRemark
        {
            get
            {
                return Entity == null ? null : Entity.ClosedRemark;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedRemark, value))
                    {
                        Entity.ClosedRemark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedRemark);
                }
            }
        }

        public string PreviousModId
        {
            get
            {
                return Entity == null ? null : Entity.PreviousModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousModId, value))
                    {
                        Entity.PreviousModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousModId);
                }
            }
        }

        public bool IsCopyRA
        {
            get
            {
                return Entity != null && Entity.IsCopyRA;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCopyRA, value))
                    {
                        Entity.IsCopyRA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCopyRA);
                }
            }
        }

        /// <summary>
        /// The category rule checks CategoryId, not Category, so a filled description with a blank
        /// id still fails.
        /// </summary>
        public string CategoryId
        {
            get
            {
                return Entity == null ? null : Entity.CategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get
            {
                return Entity == null ? null : Entity.Category;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public DateTime? NextReviewDate
        {
            get
            {
                return Entity == null ? null : Entity.NextReviewDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextReviewDate, value))
                    {
                        Entity.NextReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextReviewDate);
                }
            }
        }

        public string MoaIdType
        {
            get
            {
                return Entity == null ? null : Entity.MoaIdType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MoaIdType, value))
                    {
                        Entity.MoaIdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MoaIdType);
                }
            }
        }

        public string Type
        {
            get
            {
                return Entity == null ? null : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string NameOfChange
        {
            get
            {
                return Entity == null ? null : Entity.NameOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NameOfChange);
                }
            }
        }

        /// <summary>
        /// Nullable answer to the off-hire question. OnInitialised converts it once, and later
        /// changes through this setter do not update OffHireRequired or its Yes/No text.
        /// </summary>
        public bool? IsOffHireRequired
        {
            get
            {
                return Entity == null ? null : Entity.IsOffHireRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffHireRequired, value))
                    {
                        Entity.IsOffHireRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOffHireRequired);
                }
            }
        }

        /// <summary>
        /// Required only while OffHireRequired is true. The rule treats null as blank, while 0
        /// counts as a value and passes.
        /// </summary>
        public int? OffHirePeriod
        {
            get
            {
                return Entity == null ? null : Entity.OffHirePeriod;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }

        /// <summary>
        /// Unit key for the off-hire period. It is required under the same condition as
        /// OffHirePeriod and reported with the same message.
        /// </summary>
        public string OffHirePeriodId
        {
            get
            {
                return Entity == null ? null : Entity.OffHirePeriodId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffHirePeriodId, value))
                    {
                        Entity.OffHirePeriodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHirePeriodId);
                }
            }
        }

        public string OffHirePeriodDescription
        {
            get
            {
                return Entity == null ? null : Entity.OffHirePeriodDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffHirePeriodDescription, value))
                    {
                        Entity.OffHirePeriodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHirePeriodDescription);
                }
            }
        }

        public string ImpactId
        {
            get
            {
                return Entity == null ? null : Entity.ImpactId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImpactId);
                }
            }
        }

        public string MocImpactDescription
        {
            get
            {
                return Entity == null ? null : Entity.MocImpactDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MocImpactDescription, value))
                    {
                        Entity.MocImpactDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MocImpactDescription);
                }
            }
        }

        public string PlannedForId
        {
            get
            {
                return Entity == null ? null : Entity.PlannedForId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedForId, value))
                    {
                        Entity.PlannedForId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedForId);
                }
            }
        }

        public string PlannedForDescription
        {
            get
            {
                return Entity == null ? null : Entity.PlannedForDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedForDescription, value))
                    {
                        Entity.PlannedForDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedForDescription);
                }
            }
        }

        public string PriorityId
        {
            get
            {
                return Entity == null ? null : Entity.PriorityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        public string PriorityDescription
        {
            get
            {
                return Entity == null ? null : Entity.PriorityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PriorityDescription, value))
                    {
                        Entity.PriorityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PriorityDescription);
                }
            }
        }

        public string ParentModId
        {
            get
            {
                return Entity == null ? null : Entity.ParentModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentModId, value))
                    {
                        Entity.ParentModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentModId);
                }
            }
        }

        public string ParentMocOriginator
        {
            get
            {
                return Entity == null ? null : Entity.ParentMocOriginator;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentMocOriginator, value))
                    {
                        Entity.ParentMocOriginator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentMocOriginator);
                }
            }
        }

        public int? ParentMocReferenceNumber
        {
            get
            {
                return Entity == null ? null : Entity.ParentMocReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentMocReferenceNumber, value))
                    {
                        Entity.ParentMocReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentMocReferenceNumber);
                }
            }
        }

        /// <summary>
        /// The linked counts read 0 when there is no entity. Setting one goes through the same
        /// equality check and dirty call as the text fields.
        /// </summary>
        public int LinkedRequisitionCount
        {
            get
            {
                return Entity == null ? 0 : Entity.LinkedRequisitionCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedRequisitionCount, value))
                    {
                        Entity.LinkedRequisitionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedRequisitionCount);
                }
            }
        }

        public int LinkedDefectCount
        {
            get
            {
                return Entity == null ? 0 : Entity.LinkedDefectCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedDefectCount, value))
                    {
                        Entity.LinkedDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDefectCount);
                }
            }
        }

        public int LinkedJSACount
        {
            get
            {
                return Entity == null ? 0 : Entity.LinkedJSACount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedJSACount, value))
                    {
                        Entity.LinkedJSACount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedJSACount);
                }
            }
        }

        public int LinkedWorkOrderCount
        {
            get
            {
                return Entity == null ? 0 : Entity.LinkedWorkOrderCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedWorkOrderCount, value))
                    {
                        Entity.LinkedWorkOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedWorkOrderCount);
                }
            }
        }

        public string UpdatedSite
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedSite;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        public int ReferenceNumber
        {
            get
            {
                // A plain int, so 0 rather than null is returned when there is no entity.
                return Entity == null ? 0 : Entity.ReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return Entity == null ? null : Entity.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Builds every derived value from Entity. Example with no entity: AffectedAreaList becomes
        /// empty, and ModId reads null, so IsTemporaryNullable is untouched. Both date copies
        /// become null, because null differs from DateTime.MinValue. OffHireRequired becomes false
        /// with the text No, and the rules are still registered.
        /// </summary>
        private void OnInitialised()
        {
            // The list is reset before the check, so a request with no affected-area rows shows an
            // empty list rather than a previous one.
            AffectedAreaList = new List<OfficeMOCAttributeDetail>();
            if (Entity != null)
            {
                // The affected-area list, its count and its joined text are all taken from the
                // same MoaId filter, so they always agree. The backing fields are written directly
                // and each change is raised by hand, so setter side effects are bypassed.
                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == MOCAttribute.AffectedArea.GetKeyValue()))
                {
                    // ToList makes a new list, but its items are the entity's own attribute
                    // objects, so edits made to those items reach the entity.
                    AffectedAreaList = Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.AffectedArea.GetKeyValue()).Select(x => x).ToList();
                    // The count repeats the same filter, so it equals the number of items in
                    // AffectedAreaList.
                    _affectedAreaCount = Entity.AttributeDetail.Count(x => x.MoaId == MOCAttribute.AffectedArea.GetKeyValue());
                    RaisePropertyChanged(() => AffectedAreaCount);
                    // The descriptions are joined with a bare comma and no space. For example,
                    // areas "Deck" and "Engine" give "Deck,Engine", with a count of 2.
                    _affectedAreaDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.AffectedArea.GetKeyValue()).Select(x => x.AttributeDescription).ToList());
                    RaisePropertyChanged(() => AffectedAreaDetail);
                }
                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()))
                {
                    // Approval-required text goes through its property setter, unlike the
                    // affected-area fields. It is only assigned when at least one matching row
                    // exists, so otherwise it keeps its earlier value.
                    ApprovalRequiredDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()).Select(x => x.AttributeDescription).ToList());
                }
                // ComponentList is never left null while an entity is present. An empty collection
                // is built when there is no hierarchy mapping.
                if (Entity.HierarchyExplorerMapping != null && Entity.HierarchyExplorerMapping.Any())
                {
                    // Each mapping gets its own child view model, sharing this view model's
                    // NavigationContext.
                    ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext, Entity.HierarchyExplorerMapping.Select(x => new HierarchyExplorerMappingDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext);
                }
                // The branch depends only on whether any approver or stakeholder rows exist at
                // all. An entity with only an Approver row still takes this branch and ends up
                // with an empty StakeholderList.
                if (Entity != null && Entity.ApproverStakeholderDetail != null && Entity.ApproverStakeholderDetail.Any())
                {
                    // Only rows of the Stakeholder type go into the list. The approver row is
                    // handled separately below.
                    StakeholderList = new SpecialisedObservableCollection<OfficeMOCApproverStakeholderDetailViewModel>(NavigationContext, Entity.ApproverStakeholderDetail.Where(x => x.MoaId == MOCApproverType.Stakeholder.GetKeyValue()).Select(x => new OfficeMOCApproverStakeholderDetailViewModel(x, NavigationContext)));
                    foreach (var item in StakeholderList)
                    {
                        // Review state is inferred from comments alone. Any non-blank comment
                        // counts as reviewed, and blank or whitespace-only comments count as
                        // pending and set IsPending.
                        if (!string.IsNullOrWhiteSpace(item.Comments))
                        {
                            item.Status = "Reviewed";
                        }
                        else
                        {
                            item.Status = "Pending";
                            item.IsPending = true;
                        }
                    }
                    // Only the first Approver row is used. If there is none, FirstOrDefault yields
                    // null and that is what reaches the view model constructor.
                    ApproverDetails = new OfficeMOCApproverStakeholderDetailViewModel(Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.Approver.GetKeyValue()), NavigationContext);
                    // The logged-in user's stakeholder row is matched on TextValue holding the
                    // user id. The comparison is exact and case-sensitive, and the first match
                    // wins if there are duplicates.
                    if (!string.IsNullOrWhiteSpace(_userId) && Entity.ApproverStakeholderDetail.Any(x => x.MoaId == MOCApproverType.Stakeholder.GetKeyValue() && x.TextValue.Equals(_userId)))
                    {
                        // Any and FirstOrDefault evaluate the same predicate, so the row used is
                        // the first stakeholder row whose TextValue equals the user id.
                        StakeholderDetails = new OfficeMOCApproverStakeholderDetailViewModel(Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.Stakeholder.GetKeyValue() && x.TextValue.Equals(_userId)), NavigationContext);
                    }
                    else
                    {
                        // A user who is not a stakeholder gets an empty detail view model, so
                        // bindings still have an object to read.
                        StakeholderDetails = new OfficeMOCApproverStakeholderDetailViewModel(NavigationContext);
                    }
                    // The current user id is looked up asynchronously. Once it is known, this
                    // user's stakeholder row replaces the empty detail.
                    GetLoggedInUser();
                }
                else
                {
                    // With no approver or stakeholder rows, both the list and the approver are
                    // replaced by empty objects, so the view never binds to null here.
                    StakeholderList = new SpecialisedObservableCollection<OfficeMOCApproverStakeholderDetailViewModel>(NavigationContext);
                    // StakeholderDetails is not assigned in this branch and GetLoggedInUser is not
                    // started. It keeps its previous value, which is null for a new instance.
                    ApproverDetails = new OfficeMOCApproverStakeholderDetailViewModel(NavigationContext);
                }
                // The colour is derived once from StatusId at load. Changing StatusId later does
                // not recolour it.
                SetStatusColor();
            }
            // Type of change is only copied for a saved request, meaning one with a non-blank
            // ModId. For a new request IsTemporaryNullable stays null, which makes the "Type of
            // change cannot be blank" rule fire until the user picks one.
            if (!string.IsNullOrWhiteSpace((this.ModId)))
            {
                // The copy goes through the IsTemporaryNullable setter, which raises its change so
                // the type-of-change field shows the loaded value.
                IsTemporaryNullable = IsTemporary;
            }
            // DateTime.MinValue is treated as "no date" and is not copied. A null date does pass
            // this check, so the editable field stays null and its blank-date rule applies.
            if (ProposedStartDate != DateTime.MinValue)
            {
                // Assigned through the setter, so the date field is notified. From then on the
                // copy holds its own value, separate from the entity's date.
                ProposedStartDateTime = ProposedStartDate;
            }
            if (EstimatedEndDate != DateTime.MinValue)
            {
                // The two copies are set independently, so one can be filled while the other stays
                // null.
                EstimatedEndDateTime = EstimatedEndDate;
            }
            // A null IsOffHireRequired converts to false, so an unanswered off-hire question shows
            // "No" and does not require an off-hire period.
            _offHireRequired = Convert.ToBoolean(IsOffHireRequired);
            // The field was written directly, so OffHireRequired's change is raised here by hand,
            // followed by the Yes/No text derived from the same flag.
            RaisePropertyChanged(() => OffHireRequired);
            _offHirePeriodRequiredText = _offHireRequired ? "Yes" : "No";
            RaisePropertyChanged(() => OffHirePeriodRequiredText);

            // The rules are registered only after the editable fields have been filled, so they
            // evaluate against loaded values. The initialised flag is set last.
            AddPropertyValidation();
            _isIntialized = true;
        }


        /// <summary>
        /// Setting this list writes through to the entity without marking the wrapper dirty and
        /// without raising a change notification.
        /// </summary>
        public List<OfficeMOCTaskBreakDownDetail> TaskBreakdownList
        {
            get
            {
                // Returns the entity's own list instance rather than a copy, so rows added to it
                // are seen by Validate.
                return Entity == null ? null : Entity.TaskBreakdownList;
            }
            set
            {
                if (Entity != null)
                {
                    // A null value is stored as is. Validate then rejects editing with the
                    // at-least-one-task alert.
                    Entity.TaskBreakdownList = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Saves the current 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected override Task<UpdateResponse<OfficeManagementOfChangeDetail>> ExecuteSave(OfficeManagementOfChangeDetail entity, CancellationToken token)
        {
            // The whole entity is sent in a single call for both add and edit. The token lets a
            // pending save be cancelled.
            return this.VMService.DataService.OfficeMOCServiceCoreAPI.AddEditOfficeMOCDetail(entity, true, token);
        }

        /// <summary>
        /// A new request is checked only by the property rules. Editing an existing one also needs
        /// at least one task breakdown entry.
        /// </summary>
        public override bool Validate()
        {
            // In add mode the task list and the view's task check are not consulted at all.
            if (this._isAddMOC)
            {
                // Only the registered property rules decide the result here.
                return base.Validate();
            }
            else
            {
                // A null list and an empty list are both rejected with the same alert.
                var tasksValid = TaskBreakdownList != null && TaskBreakdownList.Any();
                // Example: with two task rows, the view's check decides. With zero rows, the alert
                // is shown and tasksValid stays false without the view's check being called.
                if (!tasksValid)
                {
                    // The alert is raised before the field rules run, so the user sees it even
                    // when fields are also invalid.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "At least one task is required");

                }
                else
                {
                    // The detailed task check is delegated to the caller-supplied function. If
                    // none has been assigned, editing can never validate.
                    tasksValid = ValidatesTaskBreakdownList != null && ValidatesTaskBreakdownList();
                }
                // base.Validate() runs first, so every field error is still shown even when the
                // task check has failed.
                return base.Validate() && tasksValid;
            }
        }

        /// <summary>
        /// Registers one rule per editable field through the base overload that takes a property
        /// expression and a message function. Each rule reads the current property values when it
        /// runs, so the date rules see changes to either date.
        /// </summary>
        private void AddPropertyValidation()
        {
            // Each rule returns a message when invalid. Null or an empty string means the rule
            // passes.
            AddPropertyValidation(() => ProposedStartDateTime, () =>
            {
                // The start and end rules mirror each other, so the order error appears on both
                // fields. Equal dates are allowed. For example, a start of 10 March and an end of
                // 10 March passes, while an end of 9 March fails on both fields.
                if (ProposedStartDateTime == null)
                {
                    return "Proposed start date cannot be blank";
                }
                else if (EstimatedEndDateTime != null && ProposedStartDateTime > EstimatedEndDateTime)
                {
                    // The order check needs both copies to be non-null. When the end is blank,
                    // only the blank-end message appears, on the end field.
                    return "Proposed start date cannot be greater than estimated end date";
                }
                return null;
            });

            AddPropertyValidation(() => EstimatedEndDateTime, () =>
            {
                if (EstimatedEndDateTime == null)
                {
                    // A blank end with a filled start gives only this message, because the start
                    // rule's order check then passes.
                    return "Estimated end date cannot be blank";
                }
                else if (ProposedStartDateTime != null && EstimatedEndDateTime < ProposedStartDateTime)
                {
                    return "Estimated end date cannot be less than proposed start date";
                }
                return null;
            });

            AddPropertyValidation(() => ObjectOfChange, () =>
            {
                // IsNullOrWhiteSpace makes text made only of spaces count as blank, so "   "
                // fails.
                if (string.IsNullOrWhiteSpace(this.ObjectOfChange))
                {
                    return "Object of change cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => NameOfChange, () =>
            {
                if (string.IsNullOrWhiteSpace(this.NameOfChange))
                {
                    return "Name of change cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => DetailsOfChange, () =>
            {
                if (string.IsNullOrWhiteSpace(this.DetailsOfChange))
                {
                    return "Details of change cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => ReasonForChange, () =>
            {
                if (string.IsNullOrWhiteSpace(this.ReasonForChange))
                {
                    return "Reason for change cannot be blank";
                }
                return null;
            });

            // This rule checks the nullable copy, not IsTemporary, because a plain bool can never
            // be blank.
            AddPropertyValidation(() => IsTemporaryNullable, () =>
            {
                if (IsTemporaryNullable == null)
                {
                    return "Type of change cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => CategoryId, () =>
            {
                // CategoryId reads null when there is no entity, so without an entity this rule
                // fails.
                return (string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." : string.Empty);
            });

            // The off-hire period and its unit are only required when off-hire is required.
            // Otherwise both rules pass even if they are empty.
            AddPropertyValidation(() => OffHirePeriod, () =>
            {
                // && binds tighter than ?:, so the message needs both conditions. OffHireRequired
                // true with a null period gives the message, and OffHireRequired false gives
                // string.Empty whatever the period holds.
                return OffHireRequired && OffHirePeriod == null ? "Estimated period cannot be blank." : string.Empty;
            });

            AddPropertyValidation(() => OffHirePeriodId, () =>
            {
                // Shares its message with the period rule, so when off-hire is required and both
                // fields are blank, both show the same text.
                return OffHireRequired && string.IsNullOrWhiteSpace(OffHirePeriodId) ? "Estimated period cannot be blank." : string.Empty;
            });
        }

        /// <summary>
        /// A status that matches none of these keys leaves StatusColor at its previous value.
        /// Several statuses deliberately share a colour.
        /// </summary>
        private void SetStatusColor()
        {
            // Mapping used: Active, Approved, Pending, Rejected, Review and Revision give Green;
            // BeingRaised gives Grey; Closed and Withdrawn give Orange; Cancelled gives Olive. The
            // checks run in order and stop at the first match.
            if (StatusId == MOCStatus.Active.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.Approved.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.BeingRaised.GetKeyValue())
            {
                StatusColor = KPI.Grey;
            }
            else if (StatusId == MOCStatus.Closed.GetKeyValue())
            {
                StatusColor = KPI.Orange;
            }
            else if (StatusId == MOCStatus.Pending.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.Rejected.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.Review.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.Revision.GetKeyValue())
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == MOCStatus.Withdrawn.GetKeyValue())
            {
                StatusColor = KPI.Orange;
            }
            else if (StatusId == MOCStatus.Cancelled.GetKeyValue())
            {
                StatusColor = KPI.Olive;
            }
        }

        /// <summary>
        /// Runs the user lookup, then retries the stakeholder match with the id it found. If no
        /// stakeholder row matches, StakeholderDetails keeps what OnInitialised set.
        /// StakeholderList and ApproverDetails are left as they are.
        /// </summary>
        private async Task GetLoggedInUser()
        {
            // Awaiting here means the match below sees the _userId written by a successful lookup.
            await GetLoggedInUserAsync();
            if (Entity != null && Entity.ApproverStakeholderDetail != null && !string.IsNullOrWhiteSpace(_userId))
            {
                // Same predicate as in OnInitialised: the first stakeholder row whose TextValue
                // equals the id exactly.
                var detail = Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.Stakeholder.GetKeyValue() && x.TextValue.Equals(_userId));
                if (detail != null)
                {
                    StakeholderDetails = new OfficeMOCApproverStakeholderDetailViewModel(detail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Fetches the current user from the session data and keeps only its UserId.
        /// </summary>
        private async Task GetLoggedInUserAsync()
        {
            // The user stays null if the lookup is cancelled, and then _userId keeps its old
            // value.
            User reportedBy = null;
            // The busy counter is raised before the call and always lowered in finally, so a
            // failure or cancellation cannot leave the screen busy.
            AddIsBusy();
            // Any earlier pending lookup is cancelled before a new token is created, so only the
            // latest request continues.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Only OperationCanceledException is caught. Any other exception runs the finally
                // block and then propagates out of this method.
                reportedBy = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (reportedBy != null)
            {
                // A user with a null or blank UserId is still stored. GetLoggedInUser then skips
                // the match because it checks for a blank id.
                _userId = reportedBy.UserId;
            }
        }

        /// <summary>
        /// Child view models are cleaned up and released before the base cleanup. Each one is
        /// checked for null because the empty-entity path never creates them.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is cleared. The setters then raise a
            // change for the null value.
            if (ApproverDetails != null)
            {
                ApproverDetails.Cleanup();
                ApproverDetails = null;
            }
            if (StakeholderDetails != null)
            {
                StakeholderDetails.Cleanup();
                StakeholderDetails = null;
            }
            if (StakeholderList != null)
            {
                StakeholderList.Cleanup();
                StakeholderList = null;
            }
            // Base cleanup runs last, after the child view models have been released.
            base.Cleanup();
        }
        #endregion Methods

        /// <summary>
        /// The editable copies have no equality check. Every set raises a change, and none of them
        /// calls the dirty check.
        /// </summary>
        public DateTime? ProposedStartDateTime
        {
            get { return _proposedStartDateTime; }
            set
            {
                _proposedStartDateTime = value;
                RaisePropertyChanged(() => ProposedStartDateTime);
            }
        }

        public DateTime? EstimatedEndDateTime
        {
            get { return _estimatedEndDateTime; }
            set
            {
                _estimatedEndDateTime = value;
                RaisePropertyChanged(() => EstimatedEndDateTime);
            }
        }

        public bool? IsTemporaryNullable
        {
            get { return _isTemporaryNullable; }
            set
            {
                // Null is a legal value here, and the type-of-change rule reports it as blank.
                _isTemporaryNullable = value;
                RaisePropertyChanged(() => IsTemporaryNullable);
            }
        }

        /// <summary>
        /// The setter changes only the count. AffectedAreaList and AffectedAreaDetail are not
        /// recomputed.
        /// </summary>
        public int AffectedAreaCount
        {
            get { return _affectedAreaCount; }
            set
            {
                _affectedAreaCount = value;
                RaisePropertyChanged(() => AffectedAreaCount);
            }
        }

        public string AffectedAreaDetail
        {
            get { return _affectedAreaDetail; }
            set
            {
                _affectedAreaDetail = value;
                RaisePropertyChanged(() => AffectedAreaDetail);
            }
        }

        public string ApprovalRequiredDetail
        {
            get { return _approvalRequiredDetail; }
            set
            {
                _approvalRequiredDetail = value;
                RaisePropertyChanged(() => ApprovalRequiredDetail);
            }
        }

        /// <summary>
        /// The setter neither updates the Yes/No text nor writes to Entity. The two off-hire rules
        /// read the new value the next time they run.
        /// </summary>
        public bool OffHireRequired
        {
            get { return _offHireRequired; }
            set
            {
                _offHireRequired = value;
                RaisePropertyChanged(() => OffHireRequired);
            }
        }

        /// <summary>
        /// OnInitialised assigns a new collection instance rather than clearing the old one.
        /// </summary>
        public SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> ComponentList
        {
            get { return _componentList; }
            set
            {
                _componentList = value;
                RaisePropertyChanged(() => ComponentList);
            }
        }

        public string OffHirePeriodRequiredText
        {
            get { return _offHirePeriodRequiredText; }
            set
            {
                _offHirePeriodRequiredText = value;
                RaisePropertyChanged(() => OffHirePeriodRequiredText);
            }
        }

        /// <summary>
        /// OnInitialised assigns an empty list first and then, when affected-area rows exist, the
        /// filtered list, so two changes are raised in that case.
        /// </summary>
        public List<OfficeMOCAttributeDetail> AffectedAreaList
        {
            get { return _affectedAreaList; }
            set
            {
                _affectedAreaList = value;
                RaisePropertyChanged(() => AffectedAreaList);
            }
        }

        /// <summary>
        /// A change is raised on every assignment, including an assignment from each SetStatusColor
        /// branch.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// OnInitialised fills this in both of its branches whenever an entity is present, while
        /// Cleanup sets it back to null.
        /// </summary>
        public OfficeMOCApproverStakeholderDetailViewModel ApproverDetails
        {
            get { return _approverDetails; }
            set
            {
                _approverDetails = value;
                RaisePropertyChanged(() => ApproverDetails);
            }
        }

        public OfficeMOCApproverStakeholderDetailViewModel StakeholderDetails
        {
            get { return _stakeholderDetails; }
            set
            {
                _stakeholderDetails = value;
                RaisePropertyChanged(() => StakeholderDetails);
            }
        }

        /// <summary>
        /// Replaced by OnInitialised, and cleared by Cleanup after the collection's own Cleanup
        /// call.
        /// </summary>
        public SpecialisedObservableCollection<OfficeMOCApproverStakeholderDetailViewModel> StakeholderList
        {
            get { return _stakeholderList; }
            set
            {
                _stakeholderList = value;
                RaisePropertyChanged(() => StakeholderList);
            }
        }
    }
}
