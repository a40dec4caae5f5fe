/*
 * Wraps one InspectionFindingDetail entity as a bindable view model. Each entity-backed property
 * reads from and writes to the wrapped entity. A write that really changes the stored value goes
 * through dirty handling and a partial Changed hook before PropertyChanged is raised.
 * View-model-only flags and the two closure fields hold screen state the entity does not carry,
 * and those flags decide which validation rules apply. Construction runs the base constructor,
 * then stores the optional reference list, then OnCreated, then OnInitialised, which registers the
 * rules. Dirty-state changes go to OnValueChange, and a real change of the PSC group code id goes
 * to OnPscGroupCodeIdChangedAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using HierarchyExplorerMappingDetail = EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail;
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public partial class InspectionFindingDetailViewModel : BaseEntityWrapper<InspectionFindingDetail>
    {
        /// <summary>
        /// A public delegate field rather than an event, so an owner can replace it with = or add
        /// handlers with +=. It is invoked from OnIsDirtyChanged below, so it follows the base
        /// class's dirty-state notifications rather than individual property writes.
        /// </summary>
        public Action OnValueChange;
        /// <summary>
        /// Reached through OnPscGroupCodeIdChanged, which the PscGroupCodeId setter calls only
        /// after writing a value that differs from the stored one. Assigning the same id again, or
        /// assigning while Entity is null, does not reach this delegate through the setter.
        /// </summary>
        public Action OnPscGroupCodeIdChangedAction;
        #region Model properties
        /// <summary>
        /// Every entity-backed property follows one pattern. With no Entity, the getter returns the
        /// type default and the setter does nothing and raises nothing. The Changing hook receives
        /// the value by ref and may replace it before the comparison.
        /// </summary>
        public String DefId
        {
            get
            {
                // Reads straight from the entity on every call and caches nothing on the view
                // model. A change made directly on the entity shows up on the next read, though
                // this class raises no PropertyChanged for it.
                return Entity == null ? default(String) : Entity.DefId;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook runs first, so any value it rewrites is the one that gets compared
                    // and stored. For example, a hook that trims "  A1 " to "A1" leaves the
                    // property unchanged and clean when "A1" is already stored.
                    OnDefIdChanging(ref value);
                    // object.Equals compares the stored value with the incoming one. Only a real
                    // change writes the entity, marks the model dirty and runs the Changed hook.
                    // This avoids false dirty states when a binding writes back the same value.
                    if (!object.Equals(Entity.DefId, value))
                    {
                        Entity.DefId = value;
                        // Dirty handling runs before the Changed hook, so the hook sees both the
                        // new entity value and the updated dirty handling together.
                        AddConditionalIsDirty();
                        OnDefIdChanged();
                    }
                    // PropertyChanged is raised even when the value was unchanged. A Changing hook
                    // that altered the input therefore still causes the UI to refresh to the
                    // stored value.
                    RaisePropertyChanged(() => DefId);
                }
            }
        }
        /// <summary>
        /// No rule in CreateValidations reads InspectionId, so any value, including null, passes
        /// validation and only affects dirty state and notifications.
        /// </summary>
        public String InspectionId
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionId;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionIdChanging(ref value);
                    // For String values, object.Equals uses string equality, which is ordinal and
                    // case-sensitive. Changing "abc" to "ABC" counts as a change, and so does null
                    // to "". A new string instance with the same characters does not.
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                        OnInspectionIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        /// <summary>
        /// Stored independently of the Int32 PotentialRisk property further down. Neither setter
        /// body here writes the other, so the two can disagree.
        /// </summary>
        public String PotentialRiskId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PotentialRiskId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPotentialRiskIdChanging(ref value);
                    if (!object.Equals(Entity.PotentialRiskId, value))
                    {
                        Entity.PotentialRiskId = value;
                        AddConditionalIsDirty();
                        OnPotentialRiskIdChanged();
                    }
                    RaisePropertyChanged(() => PotentialRiskId);
                }
            }
        }
        /// <summary>
        /// Required only while IsOVMType is true. The rule is registered under this property's
        /// name, so toggling IsOVMType alone does not attach or clear an error on IsOVMType itself.
        /// </summary>
        public String ActualRiskId
        {
            get
            {
                return Entity == null ? default(String) : Entity.ActualRiskId;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualRiskIdChanging(ref value);
                    if (!object.Equals(Entity.ActualRiskId, value))
                    {
                        Entity.ActualRiskId = value;
                        AddConditionalIsDirty();
                        OnActualRiskIdChanged();
                    }
                    RaisePropertyChanged(() => ActualRiskId);
                }
            }
        }
        /// <summary>
        /// Checked against IsReasonForRiskChangeRequired. Changing that flag neither writes nor
        /// clears this text, so an earlier reason stays on the entity after the flag turns false.
        /// </summary>
        public String ReasonOfRiskRatingChange
        {
            get
            {
                return Entity == null ? default(String) : Entity.ReasonOfRiskRatingChange;
            }
            set
            {
                if (Entity != null)
                {
                    OnReasonOfRiskRatingChangeChanging(ref value);
                    if (!object.Equals(Entity.ReasonOfRiskRatingChange, value))
                    {
                        Entity.ReasonOfRiskRatingChange = value;
                        AddConditionalIsDirty();
                        OnReasonOfRiskRatingChangeChanged();
                    }
                    RaisePropertyChanged(() => ReasonOfRiskRatingChange);
                }
            }
        }
        /// <summary>
        /// No validation rule reads ViqId. Its Changing and Changed hooks are the only per-property
        /// extension points.
        /// </summary>
        public String ViqId
        {
            get
            {
                return Entity == null ? default(String) : Entity.ViqId;
            }
            set
            {
                if (Entity != null)
                {
                    OnViqIdChanging(ref value);
                    if (!object.Equals(Entity.ViqId, value))
                    {
                        Entity.ViqId = value;
                        AddConditionalIsDirty();
                        OnViqIdChanged();
                    }
                    RaisePropertyChanged(() => ViqId);
                }
            }
        }
        public String VisId
        {
            get
            {
                return Entity == null ? default(String) : Entity.VisId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVisIdChanging(ref value);
                    if (!object.Equals(Entity.VisId, value))
                    {
                        Entity.VisId = value;
                        AddConditionalIsDirty();
                        OnVisIdChanged();
                    }
                    RaisePropertyChanged(() => VisId);
                }
            }
        }
        /// <summary>
        /// A three-state flag: null, false and true are all distinct to object.Equals. Moving from
        /// null to false therefore writes the entity and goes through dirty handling, even though
        /// neither value reads as true.
        /// </summary>
        public Boolean? IsDeleted
        {
            get
            {
                // default(Boolean?) is null, so a view model without an entity reports null here
                // rather than false.
                return Entity == null ? default(Boolean?) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // A null Boolean? boxes to a null reference, and object.Equals(null, null) is
                    // true. Writing null over null is therefore treated as no change.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public String ClearedBy
        {
            get
            {
                return Entity == null ? default(String) : Entity.ClearedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnClearedByChanging(ref value);
                    if (!object.Equals(Entity.ClearedBy, value))
                    {
                        Entity.ClearedBy = value;
                        AddConditionalIsDirty();
                        OnClearedByChanged();
                    }
                    RaisePropertyChanged(() => ClearedBy);
                }
            }
        }
        public String ControlManagementFailure
        {
            get
            {
                return Entity == null ? default(String) : Entity.ControlManagementFailure;
            }
            set
            {
                if (Entity != null)
                {
                    OnControlManagementFailureChanging(ref value);
                    if (!object.Equals(Entity.ControlManagementFailure, value))
                    {
                        Entity.ControlManagementFailure = value;
                        AddConditionalIsDirty();
                        OnControlManagementFailureChanged();
                    }
                    RaisePropertyChanged(() => ControlManagementFailure);
                }
            }
        }
        /// <summary>
        /// An entity field that no closure rule in CreateValidations reads. The closure rules check
        /// only the view-model-only ClosureDate and ClosureComments, not DateCleared or ClearedBy.
        /// </summary>
        public DateTime? DateCleared
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateCleared;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateClearedChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind. Replacing a stored local
                    // value with a UTC value of the same ticks is not a change, and the entity
                    // keeps its old value and Kind.
                    if (!object.Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        AddConditionalIsDirty();
                        OnDateClearedChanged();
                    }
                    RaisePropertyChanged(() => DateCleared);
                }
            }
        }
        /// <summary>
        /// Validated by ValidateDateDue, which also reads DateIssued. A change to DateIssued can
        /// change this rule's outcome even though the rule is registered only under DateDue.
        /// </summary>
        public DateTime? DateDue
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateDue;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateDueChanging(ref value);
                    if (!object.Equals(Entity.DateDue, value))
                    {
                        Entity.DateDue = value;
                        AddConditionalIsDirty();
                        OnDateDueChanged();
                    }
                    RaisePropertyChanged(() => DateDue);
                }
            }
        }
        /// <summary>
        /// Has no rule of its own but is read by both the DateDue and ClosureDate rules. While it
        /// is null, the DateDue issue check passes because a lifted comparison with null is false.
        /// The closure check also passes because GetValueOrDefault gives DateTime.MinValue, and no
        /// date is earlier than that.
        /// </summary>
        public DateTime? DateIssued
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateIssued;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateIssuedChanging(ref value);
                    if (!object.Equals(Entity.DateIssued, value))
                    {
                        Entity.DateIssued = value;
                        AddConditionalIsDirty();
                        OnDateIssuedChanged();
                    }
                    RaisePropertyChanged(() => DateIssued);
                }
            }
        }
        public String DefCompanyReply
        {
            get
            {
                return Entity == null ? default(String) : Entity.DefCompanyReply;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefCompanyReplyChanging(ref value);
                    if (!object.Equals(Entity.DefCompanyReply, value))
                    {
                        Entity.DefCompanyReply = value;
                        AddConditionalIsDirty();
                        OnDefCompanyReplyChanged();
                    }
                    RaisePropertyChanged(() => DefCompanyReply);
                }
            }
        }
        public Boolean? DefRaiseTechnicalDefect
        {
            get
            {
                return Entity == null ? default(Boolean?) : Entity.DefRaiseTechnicalDefect;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefRaiseTechnicalDefectChanging(ref value);
                    if (!object.Equals(Entity.DefRaiseTechnicalDefect, value))
                    {
                        Entity.DefRaiseTechnicalDefect = value;
                        AddConditionalIsDirty();
                        OnDefRaiseTechnicalDefectChanged();
                    }
                    RaisePropertyChanged(() => DefRaiseTechnicalDefect);
                }
            }
        }
        /// <summary>
        /// Required for every finding because its rule has no gating flag. Whitespace alone, such
        /// as "   ", fails just like null.
        /// </summary>
        public String Description
        {
            get
            {
                return Entity == null ? default(String) : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// No rule reads DwoId, so blank and null values are accepted.
        /// </summary>
        public String DwoId
        {
            get
            {
                return Entity == null ? default(String) : Entity.DwoId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public String HumanFactors
        {
            get
            {
                return Entity == null ? default(String) : Entity.HumanFactors;
            }
            set
            {
                if (Entity != null)
                {
                    OnHumanFactorsChanging(ref value);
                    if (!object.Equals(Entity.HumanFactors, value))
                    {
                        Entity.HumanFactors = value;
                        AddConditionalIsDirty();
                        OnHumanFactorsChanged();
                    }
                    RaisePropertyChanged(() => HumanFactors);
                }
            }
        }
        public String IcrId
        {
            get
            {
                return Entity == null ? default(String) : Entity.IcrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnIcrIdChanging(ref value);
                    if (!object.Equals(Entity.IcrId, value))
                    {
                        Entity.IcrId = value;
                        AddConditionalIsDirty();
                        OnIcrIdChanged();
                    }
                    RaisePropertyChanged(() => IcrId);
                }
            }
        }
        /// <summary>
        /// The lowercase "f" is part of this property's name and differs from
        /// InspectionFindingTypeName below. Bindings and RaisePropertyChanged use this exact
        /// spelling, and the two are separate entity fields, not aliases.
        /// </summary>
        public String InspectionfindingTypeId
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionfindingTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionfindingTypeIdChanging(ref value);
                    if (!object.Equals(Entity.InspectionfindingTypeId, value))
                    {
                        Entity.InspectionfindingTypeId = value;
                        AddConditionalIsDirty();
                        OnInspectionfindingTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionfindingTypeId);
                }
            }
        }
        /// <summary>
        /// Validated by ValidateInspectionReference. The value is compared exactly as stored, so a
        /// trailing space makes "R-1 " distinct from "R-1" in the duplicate check.
        /// </summary>
        public String InspectionReferenceNo
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionReferenceNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionReferenceNoChanging(ref value);
                    if (!object.Equals(Entity.InspectionReferenceNo, value))
                    {
                        Entity.InspectionReferenceNo = value;
                        AddConditionalIsDirty();
                        OnInspectionReferenceNoChanged();
                    }
                    RaisePropertyChanged(() => InspectionReferenceNo);
                }
            }
        }
        public String Jobfactors
        {
            get
            {
                return Entity == null ? default(String) : Entity.Jobfactors;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobfactorsChanging(ref value);
                    if (!object.Equals(Entity.Jobfactors, value))
                    {
                        Entity.Jobfactors = value;
                        AddConditionalIsDirty();
                        OnJobfactorsChanged();
                    }
                    RaisePropertyChanged(() => Jobfactors);
                }
            }
        }
        public String PtrId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public String PgrId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        /// <summary>
        /// Required, together with the group and sub code ids, only while IsCausesSectionVisible is
        /// true.
        /// </summary>
        public String PscActionCodeId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscActionCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscActionCodeIdChanging(ref value);
                    if (!object.Equals(Entity.PscActionCodeId, value))
                    {
                        Entity.PscActionCodeId = value;
                        AddConditionalIsDirty();
                        OnPscActionCodeIdChanged();
                    }
                    RaisePropertyChanged(() => PscActionCodeId);
                }
            }
        }
        /// <summary>
        /// Its Changed hook is an ordinary private method rather than a partial declaration. It
        /// therefore always has a body, and that body forwards to OnPscGroupCodeIdChangedAction.
        /// </summary>
        public String PscGroupCodeId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscGroupCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscGroupCodeIdChanging(ref value);
                    if (!object.Equals(Entity.PscGroupCodeId, value))
                    {
                        Entity.PscGroupCodeId = value;
                        AddConditionalIsDirty();
                        // Sits inside the change branch, so the action fires after the new id is
                        // stored and after dirty handling. A handler reading PscGroupCodeId sees
                        // the new value, but PropertyChanged for it has not been raised yet.
                        OnPscGroupCodeIdChanged();
                    }
                    // Raised last, after any work done by OnPscGroupCodeIdChangedAction, so
                    // listeners see the state as that action left it.
                    RaisePropertyChanged(() => PscGroupCodeId);
                }
            }
        }
        public String PscSubCodeId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscSubCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscSubCodeIdChanging(ref value);
                    if (!object.Equals(Entity.PscSubCodeId, value))
                    {
                        Entity.PscSubCodeId = value;
                        AddConditionalIsDirty();
                        OnPscSubCodeIdChanged();
                    }
                    RaisePropertyChanged(() => PscSubCodeId);
                }
            }
        }
        public String RankName
        {
            get
            {
                return Entity == null ? default(String) : Entity.RankName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }
        /// <summary>
        /// Required only while IsRankSelected is true. RankName is a separate entity field, and no
        /// rule reads it, so a filled name with a blank id still fails.
        /// </summary>
        public String RankId
        {
            get
            {
                return Entity == null ? default(String) : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// Required unless DisableSystemArea is true. This is the reverse sense of the other flags,
        /// where true switches a rule on.
        /// </summary>
        public String RiskAssessmentAreaId
        {
            get
            {
                return Entity == null ? default(String) : Entity.RiskAssessmentAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskAssessmentAreaIdChanging(ref value);
                    if (!object.Equals(Entity.RiskAssessmentAreaId, value))
                    {
                        Entity.RiskAssessmentAreaId = value;
                        AddConditionalIsDirty();
                        OnRiskAssessmentAreaIdChanged();
                    }
                    RaisePropertyChanged(() => RiskAssessmentAreaId);
                }
            }
        }
        public String RiskAssessmentCategoryId
        {
            get
            {
                return Entity == null ? default(String) : Entity.RiskAssessmentCategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskAssessmentCategoryIdChanging(ref value);
                    if (!object.Equals(Entity.RiskAssessmentCategoryId, value))
                    {
                        Entity.RiskAssessmentCategoryId = value;
                        AddConditionalIsDirty();
                        OnRiskAssessmentCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => RiskAssessmentCategoryId);
                }
            }
        }
        public String SubstandardActs
        {
            get
            {
                return Entity == null ? default(String) : Entity.SubstandardActs;
            }
            set
            {
                if (Entity != null)
                {
                    OnSubstandardActsChanging(ref value);
                    if (!object.Equals(Entity.SubstandardActs, value))
                    {
                        Entity.SubstandardActs = value;
                        AddConditionalIsDirty();
                        OnSubstandardActsChanged();
                    }
                    RaisePropertyChanged(() => SubstandardActs);
                }
            }
        }
        public String SubstandardConditions
        {
            get
            {
                return Entity == null ? default(String) : Entity.SubstandardConditions;
            }
            set
            {
                if (Entity != null)
                {
                    OnSubstandardConditionsChanging(ref value);
                    if (!object.Equals(Entity.SubstandardConditions, value))
                    {
                        Entity.SubstandardConditions = value;
                        AddConditionalIsDirty();
                        OnSubstandardConditionsChanged();
                    }
                    RaisePropertyChanged(() => SubstandardConditions);
                }
            }
        }
        /// <summary>
        /// No rule reads VesselId. A value written here is only stored, marked dirty and announced.
        /// </summary>
        public String VesselId
        {
            get
            {
                return Entity == null ? default(String) : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public String VesselReferenceNo
        {
            get
            {
                return Entity == null ? default(String) : Entity.VesselReferenceNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselReferenceNoChanging(ref value);
                    if (!object.Equals(Entity.VesselReferenceNo, value))
                    {
                        Entity.VesselReferenceNo = value;
                        AddConditionalIsDirty();
                        OnVesselReferenceNoChanged();
                    }
                    RaisePropertyChanged(() => VesselReferenceNo);
                }
            }
        }
        /// <summary>
        /// No rule reads InspectionTypeId, and IsOVMType is not derived from it anywhere in these
        /// setters.
        /// </summary>
        public String InspectionTypeId
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeIdChanging(ref value);
                    if (!object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }

        /// <summary>
        /// Non-nullable, unlike IsDeleted. With no Entity the getter yields false, so a real false
        /// cannot be told apart from a missing entity.
        /// </summary>
        public bool IsClearActions
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsClearActions;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsClearActionsChanging(ref value);
                    // Both bool values are boxed and compared by value, so only an actual flip
                    // between false and true writes the entity.
                    if (!object.Equals(Entity.IsClearActions, value))
                    {
                        Entity.IsClearActions = value;
                        AddConditionalIsDirty();
                        OnIsClearActionsChanged();
                    }
                    RaisePropertyChanged(() => IsClearActions);
                }
            }
        }

        /// <summary>
        /// Required in every state. Whitespace-only ids such as " " are rejected by its rule.
        /// </summary>
        public String VlkIdResponsibility
        {
            get
            {
                return Entity == null ? default(String) : Entity.VlkIdResponsibility;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdResponsibility);
                }
            }
        }

        /// <summary>
        /// Checked only while IsRoleSelected is true. RoleName is stored separately, and no rule
        /// reads it.
        /// </summary>
        public String DefRoleId
        {
            get
            {
                return Entity == null ? default(String) : Entity.DefRoleId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefRoleIdChanging(ref value);
                    if (!object.Equals(Entity.DefRoleId, value))
                    {
                        Entity.DefRoleId = value;
                        AddConditionalIsDirty();
                        OnDefRoleIdChanged();
                    }
                    RaisePropertyChanged(() => DefRoleId);
                }
            }
        }

        public String RoleName
        {
            get
            {
                return Entity == null ? default(String) : Entity.RoleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// Checked only while IsPositionSelected is true. Like the rank and role ids, an empty
        /// string and whitespace both count as blank.
        /// </summary>
        public String DefThirdPartyPosition
        {
            get
            {
                return Entity == null ? default(String) : Entity.DefThirdPartyPosition;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefThirdPartyPositionChanging(ref value);
                    if (!object.Equals(Entity.DefThirdPartyPosition, value))
                    {
                        Entity.DefThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnDefThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => DefThirdPartyPosition);
                }
            }
        }

        public String InspectionFindingTypeName
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionFindingTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionFindingTypeNameChanging(ref value);
                    if (!object.Equals(Entity.InspectionFindingTypeName, value))
                    {
                        Entity.InspectionFindingTypeName = value;
                        AddConditionalIsDirty();
                        OnInspectionFindingTypeNameChanged();
                    }
                    RaisePropertyChanged(() => InspectionFindingTypeName);
                }
            }
        }

        /// <summary>
        /// Kept apart from PscActionCodeId, PscGroupCodeId and PscSubCodeId. The causes rules check
        /// only the id properties, so a filled code with a blank id still fails.
        /// </summary>
        public String PscActionCode
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscActionCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscActionCodeChanging(ref value);
                    if (!object.Equals(Entity.PscActionCode, value))
                    {
                        Entity.PscActionCode = value;
                        AddConditionalIsDirty();
                        OnPscActionCodeChanged();
                    }
                    RaisePropertyChanged(() => PscActionCode);
                }
            }
        }

        public String PscGroupCode
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscGroupCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscGroupCodeChanging(ref value);
                    if (!object.Equals(Entity.PscGroupCode, value))
                    {
                        Entity.PscGroupCode = value;
                        AddConditionalIsDirty();
                        OnPscGroupCodeChanged();
                    }
                    RaisePropertyChanged(() => PscGroupCode);
                }
            }
        }

        public String PscSubCode
        {
            get
            {
                return Entity == null ? default(String) : Entity.PscSubCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnPscSubCodeChanging(ref value);
                    if (!object.Equals(Entity.PscSubCode, value))
                    {
                        Entity.PscSubCode = value;
                        AddConditionalIsDirty();
                        OnPscSubCodeChanged();
                    }
                    RaisePropertyChanged(() => PscSubCode);
                }
            }
        }

        /// <summary>
        /// Stores the area name only. The System/Area rule reads RiskAssessmentAreaId, so this name
        /// has no effect on validation.
        /// </summary>
        public String RiskAssessmentAreaName
        {
            get
            {
                return Entity == null ? default(String) : Entity.RiskAssessmentAreaName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskAssessmentAreaNameChanging(ref value);
                    if (!object.Equals(Entity.RiskAssessmentAreaName, value))
                    {
                        Entity.RiskAssessmentAreaName = value;
                        AddConditionalIsDirty();
                        OnRiskAssessmentAreaNameChanged();
                    }
                    RaisePropertyChanged(() => RiskAssessmentAreaName);
                }
            }
        }

        public String RiskAssessmentCategoryName
        {
            get
            {
                return Entity == null ? default(String) : Entity.RiskAssessmentCategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskAssessmentCategoryNameChanging(ref value);
                    if (!object.Equals(Entity.RiskAssessmentCategoryName, value))
                    {
                        Entity.RiskAssessmentCategoryName = value;
                        AddConditionalIsDirty();
                        OnRiskAssessmentCategoryNameChanged();
                    }
                    RaisePropertyChanged(() => RiskAssessmentCategoryName);
                }
            }
        }

        /// <summary>
        /// Equality here is reference equality on the list. Assigning the same list instance after
        /// editing its items does not mark the model dirty.
        /// </summary>
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping
        {
            get
            {
                // default(List<...>) is null. Callers enumerating this property must handle null
                // both when Entity is missing and when the entity holds no list.
                return Entity == null ? default(List<HierarchyExplorerMappingDetail>) : Entity.HierarchyExplorerMapping;
            }
            set
            {
                if (Entity != null)
                {
                    OnHierarchyExplorerMappingChanging(ref value);
                    // object.Equals(null, null) is true, so assigning null while the entity
                    // already holds null is not a change. Assigning a new empty list over null is
                    // a change.
                    if (!object.Equals(Entity.HierarchyExplorerMapping, value))
                    {
                        Entity.HierarchyExplorerMapping = value;
                        AddConditionalIsDirty();
                        OnHierarchyExplorerMappingChanged();
                    }
                    RaisePropertyChanged(() => HierarchyExplorerMapping);
                }
            }
        }

        /// <summary>
        /// Because the getter returns 0 when there is no Entity, a reading of 0 does not
        /// distinguish a missing entity from a real zero rating.
        /// </summary>
        public Int32 PotentialRisk
        {
            get
            {
                return Entity == null ? default(Int32) : Entity.PotentialRisk;
            }
            set
            {
                if (Entity != null)
                {
                    OnPotentialRiskChanging(ref value);
                    // The two Int32 values are boxed and compared by value. Writing 3 over 3 is no
                    // change, while writing 0 over 3 writes the entity and goes through dirty
                    // handling.
                    if (!object.Equals(Entity.PotentialRisk, value))
                    {
                        Entity.PotentialRisk = value;
                        AddConditionalIsDirty();
                        OnPotentialRiskChanged();
                    }
                    RaisePropertyChanged(() => PotentialRisk);
                }
            }
        }

        public String PotentialRiskDescription
        {
            get
            {
                return Entity == null ? default(String) : Entity.PotentialRiskDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnPotentialRiskDescriptionChanging(ref value);
                    if (!object.Equals(Entity.PotentialRiskDescription, value))
                    {
                        Entity.PotentialRiskDescription = value;
                        AddConditionalIsDirty();
                        OnPotentialRiskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PotentialRiskDescription);
                }
            }
        }

        public String Chapter
        {
            get
            {
                return Entity == null ? default(String) : Entity.Chapter;
            }
            set
            {
                if (Entity != null)
                {
                    OnChapterChanging(ref value);
                    if (!object.Equals(Entity.Chapter, value))
                    {
                        Entity.Chapter = value;
                        AddConditionalIsDirty();
                        OnChapterChanged();
                    }
                    RaisePropertyChanged(() => Chapter);
                }
            }
        }

        public String IalIdCategory
        {
            get
            {
                return Entity == null ? default(String) : Entity.IalIdCategory;
            }
            set
            {
                if (Entity != null)
                {
                    OnIalIdCategoryChanging(ref value);
                    if (!object.Equals(Entity.IalIdCategory, value))
                    {
                        Entity.IalIdCategory = value;
                        AddConditionalIsDirty();
                        OnIalIdCategoryChanged();
                    }
                    RaisePropertyChanged(() => IalIdCategory);
                }
            }
        }

        /// <summary>
        /// The hooks for this property are spelled OnViqTmsakpiChanging and OnViqTmsakpiChanged,
        /// with casing that differs from the property name. An implementation must use the hook
        /// spelling declared below.
        /// </summary>
        public String ViqTMSAKPI
        {
            get
            {
                return Entity == null ? default(String) : Entity.ViqTMSAKPI;
            }
            set
            {
                if (Entity != null)
                {
                    OnViqTmsakpiChanging(ref value);
                    if (!object.Equals(Entity.ViqTMSAKPI, value))
                    {
                        Entity.ViqTMSAKPI = value;
                        AddConditionalIsDirty();
                        OnViqTmsakpiChanged();
                    }
                    RaisePropertyChanged(() => ViqTMSAKPI);
                }
            }
        }

        /// <summary>
        /// The hooks are spelled OnDefIsmcodeChanging and OnDefIsmcodeChanged, not after the
        /// DefISMCode casing.
        /// </summary>
        public String DefISMCode
        {
            get
            {
                return Entity == null ? default(String) : Entity.DefISMCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefIsmcodeChanging(ref value);
                    if (!object.Equals(Entity.DefISMCode, value))
                    {
                        Entity.DefISMCode = value;
                        AddConditionalIsDirty();
                        OnDefIsmcodeChanged();
                    }
                    RaisePropertyChanged(() => DefISMCode);
                }
            }
        }

        /// <summary>
        /// The hooks are spelled OnDefPifChanging and OnDefPifChanged.
        /// </summary>
        public String DefPIF
        {
            get
            {
                return Entity == null ? default(String) : Entity.DefPIF;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefPifChanging(ref value);
                    if (!object.Equals(Entity.DefPIF, value))
                    {
                        Entity.DefPIF = value;
                        AddConditionalIsDirty();
                        OnDefPifChanged();
                    }
                    RaisePropertyChanged(() => DefPIF);
                }
            }
        }

        /// <summary>
        /// No rule reads this description or IcrId, so it can be blank without a validation error.
        /// </summary>
        public String InspectionChapterReferenceIcrDescription
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionChapterReferenceIcrDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionChapterReferenceIcrDescriptionChanging(ref value);
                    if (!object.Equals(Entity.InspectionChapterReferenceIcrDescription, value))
                    {
                        Entity.InspectionChapterReferenceIcrDescription = value;
                        AddConditionalIsDirty();
                        OnInspectionChapterReferenceIcrDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InspectionChapterReferenceIcrDescription);
                }
            }
        }

        public String InspectionChapterReferenceNtyId
        {
            get
            {
                return Entity == null ? default(String) : Entity.InspectionChapterReferenceNtyId;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionChapterReferenceNtyIdChanging(ref value);
                    if (!object.Equals(Entity.InspectionChapterReferenceNtyId, value))
                    {
                        Entity.InspectionChapterReferenceNtyId = value;
                        AddConditionalIsDirty();
                        OnInspectionChapterReferenceNtyIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionChapterReferenceNtyId);
                }
            }
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Holds the existing reference numbers used for the duplicate check. It stays null when
        /// the constructor without a list is used, and the duplicate check is then skipped.
        /// </summary>
        private List<String> _inspectionReferences;
        /// <summary>
        /// Backing field for IsOVMType, false until set. On a new view model the ActualRiskId rule
        /// is therefore off, and the duplicate reference check is on whenever a reference list was
        /// given.
        /// </summary>
        private bool _isOVMType;
        /// <summary>
        /// Plain view-model state, not stored on the entity. Changing it raises PropertyChanged but
        /// never marks the model dirty.
        /// </summary>
        public bool IsOVMType
        {
            get { return _isOVMType; }
            set
            {
                // MvvmLight's Set compares with the default equality comparer, stores and raises
                // PropertyChanged only on a real change, and returns whether it did. The result is
                // not used here, so this setter never touches dirty state.
                Set(() => IsOVMType, ref _isOVMType, value);
            }
        }

        /// <summary>
        /// Backs IsRankSelected, which switches on the RankId rule only.
        /// </summary>
        private bool _isRankSelected;
        public bool IsRankSelected
        {
            get { return _isRankSelected; }
            set
            {
                Set(() => IsRankSelected, ref _isRankSelected, value);
            }
        }

        /// <summary>
        /// Backs IsRoleSelected, which switches on the DefRoleId rule only.
        /// </summary>
        private bool _isRoleSelected;
        public bool IsRoleSelected
        {
            get { return _isRoleSelected; }
            set
            {
                Set(() => IsRoleSelected, ref _isRoleSelected, value);
            }
        }

        private bool _isPositionSelected;
        /// <summary>
        /// These selection setters do not clear one another. If several flags are true at once,
        /// each of their fields becomes required.
        /// </summary>
        public bool IsPositionSelected
        {
            get { return _isPositionSelected; }
            set
            {
                Set(() => IsPositionSelected, ref _isPositionSelected, value);
            }
        }

        /// <summary>
        /// Backs the flag that switches on the rule requiring ReasonOfRiskRatingChange.
        /// </summary>
        private bool _isReasonForRiskChangeRequired;
        public bool IsReasonForRiskChangeRequired
        {
            get { return _isReasonForRiskChangeRequired; }
            set
            {
                Set(() => IsReasonForRiskChangeRequired, ref _isReasonForRiskChangeRequired, value);
            }
        }

        /// <summary>
        /// Backs IsCausesSectionVisible, which gates the action, group and sub code rules at the
        /// same time.
        /// </summary>
        private bool _isCausesSectionVisible;
        public bool IsCausesSectionVisible
        {
            get { return _isCausesSectionVisible; }
            set
            {
                Set(() => IsCausesSectionVisible, ref _isCausesSectionVisible, value);
            }
        }

        /// <summary>
        /// False by default, which leaves RiskAssessmentAreaId required. True lets that id be
        /// blank.
        /// </summary>
        private bool _disableSystemArea;
        public bool DisableSystemArea
        {
            get { return _disableSystemArea; }
            set
            {
                Set(() => DisableSystemArea, ref _disableSystemArea, value);
            }
        }

        /// <summary>
        /// Kept on the view model rather than the entity. Set returns true only on a real change,
        /// so only then is the dirty state updated.
        /// </summary>
        private String _closureComments;
        public String ClosureComments
        {
            get { return _closureComments; }
            set
            {
                // Unlike the flag setters, this one uses the bool returned by Set. Writing the
                // same comments twice leaves dirty state alone, while "" to null is a change
                // because the default string comparer treats them as different.
                if (Set(() => ClosureComments, ref _closureComments, value))
                    AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Like ClosureComments, it lives only on the view model. A real change marks the model
        /// dirty, even though the entity itself is untouched.
        /// </summary>
        private DateTime? _closureDate;
        public DateTime? ClosureDate
        {
            get { return _closureDate; }
            set
            {
                // For DateTime?, the default comparer treats two nulls as equal and compares
                // non-null values by ticks. Only then does this setter touch dirty state.
                if (Set(() => ClosureDate, ref _closureDate, value))
                    AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Gates the ClosureComments and ClosureDate rules together. Turning it on makes both blank
        /// closure fields fail at the next validation.
        /// </summary>
        private bool _isCloseFindingVisible;
        public bool IsCloseFindingVisible
        {
            get { return _isCloseFindingVisible; }
            set
            {
                Set(() => IsCloseFindingVisible, ref _isCloseFindingVisible, value);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionFindingDetailViewModel"/> over an existing entity.
        /// </summary>
        public InspectionFindingDetailViewModel(InspectionFindingDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionFindingDetailViewModel"/> over an existing entity.
        /// </summary>
        public InspectionFindingDetailViewModel(InspectionFindingDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The two-argument overload arrives here with isStartMarkingDirty set to true.
            // OnCreated finishes before OnInitialised registers the rules. The third base argument
            // is false here but true in the two constructors that create a new
            // InspectionFindingDetail.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The base receives a fresh InspectionFindingDetail, so Entity is non-null from the start
        /// and the property setters take effect. OnCreated runs before OnInitialised.
        /// </summary>
        public InspectionFindingDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionFindingDetail(), context, true, isStartMarkingDirty, true)
        {
            // Rules are registered after the new entity is in place. Any rule without a gating
            // flag, such as Description or VlkIdResponsibility, reports an error at the first
            // validation if the new entity leaves that field blank.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Same as the other constructor, but it also takes the list of references already used by
        /// the inspection. The list is stored before the hooks run, so it is available to anything
        /// they trigger.
        /// </summary>
        public InspectionFindingDetailViewModel(INavigationContext context, bool isStartMarkingDirty, List<String> inspectionReferences)
            : base(new InspectionFindingDetail(), context, true, isStartMarkingDirty, true)
        {
            // The caller's list is kept by reference, not copied. References the caller adds or
            // removes later change the outcome of the next duplicate check.
            _inspectionReferences = inspectionReferences;
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Any subscriber to OnValueChange is notified before the base handling runs, so it sees
        /// the dirty state as it stands after the change. A null delegate is skipped.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // Subscribers run synchronously, inside this override, before the base class handles
            // the dirty change.
            if (OnValueChange != null)
            {
                OnValueChange();
            }
            // Base handling runs when OnValueChange is null or returns normally. An exception
            // thrown by a subscriber stops it from running.
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Invoked by the PscGroupCodeId setter only when the stored value actually changed. It
        /// forwards to OnPscGroupCodeIdChangedAction if one is assigned.
        /// </summary>
        private void OnPscGroupCodeIdChanged()
        {
            // The null check lets the owner leave the action unassigned. Because it is a plain
            // field, assigning a new Action replaces any previous one.
            if (OnPscGroupCodeIdChangedAction != null)
            {
                OnPscGroupCodeIdChangedAction();
            }
        }
        #endregion

        #region Create Validations

        /// <summary>
        /// Called from each constructor, after OnCreated, so every instance registers the rule set
        /// exactly once.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Several rules are conditional on view-model flags: IsOVMType, DisableSystemArea,
        /// IsCausesSectionVisible, IsRankSelected, IsRoleSelected, IsPositionSelected,
        /// IsReasonForRiskChangeRequired and IsCloseFindingVisible. The outcome of each rule
        /// depends on the flag's value at the time the rule is evaluated.
        /// </summary>
        private void CreateValidations()
        {
            // Defers to ValidateInspectionReference, so the blank and duplicate checks share one
            // message. When the reference is blank, the blank message wins.
            AddPropertyValidation(() => InspectionReferenceNo, () => ValidateInspectionReference());
            // Registered under DateDue only. A failure caused by the issue date is therefore
            // reported against the due date.
            AddPropertyValidation(() => DateDue, () => ValidateDateDue());

            // A blank or whitespace-only reason counts as missing, but only while
            // IsReasonForRiskChangeRequired is true.
            AddPropertyValidation(() => ReasonOfRiskRatingChange, () => IsReasonForRiskChangeRequired && string.IsNullOrWhiteSpace(ReasonOfRiskRatingChange) ? "Reason for change of risk rating cannot be blank." : null);

            // With IsOVMType true, an ActualRiskId of " " gives the error. With IsOVMType false,
            // any value is accepted, including null.
            AddPropertyValidation(() => ActualRiskId, () => IsOVMType && string.IsNullOrWhiteSpace(ActualRiskId) ? "Actual risk rating cannot be blank.." : null);

            // The System/Area field is required unless DisableSystemArea is set.
            AddPropertyValidation(() => RiskAssessmentAreaId, () => !DisableSystemArea && string.IsNullOrWhiteSpace(RiskAssessmentAreaId) ? "System/Area cannot be blank." : null);

            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : null);

            // The action, group and sub code are required together while the causes section is
            // visible. When it is hidden, all three may be blank.
            AddPropertyValidation(() => PscActionCodeId, () => IsCausesSectionVisible && string.IsNullOrWhiteSpace(PscActionCodeId) ? "Action code cannot be blank." : null);

            // With the causes section shown and only PscGroupCodeId blank, this rule alone fails,
            // while the action and sub code rules pass.
            AddPropertyValidation(() => PscGroupCodeId, () => IsCausesSectionVisible && string.IsNullOrWhiteSpace(PscGroupCodeId) ? "PSC group code cannot be blank." : null);

            AddPropertyValidation(() => PscSubCodeId, () => IsCausesSectionVisible && string.IsNullOrWhiteSpace(PscSubCodeId) ? "PSC sub code cannot be blank." : null);

            // Responsibility is the only selection here that is required unconditionally.
            AddPropertyValidation(() => VlkIdResponsibility, () => string.IsNullOrWhiteSpace(VlkIdResponsibility) ? "Responsibility is mandatory" : null);

            // The rank, role and third-party position rules each depend on their own selection
            // flag. Only the field whose flag is true is required.
            AddPropertyValidation(() => RankId, () => IsRankSelected && string.IsNullOrWhiteSpace(RankId) ? "Rank cannot be blank." : null);

            // Example: IsRankSelected true and IsRoleSelected false means a blank RankId fails
            // while a blank DefRoleId passes.
            AddPropertyValidation(() => DefRoleId, () => IsRoleSelected && string.IsNullOrWhiteSpace(DefRoleId) ? "Role cannot be blank." : null);

            AddPropertyValidation(() => DefThirdPartyPosition, () => IsPositionSelected && string.IsNullOrWhiteSpace(DefThirdPartyPosition) ? "Third party position cannot be blank." : null);

            // Comments are required only while IsCloseFindingVisible is true. With it true, a
            // ClosureComments of "\t" fails as blank.
            AddPropertyValidation(() => ClosureComments, () => IsCloseFindingVisible && string.IsNullOrWhiteSpace(ClosureComments) ? "Comments cannot be blank." : null);

            // Closure fields are checked only while IsCloseFindingVisible is true. Otherwise any
            // closure value, including a missing one, passes.
            AddPropertyValidation(() => ClosureDate, () => {
                // Example with IsCloseFindingVisible true and DateIssued on day 10 of a month. A
                // closure on day 9 fails as before issue, and day 10 passes. A value later than
                // today fails as future even if it is after issue, because the future check comes
                // first. DateTime.Today is midnight, so any time later today also counts as
                // future.
                if (IsCloseFindingVisible)
                {
                    // The checks run in order: missing, then future, then before issue. Only the
                    // first failing message is returned.
                    if (!ClosureDate.HasValue)
                        return "Closure date is mandatory";
                    else if (ClosureDate.GetValueOrDefault() > DateTime.Today)
                        return "Closure date cannot be future date.";
                    else if (ClosureDate.GetValueOrDefault() < DateIssued.GetValueOrDefault())
                        return "Closure date cannot be before Issued date.";
                    else
                        return null;
                }
                else
                    return null;
            });
        }

        /// <summary>
        /// Checks run in a fixed order and only the first failure is reported. A blank date is
        /// reported as blank, not as out of range.
        /// </summary>
        private string ValidateDateDue()
        {
            // Comparing a DateTime? with null is a HasValue test, so a missing due date is
            // reported before any range check.
            if (DateDue == null)
            {
                return "Due date cannot be blank.";
            }
            else if (DateDue < DateIssued)
            {
                // This is a lifted comparison. With DateIssued null, DateDue < DateIssued is false
                // and the check passes. With both set, equal values pass because only a strictly
                // earlier due date fails.
                return "The due date cannot be before the issue date of the Finding.";
            }
            else if (DateDue < new DateTime(1753, 01, 01) || DateDue > new DateTime(9999, 12, 31))
            {
                // This check runs after the issue check, so an out-of-range due date that is also
                // before the issue date gets the issue message. Midnight on 1 January 1753 passes.
                // Any time after midnight on 31 December 9999 exceeds the upper bound and fails.
                return "The due date must be a valid date value.";
            }
            else return null;
        }

        /// <summary>
        /// The reference is required for every finding type. The duplicate check applies only when
        /// the finding is not OVM type and a reference list was passed to the constructor.
        /// </summary>
        private string ValidateInspectionReference()
        {
            if (string.IsNullOrWhiteSpace(InspectionReferenceNo))
            {
                // Blank here covers null, "" and whitespace-only references.
                return "Inspection reference number cannot be blank.";
            }
            else if (!IsOVMType && !string.IsNullOrWhiteSpace(InspectionReferenceNo)
                        && _inspectionReferences != null && _inspectionReferences.Contains(InspectionReferenceNo))
            {
                // List<String>.Contains uses the default string equality, which is ordinal and
                // case-sensitive. With "R-1" in the list, "R-1" fails but "r-1" passes.
                return "A finding with this reference already exists for this inspection.";
            }
            // Null means valid. OVM-type findings, and view models built without a list, reach
            // here with any non-blank reference.
            return null;
        }

        #endregion
        /// <summary>
        /// Partial hooks called by the setters above. A Changing hook gets the incoming value by
        /// ref before the equality test, and a Changed hook runs only after a real write. If a
        /// partial method has no implementing declaration, calling it does nothing.
        /// </summary>
        partial void OnDefIdChanging(ref String value);
        partial void OnDefIdChanged();
        partial void OnInspectionIdChanging(ref String value);
        partial void OnInspectionIdChanged();
        partial void OnPotentialRiskIdChanging(ref String value);
        partial void OnPotentialRiskIdChanged();
        partial void OnActualRiskIdChanging(ref String value);
        partial void OnActualRiskIdChanged();
        partial void OnReasonOfRiskRatingChangeChanging(ref String value);
        partial void OnReasonOfRiskRatingChangeChanged();
        partial void OnViqIdChanging(ref String value);
        partial void OnViqIdChanged();
        partial void OnVisIdChanging(ref String value);
        partial void OnVisIdChanged();
        partial void OnIsDeletedChanging(ref Boolean? value);
        partial void OnIsDeletedChanged();
        partial void OnClearedByChanging(ref String value);
        partial void OnClearedByChanged();
        partial void OnControlManagementFailureChanging(ref String value);
        partial void OnControlManagementFailureChanged();
        partial void OnDateClearedChanging(ref DateTime? value);
        partial void OnDateClearedChanged();
        partial void OnDateDueChanging(ref DateTime? value);
        partial void OnDateDueChanged();
        partial void OnDateIssuedChanging(ref DateTime? value);
        partial void OnDateIssuedChanged();
        partial void OnDefCompanyReplyChanging(ref String value);
        partial void OnDefCompanyReplyChanged();
        partial void OnDefRaiseTechnicalDefectChanging(ref Boolean? value);
        partial void OnDefRaiseTechnicalDefectChanged();
        partial void OnDescriptionChanging(ref String value);
        partial void OnDescriptionChanged();
        partial void OnDwoIdChanging(ref String value);
        partial void OnDwoIdChanged();
        partial void OnHumanFactorsChanging(ref String value);
        partial void OnHumanFactorsChanged();
        partial void OnIcrIdChanging(ref String value);
        partial void OnIcrIdChanged();
        partial void OnInspectionfindingTypeIdChanging(ref String value);
        partial void OnInspectionfindingTypeIdChanged();
        partial void OnInspectionReferenceNoChanging(ref String value);
        partial void OnInspectionReferenceNoChanged();
        partial void OnJobfactorsChanging(ref String value);
        partial void OnJobfactorsChanged();
        partial void OnPtrIdChanging(ref String value);
        partial void OnPtrIdChanged();
        partial void OnPgrIdChanging(ref String value);
        partial void OnPgrIdChanged();
        partial void OnPscActionCodeIdChanging(ref String value);
        partial void OnPscActionCodeIdChanged();
        /// <summary>
        /// Only the Changing hook for PscGroupCodeId is declared partial. Its Changed counterpart
        /// is the private method above, so that name cannot also be given a partial implementation.
        /// </summary>
        partial void OnPscGroupCodeIdChanging(ref String value);
        partial void OnPscSubCodeIdChanging(ref String value);
        partial void OnPscSubCodeIdChanged();
        partial void OnRankNameChanging(ref String value);
        partial void OnRankNameChanged();
        partial void OnRankIdChanging(ref String value);
        partial void OnRankIdChanged();
        partial void OnRiskAssessmentAreaIdChanging(ref String value);
        partial void OnRiskAssessmentAreaIdChanged();
        partial void OnRiskAssessmentCategoryIdChanging(ref String value);
        partial void OnRiskAssessmentCategoryIdChanged();
        partial void OnSubstandardActsChanging(ref String value);
        partial void OnSubstandardActsChanged();
        partial void OnSubstandardConditionsChanging(ref String value);
        partial void OnSubstandardConditionsChanged();
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnVesselReferenceNoChanging(ref String value);
        partial void OnVesselReferenceNoChanged();
        partial void OnInspectionTypeIdChanging(ref String value);
        partial void OnInspectionTypeIdChanged();
        /// <summary>
        /// Takes bool, not Boolean?, matching IsClearActions, so a hook here cannot substitute
        /// null.
        /// </summary>
        partial void OnIsClearActionsChanging(ref bool value);
        partial void OnIsClearActionsChanged();
        partial void OnVlkIdResponsibilityChanging(ref String value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnDefRoleIdChanging(ref String value);
        partial void OnDefRoleIdChanged();
        partial void OnRoleNameChanging(ref String value);
        partial void OnRoleNameChanged();
        partial void OnDefThirdPartyPositionChanging(ref String value);
        partial void OnDefThirdPartyPositionChanged();
        partial void OnInspectionFindingTypeNameChanging(ref String value);
        partial void OnInspectionFindingTypeNameChanged();
        partial void OnPscActionCodeChanging(ref String value);
        partial void OnPscActionCodeChanged();
        partial void OnPscGroupCodeChanging(ref String value);
        partial void OnPscGroupCodeChanged();
        partial void OnPscSubCodeChanging(ref String value);
        partial void OnPscSubCodeChanged();
        partial void OnRiskAssessmentAreaNameChanging(ref String value);
        partial void OnRiskAssessmentAreaNameChanged();
        partial void OnRiskAssessmentCategoryNameChanging(ref String value);
        partial void OnRiskAssessmentCategoryNameChanged();
        /// <summary>
        /// The hook receives the list reference by ref and can swap in a different list before the
        /// reference comparison.
        /// </summary>
        partial void OnHierarchyExplorerMappingChanging(ref List<HierarchyExplorerMappingDetail> value);
        partial void OnHierarchyExplorerMappingChanged();
        /// <summary>
        /// A hook here can adjust the Int32, for example turning -1 into 0. The adjusted value is
        /// what gets compared with the stored one and written.
        /// </summary>
        partial void OnPotentialRiskChanging(ref Int32 value);
        partial void OnPotentialRiskChanged();
        partial void OnPotentialRiskDescriptionChanging(ref String value);
        partial void OnPotentialRiskDescriptionChanged();
        partial void OnChapterChanging(ref String value);
        partial void OnChapterChanged();
        partial void OnIalIdCategoryChanging(ref String value);
        partial void OnIalIdCategoryChanged();
        /// <summary>
        /// This spelling, like OnDefIsmcode and OnDefPif below, differs in casing from its
        /// property, ViqTMSAKPI. Each setter calls the hook by the spelling declared here.
        /// </summary>
        partial void OnViqTmsakpiChanging(ref String value);
        partial void OnViqTmsakpiChanged();
        partial void OnDefIsmcodeChanging(ref String value);
        partial void OnDefIsmcodeChanged();
        partial void OnDefPifChanging(ref String value);
        partial void OnDefPifChanged();
        partial void OnInspectionChapterReferenceIcrDescriptionChanging(ref String value);
        partial void OnInspectionChapterReferenceIcrDescriptionChanged();
        partial void OnInspectionChapterReferenceNtyIdChanging(ref String value);
        partial void OnInspectionChapterReferenceNtyIdChanged();
    }
}
