/*
 * Wraps a management-of-change record for editing: each entity field is exposed with change
 * notification and dirty tracking, and OnInitialised derives display lists, counts, colours and
 * editable copies from the loaded record. Affected areas and required approvals come from the
 * record's attribute rows, components from its hierarchy mappings, and the approver and
 * stakeholders from its approver-stakeholder rows, split by approver type. A user lookup runs
 * alongside initialisation and fills the current user id, so the user's own Fleet stakeholder row
 * can be picked when it finishes. Validation combines field rules registered at the end of
 * OnInitialised, optional estimated-cost rules and, when editing, a task breakdown check.
 * ExecuteSave then hands the entity to the MOC data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using MOCApproverType = EvraTo.DataServices.Shared.Enumerations.Document.MOCApproverType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ManagementOfChangeDetailViewModel : BaseEntityWrapper<ManagementOfChangeDetail>
    {
        #region Fields
        /// <summary>
        /// Current user's id, filled by GetLoggedInUserAsync. It stays null until that lookup
        /// returns a user, and is then compared against each Fleet row's TextValue to find the
        /// user's own stakeholder entry.
        /// </summary>
        private string _userId;
        /// <summary>
        /// When true, Validate treats the model as a new MOC and runs only the base field
        /// validation.
        /// </summary>
        private bool _isAddMOC;
        /// <summary>
        /// Becomes true as the very last step of OnInitialised, after validation rules are
        /// registered.
        /// </summary>
        private bool _isIntialized;
        private List<MOCTaskBreakDownDetail> _taskBreakdownList;
        /// <summary>
        /// Editable copies of the entity's start and end dates. The two date rules read these
        /// copies, not the entity values.
        /// </summary>
        private DateTime? _proposedStartDateTime;
        private DateTime? _estimatedEndDateTime;
        /// <summary>
        /// Backing value for IsTemporaryNullable. It stays null for a record without a ModId until
        /// the user picks a type.
        /// </summary>
        private bool? _isTemporaryNullable;
        /// <summary>
        /// Written straight to the field by OnInitialised, which then raises the change itself.
        /// </summary>
        private int _affectedAreaCount;
        private string _affectedAreaDetail;
        private string _approvalRequiredDetail;
        /// <summary>
        /// Set from IsOffHireRequired in OnInitialised, with null read as false. Both off-hire
        /// period rules read it through OffHireRequired.
        /// </summary>
        private bool _offHireRequired;
        private SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> _componentList;
        private string _offHirePeriodRequiredText;
        /// <summary>
        /// Holds only the AffectedArea attribute rows. SetBudgetInPlaceRequired scans their
        /// TextValue, so the list must not be null when that method runs.
        /// </summary>
        private List<MOCAttributeDetail> _affectedAreaList;
        private KPI _statusColor;
        private KPI _riskColor;
        /// <summary>
        /// Wraps the VesselHead row, or is an empty model when the entity has no approver or
        /// stakeholder rows.
        /// </summary>
        private MOCApproverStakeholderDetailViewModel _approverDetails;
        /// <summary>
        /// Wraps the signed-in user's own Fleet row once it is found, otherwise an empty model.
        /// </summary>
        private MOCApproverStakeholderDetailViewModel _stakeholderDetails;
        private SpecialisedObservableCollection<MOCApproverStakeholderDetailViewModel> _stakeholderList;
        private int _componentListCount;
        /// <summary>
        /// Created once by InitialiseApprovalList and then appended to. It holds one view model per
        /// ApprovalRequired attribute row.
        /// </summary>
        private SpecialisedObservableCollection<MOCAttributeDetailViewModel> _approvalRequiredList;
        private bool _showApprovalRequired;
        private bool _budgetIsInPlace;
        private bool _budgetNotInPlace;
        /// <summary>
        /// Gate for both estimated-cost rules. While it is false they return an empty message
        /// whatever EstCost and BudgetInPlace hold.
        /// </summary>
        private bool _budgetAndCostRequired;
        /// <summary>
        /// Read by both date rules.
        /// </summary>
        private bool _isPostponeWorkOrderViaMoc;
        #endregion

        #region Properties
        /// <summary>
        /// Every property below follows this pattern: a missing entity makes the getter return the
        /// default and the setter do nothing. Only a real change marks the model dirty, but the
        /// change notification is raised on every set while the entity exists.
        /// </summary>
        public string ModId
        {
            get
            {
                // OnInitialised uses a non-blank ModId to tell a stored record from a new one.
                // Only then is IsTemporary copied into IsTemporaryNullable.
                return (Entity != null) ? Entity.ModId : null;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares string contents exactly and treats two nulls
                    // as equal. For example, assigning "M1" over "M1", or null over null, skips
                    // AddConditionalIsDirty, while "m1" over "M1" counts as a change because the
                    // comparison is case-sensitive.
                    if (!Equals(Entity.ModId, value))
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
                return (Entity != null) ? Entity.VesselId : null;
            }

            set
            {
                if (Entity != null)
                {
                    // VesselId and VesselName are stored independently, so setting the id does not
                    // refresh the name, and the reverse is also true.
                    if (!Equals(Entity.VesselId, value))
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
                return (Entity != null) ? Entity.VesselName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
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
                // A plain text field. No rule in AddPropertyValidation reads it.
                return (Entity != null) ? Entity.InitiatedBy : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitiatedBy, value))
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
                return (Entity != null) ? Entity.RequestDate : null;
            }

            set
            {
                if (Entity != null)
                {
                    // For a boxed DateTime, Equals compares only the ticks and ignores
                    // DateTimeKind. Re-assigning the same clock time with a different Kind
                    // therefore counts as unchanged and does not mark the model dirty.
                    if (!Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestDate);
                }
            }
        }


        public DateTime? ProposedStartDate
        {
            get
            {
                return (Entity != null) ? Entity.ProposedStartDate : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProposedStartDate, value))
                    {
                        // Only the entity date changes here. ProposedStartDateTime, which the
                        // start-date rule checks, keeps its own value until something sets it.
                        Entity.ProposedStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProposedStartDate);
                }
            }
        }


        public DateTime? EstimatedEndDate
        {
            get
            {
                return (Entity != null) ? Entity.EstimatedEndDate : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        // The entity date alone is updated here. EstimatedEndDateTime, which the
                        // end-date rule checks, is left as it is.
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }


        public bool IsTemporary
        {
            get
            {
                // A missing entity reads as false, which cannot be told apart from a stored false.
                // This is why the form works through IsTemporaryNullable.
                return (Entity != null) ? Entity.IsTemporary : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTemporary, value))
                    {
                        // IsTemporaryNullable is not updated by this setter. It is copied from
                        // IsTemporary only during OnInitialised, and only when ModId is set.
                        Entity.IsTemporary = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsTemporary);
                }
            }
        }


        public string ObjectOfChange
        {
            get
            {
                // Required by the ObjectOfChange rule. Text made only of spaces counts as blank
                // there.
                return (Entity != null) ? Entity.ObjectOfChange : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObjectOfChange, value))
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
                // Required by its own rule in AddPropertyValidation, with the same whitespace
                // handling as ObjectOfChange.
                return (Entity != null) ? Entity.DetailsOfChange : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DetailsOfChange, value))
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
                // Required by the ReasonForChange rule. It is a separate field from Reason and
                // ReasonForReOpen.
                return (Entity != null) ? Entity.ReasonForChange : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonForChange, value))
                    {
                        Entity.ReasonForChange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReasonForChange);
                }
            }
        }


        public string StatusId
        {
            get
            {
                // SetStatusColor compares this value with the MOCStatus keys during OnInitialised.
                // A later change here does not recolour the status.
                return (Entity != null) ? Entity.StatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }


        public string Status
        {
            get
            {
                // Display text kept apart from StatusId. Changing either one leaves the other as
                // it was.
                return (Entity != null) ? Entity.Status : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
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
                // Stored independently of ReasonForChange and ReasonForReOpen, with no derived
                // state tied to it.
                return (Entity != null) ? Entity.Reason : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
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
                return (Entity != null) ? Entity.ClosedRemark : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedRemark, value))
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
                // Held as text like ModId. Nothing in this class derives other state from it.
                return (Entity != null) ? Entity.PreviousModId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousModId, value))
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
                return (Entity != null) ? Entity.IsCopyRA : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyRA, value))
                    {
                        Entity.IsCopyRA = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCopyRA);
                }
            }
        }


        public string CategoryId
        {
            get
            {
                // Read by the category rule and by SetBudgetInPlaceRequired, which compares it
                // against two fixed category codes.
                return (Entity != null) ? Entity.CategoryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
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
                // The category's display text. Setting CategoryId does not refresh it, and this
                // setter does not change CategoryId.
                return (Entity != null) ? Entity.Category : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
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
                // Nullable date, passed through with the usual equality check. Only
                // ProposedStartDate and EstimatedEndDate get editable copies in OnInitialised.
                return (Entity != null) ? Entity.NextReviewDate : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextReviewDate, value))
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
                return (Entity != null) ? Entity.MoaIdType : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaIdType, value))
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
                // Compared with Equals like the other strings, so a change of case alone is
                // treated as a new value.
                return (Entity != null) ? Entity.Type : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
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
                // Required by the NameOfChange rule, whose message ends with a full stop, unlike
                // the object, details and reason messages.
                return (Entity != null) ? Entity.NameOfChange : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NameOfChange);
                }
            }
        }


        public bool? IsOffHireRequired
        {
            get
            {
                // Can hold null, false or true. OnInitialised folds null into false when it
                // derives OffHireRequired.
                return (Entity != null) ? Entity.IsOffHireRequired : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOffHireRequired, value))
                    {
                        // OffHireRequired and OffHirePeriodRequiredText are not refreshed here.
                        // The off-hire period rules keep using the flag taken at initialisation
                        // until OffHireRequired is set directly.
                        Entity.IsOffHireRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOffHireRequired);
                }
            }
        }


        public int? OffHirePeriod
        {
            get
            {
                // For the period rule, any number counts as filled, including 0 or a negative
                // value. Only null fails, and only while OffHireRequired is true.
                return (Entity != null) ? Entity.OffHirePeriod : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }


        public string OffHirePeriodId
        {
            get
            {
                // Checked together with OffHirePeriod, and both report the same message when
                // missing. A whitespace-only id counts as missing.
                return (Entity != null) ? Entity.OffHirePeriodId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriodId, value))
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
                // Stored apart from OffHirePeriodId. Choosing a new period id does not update this
                // text.
                return (Entity != null) ? Entity.OffHirePeriodDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriodDescription, value))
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
                // ImpactId and MocImpactDescription form an id and text pair that are set
                // independently. The same holds for the PlannedFor and Priority pairs below.
                return (Entity != null) ? Entity.ImpactId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImpactId, value))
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
                return (Entity != null) ? Entity.MocImpactDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MocImpactDescription, value))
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
                // Stored independently of PlannedForDescription. Neither setter keeps the pair in
                // step.
                return (Entity != null) ? Entity.PlannedForId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedForId, value))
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
                return (Entity != null) ? Entity.PlannedForDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedForDescription, value))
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
                // Stored independently of PriorityDescription, just like the other id and
                // description pairs.
                return (Entity != null) ? Entity.PriorityId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityId, value))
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
                return (Entity != null) ? Entity.PriorityDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityDescription, value))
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
                // Plain reference text with no derived state. ParentMocOriginator and
                // ParentMocReferenceNumber are set separately.
                return (Entity != null) ? Entity.ParentModId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentModId, value))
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
                return (Entity != null) ? Entity.ParentMocOriginator : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentMocOriginator, value))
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
                // Nullable, so an absent parent number reads as null, while ReferenceNumber reads
                // 0 when there is no entity.
                return (Entity != null) ? Entity.ParentMocReferenceNumber : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentMocReferenceNumber, value))
                    {
                        Entity.ParentMocReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentMocReferenceNumber);
                }
            }
        }


        public int LinkedRequisitionCount
        {
            get
            {
                // A missing entity reads 0, which looks the same as a record with no linked
                // requisitions. The same holds for the defect, JSA and work order counts below.
                return (Entity != null) ? Entity.LinkedRequisitionCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedRequisitionCount, value))
                    {
                        // For ints, Equals compares the boxed values, so writing 3 over 3 is no
                        // change. Any real change marks the model dirty like an edited field.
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
                return (Entity != null) ? Entity.LinkedDefectCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedDefectCount, value))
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
                return (Entity != null) ? Entity.LinkedJSACount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedJSACount, value))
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
                return (Entity != null) ? Entity.LinkedWorkOrderCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedWorkOrderCount, value))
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
                // Plain text field, compared case-sensitively like the other strings before the
                // model is marked dirty.
                return (Entity != null) ? Entity.UpdatedSite : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }


        /// <summary>
        /// Defaults to 0 when there is no entity, the same as the linked counts above.
        /// </summary>
        public int ReferenceNumber
        {
            get
            {
                // Compared by value, so re-assigning the same number raises the change but leaves
                // the dirty state alone.
                return (Entity != null) ? Entity.ReferenceNumber : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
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
                return (Entity != null) ? Entity.StatusShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }


        public string ReasonForReOpen
        {
            get
            {
                // Stored independently of Reason and ReasonForChange.
                return (Entity != null) ? Entity.ReasonForReOpen : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonForReOpen, value))
                    {
                        Entity.ReasonForReOpen = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReasonForReOpen);
                }
            }
        }

        /// <summary>
        /// Stored as text. It is parsed as a number only by the estimated cost validation.
        /// </summary>
        public string EstCost
        {
            get
            {
                return (Entity != null) ? Entity.EstCost : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstCost, value))
                    {
                        // Any text is accepted here, including text that is not a number. Only the
                        // estimated cost rule rejects it, and only while BudgetAndCostRequired is
                        // true.
                        Entity.EstCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstCost);
                }
            }
        }
       

        /// <summary>
        /// Null means not chosen. OnInitialised maps it onto the two separate radio flags.
        /// </summary>
        public bool? BudgetInPlace
        {
            get
            {
                return (Entity != null) ? Entity.BudgetInPlace : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetInPlace, value))
                    {
                        // BudgetIsInPlace and BudgetNotInPlace are not updated by this setter.
                        // They are derived from this value only in OnInitialised.
                        Entity.BudgetInPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetInPlace);
                }
            }
        }


        public string OfficeUserId
        {
            get
            {
                // Stored independently of OfficeUserName. Setting the id does not refresh the
                // name.
                return (Entity != null) ? Entity.OfficeUserId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeUserId, value))
                    {
                        Entity.OfficeUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeUserId);
                }
            }
        }


        public string OfficeUserName
        {
            get
            {
                return (Entity != null) ? Entity.OfficeUserName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeUserName, value))
                    {
                        Entity.OfficeUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeUserName);
                }
            }
        }


        public string OtherUserName
        {
            get
            {
                // Free-text user name with no id paired to it in this class.
                return (Entity != null) ? Entity.OtherUserName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherUserName, value))
                    {
                        Entity.OtherUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OtherUserName);
                }
            }
        }


        public string EstCostCurr
        {
            get
            {
                // Compared and stored like the other strings. Neither estimated-cost rule reads
                // it.
                return (Entity != null) ? Entity.EstCostCurr : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstCostCurr, value))
                    {
                        Entity.EstCostCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstCostCurr);
                }
            }
        }
        #endregion
     
        #region Methods

        /// <summary>
        /// Builds all derived lists, counts, colours and flags from the loaded entity, then
        /// registers validation. IsIntialized is set last so anything checking it sees a fully
        /// built model.
        /// </summary>
        private void OnInitialised()
        {
            // Reset first so the list is never null, even when the entity has no affected areas.
            AffectedAreaList = new List<MOCAttributeDetail>();
            // Runs before the entity check because it copes with a null entity. It still creates
            // the empty approval collection and sets ShowApprovalRequired to false.
            UpdateApprovalList();

            if (Entity != null)
            {
                // When the entity has no affected areas, AffectedAreaCount and AffectedAreaDetail
                // keep whatever values they held before. Only the list was reset above.
                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == MOCAttribute.AffectedArea.GetKeyValue()))
                {
                    // The list, count and joined text are all derived from the same AffectedArea
                    // filter. For three areas, for example, the count is 3 and the detail reads
                    // "A,B,C" with no spaces.
                    AffectedAreaList = Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.AffectedArea.GetKeyValue()).Select(x => x).ToList();

                    // Written to the field and announced by hand on the next line, so exactly one
                    // change is raised for the count.
                    _affectedAreaCount = Entity.AttributeDetail.Count(x => x.MoaId == MOCAttribute.AffectedArea.GetKeyValue());

                    RaisePropertyChanged(() => AffectedAreaCount);

                    _affectedAreaDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.AffectedArea.GetKeyValue()).Select(x => x.AttributeDescription).ToList());

                    RaisePropertyChanged(() => AffectedAreaDetail);
                }

                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()))
                {
                    // Joins descriptions with a bare comma. Setting the property here, not the
                    // field, relies on its own change notification.
                    ApprovalRequiredDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()).Select(x => x.AttributeDescription).ToList());
                }

                // Each mapping row gets its own child view model that shares this model's
                // NavigationContext.
                if (Entity.HierarchyExplorerMapping != null && Entity.HierarchyExplorerMapping.Any())
                {
                    ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext, Entity.HierarchyExplorerMapping.Select(x => new HierarchyExplorerMappingDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    // An empty collection rather than null, so counting and cleanup can always
                    // run.
                    ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext);
                }

                SetComponentListCount();

                if (Entity.ApproverStakeholderDetail != null && Entity.ApproverStakeholderDetail.Any())
                {
                    // Starts the user lookup without awaiting it, so initialisation carries on at
                    // once and the returned task is only held in t. When the lookup finishes,
                    // GetLoggedInUser may replace StakeholderDetails.
                    var t = GetLoggedInUser();

                    // Only Fleet and HO entries become stakeholders. The VesselHead entry is taken
                    // separately as the approver below.
                    StakeholderList = new SpecialisedObservableCollection<MOCApproverStakeholderDetailViewModel>(NavigationContext,
                        Entity.ApproverStakeholderDetail.Where(x => x.MoaId == MOCApproverType.Fleet.GetKeyValue() || x.MoaId == MOCApproverType.HO.GetKeyValue())
                        .Select(x => new MOCApproverStakeholderDetailViewModel(x, NavigationContext)));


                    // Derives each stakeholder's display status. An explicit status id wins and
                    // marks pending only when it is the Pending key. With no status id, any
                    // comment counts as "Reviewed", and no comment counts as "Pending".
                    foreach (MOCApproverStakeholderDetailViewModel tmp in StakeholderList)
                    {
                        if (!string.IsNullOrWhiteSpace(tmp.MoaIdStatus))
                        {
                            // IsPending is true only when the status id is exactly the Pending
                            // key. Any other explicit status sets it to false.
                            tmp.IsPending = StakeholderStatus.Pending.GetKeyValue().Equals(tmp.MoaIdStatus);
                            // For rows with an explicit status, the display text comes from
                            // StatusName.
                            tmp.Status = tmp.StatusName;
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(tmp.Comments))
                            {
                                // IsPending is left as it was in this branch. Only the no-comment
                                // branch below sets it.
                                tmp.Status = "Reviewed";
                            }
                            else
                            {

                                tmp.Status = "Pending";
                                tmp.IsPending = true;
                            }
                        }
                    }

                    // FirstOrDefault yields null when there is no VesselHead row, and that null is
                    // passed to the child view model's constructor as it is.
                    ApproverDetails = new MOCApproverStakeholderDetailViewModel(Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.VesselHead.GetKeyValue()), NavigationContext);

                    // Picks the Fleet entry whose TextValue equals the current user id. When no
                    // user id is known yet, or none matches, an empty details model is used instead;
                    // a lookup that finishes later picks the entry in GetLoggedInUser.
                    if (!string.IsNullOrWhiteSpace(_userId) && Entity.ApproverStakeholderDetail.Any(x => x.MoaId == MOCApproverType.Fleet.GetKeyValue() && (x.TextValue.Equals(_userId))))
                    {
                        // Picks the same row that the Any check above matched: the first Fleet row
                        // whose TextValue equals the user id.
                        StakeholderDetails = new MOCApproverStakeholderDetailViewModel(Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.Fleet.GetKeyValue() && (x.TextValue.Equals(_userId))), NavigationContext);
                    }
                    else
                    {
                        StakeholderDetails = new MOCApproverStakeholderDetailViewModel(NavigationContext);
                    }
                }
                else
                {
                    // With no approver or stakeholder rows, empty models are bound so the view has
                    // something to display.
                    StakeholderList = new SpecialisedObservableCollection<MOCApproverStakeholderDetailViewModel>(NavigationContext);
                    // StakeholderDetails is not assigned in this branch and keeps whatever value
                    // it already had.
                    ApproverDetails = new MOCApproverStakeholderDetailViewModel(NavigationContext);
                }

                // Colour is set from the status id loaded with the entity. It is not recalculated
                // when StatusId is changed later.
                SetStatusColor();

                // A null BudgetInPlace leaves both radio flags false, so neither option shows as
                // selected.
                if (BudgetInPlace.HasValue)
                {
                    // HasValue was checked above, so GetValueOrDefault returns the stored value.
                    // For example, false sets BudgetNotInPlace to true and leaves BudgetIsInPlace
                    // false.
                    if (!BudgetInPlace.GetValueOrDefault())
                    {
                        BudgetNotInPlace = true;
                    }
                    else
                    {
                        BudgetIsInPlace = true;
                    }
                }
            }

            // IsTemporaryNullable is copied only for an existing record with a ModId. For a new
            // record it stays null, so the "Type of change" check makes the user choose
            // explicitly.
            if (!string.IsNullOrWhiteSpace(ModId))
            {
                IsTemporaryNullable = IsTemporary;
            }

            // A null ProposedStartDate does not equal DateTime.MinValue, so null is copied through
            // as null. Only an exact MinValue, as from a default DateTime, is left out and keeps
            // the editable field empty.
            if (ProposedStartDate != DateTime.MinValue)
            {
                ProposedStartDateTime = ProposedStartDate;
            }

            // Same rule as the start date: null passes through, and only DateTime.MinValue is
            // dropped.
            if (EstimatedEndDate != DateTime.MinValue)
            {
                EstimatedEndDateTime = EstimatedEndDate;
            }

            // Convert.ToBoolean on a null bool? returns false, so an unset off-hire flag reads as
            // "No".
            _offHireRequired = Convert.ToBoolean(IsOffHireRequired);
            RaisePropertyChanged(() => OffHireRequired);
            // For example, an IsOffHireRequired of null or false gives OffHireRequired false and
            // the text "No", while true gives "Yes".
            _offHirePeriodRequiredText = _offHireRequired ? "Yes" : "No";
            RaisePropertyChanged(() => OffHirePeriodRequiredText);
            // Registered after the date copies so the first evaluation sees the loaded values.
            AddPropertyValidation();
            _isIntialized = true;
        }

        /// <summary>
        /// Passes straight through to the entity. Unlike the other properties, setting it neither
        /// marks the model dirty nor raises a change.
        /// </summary>
        public List<MOCTaskBreakDownDetail> TaskBreakdownList
        {
            get
            {
                return (Entity != null) ? Entity.TaskBreakdownList : null;
            }

            set
            {
                if (Entity != null)
                {
                    Entity.TaskBreakdownList = value;
                }
            }
        }
        /// <summary>
        /// Saving is delegated to the MOC data service with the whole entity and the caller's
        /// cancellation token.
        /// </summary>
        protected override Task<UpdateResponse<ManagementOfChangeDetail>> ExecuteSave(ManagementOfChangeDetail entity, CancellationToken token)
        {
            // Saves the entity passed in rather than reading the Entity property, and forwards the
            // caller's token to the service call.
            return VMService.DataService.VesselMOCServiceCoreAPI.AddEditMOCDetail(entity, true, token);
        }

        /// <summary>
        /// Worked cases. A new MOC returns base.Validate alone. When editing with zero tasks, the
        /// alert shows and the result is false. When editing with two tasks and a delegate
        /// returning false, no alert shows, base.Validate still runs, and the result is false.
        /// </summary>
        public override bool Validate()
        {
            // A new MOC is checked only on its fields. The task breakdown requirement applies only
            // when editing.
            if (_isAddMOC)
                return base.Validate();

            // A null list and an empty list both fail here, and the delegate is then not called.
            var isValid = (TaskBreakdownList != null && TaskBreakdownList.Any());

            if (!isValid)
            {
                // The alert appears on every Validate call made while there are no tasks.
                VMService.DialogService.AlertOnUI(MessageType.Information, "At least one task is required");
            }
            else
            {
                // A missing task validator delegate counts as a failure, not a pass.
                isValid = (ValidatesTaskBreakdownList != null && ValidatesTaskBreakdownList());

            }

            // base.Validate runs even when the task check failed, so field errors are still raised
            // alongside the task alert.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Supplied by the owner of this view model. It returns true when the task rows are valid
        /// and is only consulted when at least one task exists.
        /// </summary>
        public Func<bool> ValidatesTaskBreakdownList;
        /// <summary>
        /// Registers one rule per field. Each rule returns the message to show, or null or
        /// string.Empty when it has nothing to report.
        /// </summary>
        private void AddPropertyValidation()
        {
            AddPropertyValidation(() => ProposedStartDateTime, () =>
            {
                // When a work order is being postponed through the MOC, both date checks are
                // switched off and the dates may be blank.
                if (!_isPostponeWorkOrderViaMoc)
                {
                    // For example, a blank start with a set end reports "cannot be blank" for the
                    // start, and the ordering check is never reached.
                    if (!ProposedStartDateTime.HasValue)
                    {
                        return "Proposed start date cannot be blank";
                    }

                    // Equal start and end dates are allowed; only a start strictly after the end
                    // is rejected.
                    if (EstimatedEndDateTime.HasValue && ProposedStartDateTime > EstimatedEndDateTime)
                    {
                        return "Proposed start date cannot be greater than estimated end date";
                    }
                }

                return null;
            });

            // Works the same way as the start rule. A start after the end fails both rules, while
            // equal dates pass both.
            AddPropertyValidation(() => EstimatedEndDateTime, () =>
            {
                if (!_isPostponeWorkOrderViaMoc)
                {
                    if (!EstimatedEndDateTime.HasValue)
                    {
                        return "Estimated end date cannot be blank";
                    }

                    // Mirrors the start-date rule, so the same pair of dates reports an error on
                    // both fields.
                    if (ProposedStartDateTime.HasValue && EstimatedEndDateTime < ProposedStartDateTime)
                    {
                        return "Estimated end date cannot be less than proposed start date";
                    }
                }

                return null;
            });

            // Whitespace-only text counts as blank, so "   " fails just like an empty string.
            AddPropertyValidation(() => ObjectOfChange, () => (string.IsNullOrWhiteSpace(ObjectOfChange) ? "Object of change cannot be blank" : null));

            AddPropertyValidation(() => NameOfChange, () => (string.IsNullOrWhiteSpace(NameOfChange) ? "Name of change cannot be blank." : null));

            AddPropertyValidation(() => DetailsOfChange, () => (string.IsNullOrWhiteSpace(DetailsOfChange) ? "Details of change cannot be blank" : null));

            AddPropertyValidation(() => ReasonForChange, () => (string.IsNullOrWhiteSpace(ReasonForChange) ? "Reason for change cannot be blank" : null));

            // Validates the nullable copy, not IsTemporary, because the bool on the entity cannot
            // express "not chosen".
            AddPropertyValidation(() => IsTemporaryNullable, () => (!IsTemporaryNullable.HasValue ? "Type of change cannot be blank" : null));

            // Returns string.Empty rather than null when valid, as do the off-hire and
            // estimated-cost rules.
            AddPropertyValidation(() => CategoryId, () => (string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." : string.Empty));

            // Period and period id are only required while OffHireRequired is set.
            AddPropertyValidation(() => OffHirePeriod, () => (OffHireRequired && !OffHirePeriod.HasValue ? "Estimated period cannot be blank." : string.Empty));

            AddPropertyValidation(() => OffHirePeriodId, () => (OffHireRequired && string.IsNullOrWhiteSpace(OffHirePeriodId) ? "Estimated period cannot be blank." : string.Empty));
        }

        /// <summary>
        /// These rules are added only when this method is called, separately from the ones
        /// registered in OnInitialised. The flag set by SetBudgetInPlaceRequired decides whether
        /// they report anything.
        /// </summary>
        public void AddEstimateCostPropertyValidations()
        {
            // With BudgetAndCostRequired true: "" fails, "abc" fails TryParse, "0" and "-5" fail
            // the positive check, and "12.5" passes. double.TryParse uses the current culture's
            // number format, so the accepted decimal separator follows that culture.
            AddPropertyValidation(() => EstCost, () => (BudgetAndCostRequired && (string.IsNullOrWhiteSpace(EstCost) || !double.TryParse(EstCost, out var estCostValue) || estCostValue <= 0) ? "Provide Estimated Cost to approve the MOC." : string.Empty));

            // Only a null BudgetInPlace fails this check. An explicit false (budget not in place)
            // is accepted.
            AddPropertyValidation(() => BudgetInPlace, () => (BudgetAndCostRequired && !BudgetInPlace.HasValue ? "Budget in place should be selected for Eqipment and/or structural change to approve the MOC." : string.Empty));
        }

        /// <summary>
        /// For example, approving with CategoryId equal to either listed category code gives true
        /// even with no affected areas. Calling with approveStatus false gives false whatever the
        /// codes, which silences both estimated-cost rules.
        /// </summary>
        public void SetBudgetInPlaceRequired(bool approveStatus)
        {
            // True only when approving and either an affected area carries one of the two listed
            // attribute codes or the category is one of the two listed category codes. Otherwise
            // false, so the cost and budget checks stay silent. Relies on the affected area list
            // being non-null, which OnInitialised ensures by assigning it first.
            BudgetAndCostRequired = approveStatus && ((_affectedAreaList.Any(x => x.TextValue == "GLAS00000039" || x.TextValue == "GLAS00000037") || CategoryId == "GLAS00000046") || CategoryId == "GLAS00000048");
        }

        private void SetStatusColor()
        {
            // Several statuses share yellow, and both Submitted and Reject are red. Any status id
            // not listed here leaves the previous colour unchanged.
            if (StatusId == MOCStatus.Closed.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorYellow;            
            }
            else if (StatusId == MOCStatus.Superseded.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorYellow;
            }
            else if (StatusId == MOCStatus.PendingClosure.GetKeyValue())
            {
                // PendingClosure is the only status shown in blue.
                StatusColor = KPI.C02StatusColorBlue;
            }
            else if (StatusId == MOCStatus.Submitted.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorRed;
            }
            else if (StatusId == MOCStatus.Approved.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorYellow;
            }
            else if (StatusId == MOCStatus.Reopen.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorYellow;
            }
            else if (StatusId == MOCStatus.Close.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorYellow;
            }
            else if (StatusId == MOCStatus.PendingClosureVO.GetKeyValue())
            {               
                StatusColor = KPI.C02StatusColorYellow;
            }
            else if (StatusId == MOCStatus.Reject.GetKeyValue())
            {
                StatusColor = KPI.C02StatusColorRed;
            }
            else if (StatusId == MOCStatus.Rejected.GetKeyValue())
            {
                // Rejected shows grey, whereas Reject above shows red.
                StatusColor = KPI.C02StatusColorGrey;
            }
        }

        /// <summary>
        /// Awaits the user lookup, then picks this user's first Fleet row. If no row matches,
        /// StakeholderDetails keeps the model set during initialisation.
        /// </summary>
        private async Task GetLoggedInUser()
        {
            await GetLoggedInUserAsync();
            // Checked again after the await. If no user id is known, nothing is matched and the
            // current StakeholderDetails is kept.
            if (Entity != null && Entity.ApproverStakeholderDetail != null && !string.IsNullOrWhiteSpace(_userId))
            {
                var detail = Entity.ApproverStakeholderDetail.FirstOrDefault(x => x.MoaId == MOCApproverType.Fleet.GetKeyValue() && x.TextValue.Equals(_userId));
                if (detail != null)
                {
                    StakeholderDetails = new MOCApproverStakeholderDetailViewModel(detail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Fills _userId with the current user's id. Used to find the signed-in user's own Fleet
        /// stakeholder entry.
        /// </summary>
        private async Task GetLoggedInUserAsync()
        {

            User reportedBy = null;
            // This AddIsBusy is paired with the RemoveIsBusy in the finally block below.
            AddIsBusy();

            //Release Cancellation token if already available
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // A cancellation is swallowed below and leaves reportedBy null. Other exceptions
                // propagate after the finally block has released the busy state.
                reportedBy = await VMService.UserSessionData.GetCurrentUser();

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy state is released in finally so the busy indicator clears even on
                // cancellation.
                RemoveIsBusy();
            }

            // Only a returned user changes _userId. A null result keeps any id found earlier.
            if (reportedBy != null)
            {
                _userId = reportedBy.UserId;
            }
        }

        /// <summary>
        /// Looks only at MoaIdStatus, so entries marked pending during initialisation just because
        /// they lack comments are not counted here.
        /// </summary>
        public bool IsStakeholderReviewPending()
        {
            return StakeholderList != null && StakeholderList.Any(x => x.MoaIdStatus == StakeholderStatus.Pending.GetKeyValue());
        }

        public bool IsApproverReviewPending()
        {
            // The approver counts as pending while the VesselHead entry has no comments, whatever
            // its status id.
            return Entity != null && Entity.ApproverStakeholderDetail != null &&
                 Entity.ApproverStakeholderDetail.Any(x => x.MoaId == MOCApproverType.VesselHead.GetKeyValue() && string.IsNullOrWhiteSpace(x.Comments));

        }

        public bool IsRequiredApprovalPending()
        {
            // Matches on the status description text, not on a key, so it depends on StatusName
            // holding exactly the Pending description.
            return ApprovalRequiredList != null && ApprovalRequiredList.Any(x => x.StatusName == MOCApprovalRequiredStatus.Pending.GetDescription());
        }

        public bool IsStakeholderOrApprovalRejected()
        {
            // True if any stakeholder has the Rejected status key or any required approval shows
            // the Rejected description.
            return (StakeholderList != null && StakeholderList.Any(x => x.MoaIdStatus == StakeholderStatus.Rejected.GetKeyValue()))
                    || (ApprovalRequiredList != null && ApprovalRequiredList.Any(x => x.StatusName == MOCApprovalRequiredStatus.Rejected.GetDescription()));
        }

        /// <summary>
        /// Call again after rows are added or flagged deleted, because the count is not updated
        /// automatically. For example, three rows with one flagged deleted give 2.
        /// </summary>
        public void SetComponentListCount()
        {
            // Rows flagged as deleted stay in the collection but are not counted. ComponentList
            // must already be assigned, which OnInitialised does before calling this.
            ComponentListCount = ComponentList.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Called at the start of OnInitialised. It creates the collection, refreshes the
        /// visibility flag, then appends one view model per ApprovalRequired row.
        /// </summary>
        private void UpdateApprovalList()
        {
            InitialiseApprovalList();

            UpdateShowApprovalRequired();

            // Appends to the existing collection. Running this again without clearing would
            // duplicate the approval rows.
            if (Entity != null && Entity.AttributeDetail != null && Entity.AttributeDetail.Any(y => y.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()) && _approvalRequiredList != null)
                _approvalRequiredList.AddRange(Entity.AttributeDetail.Where(y => y.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue()).Select(d => new MOCAttributeDetailViewModel(d, NavigationContext)));
        }

        private void InitialiseApprovalList()
        {
            // Creates the collection only once, so later calls keep the same instance and its
            // bindings.
            if (_approvalRequiredList == null)
            {
                ApprovalRequiredList = new SpecialisedObservableCollection<MOCAttributeDetailViewModel>(NavigationContext);
            }
        }

        private void UpdateShowApprovalRequired()
        {
            // Sets the field directly and raises the change by hand, so the flag is shown even
            // when its value is unchanged.
            _showApprovalRequired = Entity != null && Entity.AttributeDetail != null && Entity.AttributeDetail.Any(y => y.MoaId == MOCAttribute.ApprovalRequired.GetKeyValue());
            RaisePropertyChanged(() => ShowApprovalRequired);
        }

        /// <summary>
        /// Child view models are cleaned up before their references are dropped. Nulling each one
        /// makes a second Cleanup call skip them.
        /// </summary>
        public override void Cleanup()
        {
            if (ApproverDetails != null)
            {
                ApproverDetails.Cleanup();
                // Assigning through the property raises a change, so bindings let go of the old
                // model.
                ApproverDetails = null;
            }

            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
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

            if (ApprovalRequiredList != null)
            {
                ApprovalRequiredList = null;
            }

            if (_approvalRequiredList != null)
            {
                _approvalRequiredList.Cleanup();
                _approvalRequiredList = null;
            }

            // Base cleanup runs last, after all child models and collections owned here are
            // released.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter stores the value locally and raises a change. It neither marks the model
        /// dirty nor writes the entity's ProposedStartDate.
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

        /// <summary>
        /// Also local only: setting it does not write EstimatedEndDate on the entity and does not
        /// mark the model dirty.
        /// </summary>
        public DateTime? EstimatedEndDateTime
        {
            get { return _estimatedEndDateTime; }
            set
            {
                _estimatedEndDateTime = value;
                RaisePropertyChanged(() => EstimatedEndDateTime);
            }
        }

        /// <summary>
        /// Setting it does not write IsTemporary on the entity. The "Type of change" rule reads
        /// this value.
        /// </summary>
        public bool? IsTemporaryNullable
        {
            get { return _isTemporaryNullable; }
            set
            {
                _isTemporaryNullable = value;
                RaisePropertyChanged(() => IsTemporaryNullable);
            }
        }

        /// <summary>
        /// OnInitialised bypasses this setter and writes the field directly.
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
        /// Setting it changes only this flag. OffHirePeriodRequiredText and IsOffHireRequired are
        /// left as they are, although the off-hire period rules pick up the new value.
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
        /// Assigning a new collection does not refresh ComponentListCount, so SetComponentListCount
        /// must be called afterwards.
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

        public List<MOCAttributeDetail> AffectedAreaList
        {
            get { return _affectedAreaList; }
            set
            {
                _affectedAreaList = value;
                RaisePropertyChanged(() => AffectedAreaList);
            }
        }

        /// <summary>
        /// Set by SetStatusColor from StatusId. A status with no mapping keeps the previous colour.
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

        public MOCApproverStakeholderDetailViewModel ApproverDetails
        {
            get { return _approverDetails; }
            set
            {
                _approverDetails = value;
                RaisePropertyChanged(() => ApproverDetails);
            }
        }

        /// <summary>
        /// Replaced by GetLoggedInUser once the user's own Fleet row is found.
        /// </summary>
        public MOCApproverStakeholderDetailViewModel StakeholderDetails
        {
            get { return _stakeholderDetails; }
            set
            {
                _stakeholderDetails = value;
                RaisePropertyChanged(() => StakeholderDetails);
            }
        }

        public SpecialisedObservableCollection<MOCApproverStakeholderDetailViewModel> StakeholderList
        {
            get { return _stakeholderList; }
            set
            {
                _stakeholderList = value;
                RaisePropertyChanged(() => StakeholderList);
            }
        }

        public int ComponentListCount
        {
            get { return _componentListCount; }
            set
            {
                _componentListCount = value;
                RaisePropertyChanged(() => ComponentListCount);
            }
        }

        public SpecialisedObservableCollection<MOCAttributeDetailViewModel> ApprovalRequiredList
        {
            get { return _approvalRequiredList; }
            set
            {
                _approvalRequiredList = value;
                RaisePropertyChanged(() => ApprovalRequiredList);
            }
        }

        /// <summary>
        /// UpdateShowApprovalRequired writes the field directly and raises the change itself.
        /// </summary>
        public bool ShowApprovalRequired
        {
            get { return _showApprovalRequired; }
            set
            {
                _showApprovalRequired = value;
                RaisePropertyChanged(() => ShowApprovalRequired);
            }
        }

        /// <summary>
        /// BudgetIsInPlace and BudgetNotInPlace are separate flags. Setting one does not clear the
        /// other or change BudgetInPlace on the entity.
        /// </summary>
        public bool BudgetIsInPlace
        {
            get { return _budgetIsInPlace; }
            set
            {
                _budgetIsInPlace = value;
                RaisePropertyChanged(() => BudgetIsInPlace);
            }
        }

        public bool BudgetNotInPlace
        {
            get { return _budgetNotInPlace; }
            set
            {
                _budgetNotInPlace = value;
                RaisePropertyChanged(() => BudgetNotInPlace);
            }
        }

        /// <summary>
        /// Recomputed by SetBudgetInPlaceRequired. The estimated-cost rules read it each time they
        /// are evaluated.
        /// </summary>
        public bool BudgetAndCostRequired
        {
            get { return _budgetAndCostRequired; }
            set
            {
                _budgetAndCostRequired = value;
                RaisePropertyChanged(() => BudgetAndCostRequired);
            }
        }
    }
}
