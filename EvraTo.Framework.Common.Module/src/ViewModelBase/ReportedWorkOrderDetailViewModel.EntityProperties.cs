/*
 * Exposes the fields of a ReportedWorkOrderDetail record as bindable properties, each reading from
 * the wrapped entity and writing back through the base class's dirty tracking and change
 * notification. The constructors differ in two ways: whether they wrap a supplied record or create
 * an empty one, and which isStartMarkingDirty value they pass to the base. The forms without that
 * argument pass true. Every constructor except the parameterless one ends in OnInitialised, which
 * derives IsCmtWorkOrder from CbtId. That flag's backing field is declared in the other part of
 * this class, beside the DueDate and WorkDoneDate properties.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ReportedWorkOrderDetail. Every setter ignores assignments while Entity is null. It
    /// writes and marks the record dirty only when the value changes, and it notifies whenever an
    /// entity exists, even for an unchanged value. No validation rules are registered, so the only
    /// derived state is IsCmtWorkOrder.
    /// </summary>
    public partial class ReportedWorkOrderDetailViewModel : BaseEntityWrapper<ReportedWorkOrderDetail>
    {
        #region Properties

        public string PwoId
        {
            // Reads null both when no entity exists and when the record's PwoId is null.
            get { return Entity != null ? Entity.PwoId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and an empty string as different, so replacing
                    // null with "" marks the record dirty.
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : null; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case sensitive, so changing "a1" to
                    // "A1" counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string PjlId
        {
            get { return Entity != null ? Entity.PjlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        // The text is stored exactly as given, with no trimming, so adding only a
                        // trailing space is still a change.
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    // Only StatusDescription is written here. StatusShortCode is set separately,
                    // so nothing keeps the two in step and they can disagree.
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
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

        public string RemarkAndFinding
        {
            get { return Entity != null ? Entity.RemarkAndFinding : null; }
            set
            {
                if (Entity != null)
                {
                    // No length limit, trimming or validation is applied, and any text, including
                    // an empty string, goes straight to the record.
                    if (!object.Equals(Entity.RemarkAndFinding, value))
                    {
                        Entity.RemarkAndFinding = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RemarkAndFinding);
                }
            }
        }

        public string BeforeCondition
        {
            get { return Entity != null ? Entity.BeforeCondition : null; }
            set
            {
                if (Entity != null)
                {
                    // BeforeCondition and AfterCondition are written independently, and editing
                    // one raises no notification for the other.
                    if (!object.Equals(Entity.BeforeCondition, value))
                    {
                        Entity.BeforeCondition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BeforeCondition);
                }
            }
        }

        public string AfterCondition
        {
            get { return Entity != null ? Entity.AfterCondition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AfterCondition, value))
                    {
                        Entity.AfterCondition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AfterCondition);
                }
            }
        }
        /// <summary>
        /// With no entity this reads false, which looks the same as an explicit false on the
        /// entity. Assignments are dropped until an entity exists.
        /// </summary>
        public bool IsReportFormMigrationRequired
        {
            get { return Entity != null ? Entity.IsReportFormMigrationRequired : false; }
            set
            {
                if (Entity != null)
                {
                    // Assigning the current value skips dirty marking but still raises the
                    // notification below.
                    if (!Entity.IsReportFormMigrationRequired.Equals(value))
                    {
                        Entity.IsReportFormMigrationRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsReportFormMigrationRequired);
                }
            }
        }
        /// <summary>
        /// The interval type is stored as raw text, with no check against known interval kinds.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity != null ? Entity.IntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        public string CbtId
        {
            get { return Entity != null ? Entity.CbtId : null; }
            set
            {
                if (Entity != null)
                {
                    // Changing CbtId here does not recompute IsCmtWorkOrder. That flag keeps the
                    // value derived at construction.
                    if (!object.Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                    }

                    // Only CbtId is announced here. Bindings on IsCmtWorkOrder receive nothing
                    // from this setter.
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }

        public string CbmTaskType
        {
            get { return Entity != null ? Entity.CbmTaskType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CbmTaskType, value))
                    {
                        Entity.CbmTaskType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CbmTaskType);
                }
            }
        }

        public bool IsHSEAssessmentRequired
        {
            get { return Entity != null ? Entity.IsHSEAssessmentRequired : false; }
            set
            {
                if (Entity != null)
                {
                    // bool.Equals compares the two values directly, so only a flip from false to
                    // true or back writes the flag and marks the record dirty.
                    if (!Entity.IsHSEAssessmentRequired.Equals(value))
                    {
                        Entity.IsHSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHSEAssessmentRequired);
                }
            }
        }

        public bool IsApproverRequired
        {
            get { return Entity != null ? Entity.IsApproverRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsApproverRequired.Equals(value))
                    {
                        Entity.IsApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsApproverRequired);
                }
            }
        }

        public bool IsOfficeApproverRequired
        {
            get { return Entity != null ? Entity.IsOfficeApproverRequired : false; }
            set
            {
                if (Entity != null)
                {
                    // This flag is set independently of IsApproverRequired. Nothing here changes
                    // one when the other changes, so both, either or neither can be true.
                    if (!Entity.IsOfficeApproverRequired.Equals(value))
                    {
                        Entity.IsOfficeApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOfficeApproverRequired);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get { return Entity != null ? Entity.ApproverRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    // The short code and ApproverRank are separate fields. Setting one leaves the
                    // other as it was, so they can describe different ranks.
                    if (!object.Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        public string ApproverRank
        {
            get { return Entity != null ? Entity.ApproverRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaving out isStartMarkingDirty is the same as passing true.
        /// </summary>
        public ReportedWorkOrderDetailViewModel(ReportedWorkOrderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a record the caller supplies. The third base argument is false here, and true in
        /// the constructor that creates the record itself.
        /// </summary>
        public ReportedWorkOrderDetailViewModel(ReportedWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,
            false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Equivalent to building a new, empty record with isStartMarkingDirty set to true.
        /// </summary>
        public ReportedWorkOrderDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty ReportedWorkOrderDetail to edit. IsCmtWorkOrder is still derived
        /// from whatever CbtId that entity starts with.
        /// </summary>
        public ReportedWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new ReportedWorkOrderDetail(), context, true,
            isStartMarkingDirty, true)
        {
            // This call comes after the base constructor has received the new record, so CbtId is
            // read from that record.
            OnInitialised();
        }

        /// <summary>
        /// This skips OnInitialised, so IsCmtWorkOrder stays false whatever the entity holds.
        /// </summary>
        public ReportedWorkOrderDetailViewModel()
            : base()
        { }
        private void OnInitialised()
        {
            // This is computed once, from CbtId as it stands at construction. Null, "" or
            // whitespace gives false, and any other text, such as "X1", gives true. Later edits to
            // CbtId leave it unchanged.
            IsCmtWorkOrder = !string.IsNullOrWhiteSpace(CbtId);
        }

        #endregion
        #region bool variables
        /// <summary>
        /// Held in a field rather than on the entity, so assigning it leaves the record's fields
        /// untouched. Because the setter is public, outside code can replace the value that
        /// OnInitialised derived from CbtId.
        /// </summary>
        public bool IsCmtWorkOrder
        {
            get { return _isCmtWorkOrder; }
            set { Set(() => IsCmtWorkOrder, ref _isCmtWorkOrder, value); }
        }

        #endregion
    }
}
