/*
 * Wraps an HDMReportWorkOrder record for a work-done report form. Most properties pass straight
 * through to the wrapped Entity and mark it dirty only when a value really changes, while a second
 * group (selected lookups, counter reading bounds, symptom text, related jobs, report form,
 * attachments) lives only on the view model. The constructors that take a navigation context run
 * OnInitialised, which builds the attachment collection keyed by the record's vessel and source
 * ids, moves LastCompletedDate to the start of the next day, refreshes the attachments and
 * registers two validations. The running-hours check compares the entered reading with
 * PreviousReading, MostRecentReading and PreviousDate, which the caller sets, and the remarks
 * check applies only when the owner supplies ValidateRwdRemarks. ExecuteSave sends the record to
 * the vessel defect service and copies the returned HrwId back, and Cleanup releases delegates,
 * child collections and attachments before the base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Forms;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HDMReportWorkOrderViewModel : BaseEntityWrapper<HDMReportWorkOrder>
    {
        /// <summary>
        /// Wraps a new, empty record without a navigation context (the wizard steps create their shared data this way).
        /// </summary>
        public HDMReportWorkOrderViewModel()
        {
        }

        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HDMReportWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HDMReportWorkOrder(), context, true)
        {
            // The constructor above with no parameters does not come through here, so an instance
            // built that way gets no attachment collection from this class and no validations from
            // CreateValidations. Here the record is brand new, so VesId and HrwId copied into the
            // attachment parameters are whatever a fresh HDMReportWorkOrder holds.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMReportWorkOrderViewModel(HDMReportWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // For an existing record, OnInitialised takes VesId and HrwId from it for the
            // attachment parameters. If the record has a LastCompletedDate, that date is moved to
            // the following midnight before any binding sees it.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HDMReportWorkOrderViewModel(HDMReportWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Same initialisation as the other context-taking constructors; only the arguments
            // handed to the base constructor differ.
            OnInitialised();
        }


        #region Members
        /// <summary>
        /// Raised through AttachmentCollectionChanged whenever the attachment collection reports a
        /// change, so an owner can react without subscribing to Attachments itself; null means
        /// nobody listens.
        /// </summary>
        public Action OnAttachmentCollectionChanged;
        /// <summary>
        /// Supplied by the owner to switch the remarks rule on and off at validation time; while it
        /// is null, IsRemarkToValidate is false and a blank Remark passes. Cleanup sets it back to
        /// null.
        /// </summary>
        public Func<bool> ValidateRwdRemarks;
        private string _otherSymptoms;
        private Lookup _selectedReason;
        private float? _totalManHours;
        private string _symptomsObserved;
        /// <summary>
        /// Backs RankHourDetails; Cleanup calls Cleanup on the collection before dropping it, so
        /// replace it through the property if the old one must be released.
        /// </summary>
        private SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel> _rankHourDetails;
        private Lookup _selectedBeforeCondition;
        private Lookup _selectedAfterCondition;
        /// <summary>
        /// Backs SparePartsUsed; released in Cleanup the same way as the rank hour details.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> _sparePartsUsed;
        private Lookup _selectedSymptom;
        private List<HDMRelatedJobDetailViewModel> _relatedJobs;
        private bool _showOtherSymptom;
        private bool _isInEditMode;
        private FormAssignmentResponse _reportFormAssignment;
        /// <summary>
        /// Backs Attachments; OnInitialised creates it only while it is still null, and Cleanup
        /// clears and drops it.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Backs PreviousDate, the date from which the running-hours check counts elapsed days.
        /// </summary>
        private DateTime? _previousDate;
        private DateTime? _mostRecentDate;
        /// <summary>
        /// Backs PreviousReading, the lower bound of the running-hours check.
        /// </summary>
        private int? _previousReading;
        /// <summary>
        /// Backs MostRecentReading, the optional upper bound of the running-hours check.
        /// </summary>
        private int? _mostRecentReading;
        private bool _showCounterRunningHours;
        private bool _showCounterRevolutions;
        private bool _showCounterEvents;
        private DateTime? _previousRevolutionReadingDate;
        private DateTime? _mostRecentRevolutionReadingDate;
        private int? _previousRevolutionReading;
        private int? _mostRecentRevolutionReading;
        private DateTime? _previousEventReadingDate;
        private DateTime? _mostRecentEventReadingDate;
        private int? _previousEventReading;
        private int? _mostRecentEventReading;

        #endregion

        #region Properties

        /// <summary>
        /// The entity-backed properties from here on share one shape: the getter returns the type's
        /// default when there is no Entity, and the setter writes through only when the value
        /// differs.
        /// </summary>
        public string HdwId
        {
            // With no Entity the binding sees null rather than an exception.
            get { return Entity != null ? Entity.HdwId : default(string); }
            // When Entity is null the setter drops the value silently and raises no
            // PropertyChanged, so bound controls keep their own text.
            set
            {
                if (Entity != null)
                {
                    // Equals on the two values decides whether the record becomes dirty;
                    // re-entering the same id leaves the dirty state alone.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings are refreshed on every
                    // assignment while an Entity exists.
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this id into Attachments.Parameters.VesselId only once, at
        /// construction; changing it later does not move the attachments to another vessel.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Pass-through id; like the other ids it is only stored, and no lookup or validation in
        /// this class reads it.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string HjbId
        {
            get { return Entity != null ? Entity.HjbId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// Display text held on the record beside its id; setting one does not update the other.
        /// </summary>
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobType
        {
            get { return Entity != null ? Entity.JobType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// For nullable flags Equals treats null and null as equal, so setting null on a record
        /// that already holds null does not mark it dirty.
        /// </summary>
        public bool? AttachmentRequired
        {
            get { return Entity != null ? Entity.AttachmentRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentRequired, value))
                    {
                        Entity.AttachmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentRequired);
                }
            }
        }

        public string JobGuidelineText
        {
            get { return Entity != null ? Entity.JobGuidelineText : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineText, value))
                    {
                        Entity.JobGuidelineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobGuidelineText);
                }
            }
        }

        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Unlike most dates here this one is not nullable, so without an Entity the getter returns
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get { return Entity != null ? Entity.DueDateIntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        public string DueDateIntervalType
        {
            get { return Entity != null ? Entity.DueDateIntervalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }

        /// <summary>
        /// Plain int, so the getter yields 0 without an Entity and the setter can't store "no
        /// interval".
        /// </summary>
        public int DueInterval
        {
            get { return Entity != null ? Entity.DueInterval : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueInterval, value))
                    {
                        Entity.DueInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueInterval);
                }
            }
        }

        /// <summary>
        /// When true, the running-hours rule in CreateValidations returns no error whatever the
        /// reading is. Because the rule is evaluated against the current value, changing this flag
        /// changes which readings pass.
        /// </summary>
        public bool IsCalenderBased
        {
            get { return Entity != null ? Entity.IsCalenderBased : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCalenderBased, value))
                    {
                        Entity.IsCalenderBased = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCalenderBased);
                }
            }
        }

        public string ResponsibilityRankId
        {
            get { return Entity != null ? Entity.ResponsibilityRankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityRankId, value))
                    {
                        Entity.ResponsibilityRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRankId);
                }
            }
        }

        public string ResponsibilityRank
        {
            get { return Entity != null ? Entity.ResponsibilityRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityRank, value))
                    {
                        Entity.ResponsibilityRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRank);
                }
            }
        }

        public string ResponsibleDepartment
        {
            get { return Entity != null ? Entity.ResponsibleDepartment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        Entity.ResponsibleDepartment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }

        public string ApproverRank
        {
            get { return Entity != null ? Entity.ApproverRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        /// <summary>
        /// Non-nullable flag; it reads false both when the record says false and when there is no
        /// Entity.
        /// </summary>
        public bool OfficeApprovalRequired
        {
            get { return Entity != null ? Entity.OfficeApprovalRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeApprovalRequired, value))
                    {
                        Entity.OfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeApprovalRequired);
                }
            }
        }

        public bool? HSEAssessmentRequired
        {
            get { return Entity != null ? Entity.HSEAssessmentRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HSEAssessmentRequired, value))
                    {
                        Entity.HSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HSEAssessmentRequired);
                }
            }
        }

        public bool? ReportFormRequired
        {
            get { return Entity != null ? Entity.ReportFormRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }

        /// <summary>
        /// Stored on the record like the other flags; no logic in this class reads it.
        /// </summary>
        public bool ReportFormDataMigrationRequired
        {
            get { return Entity != null ? Entity.ReportFormDataMigrationRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        Entity.ReportFormDataMigrationRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }

        /// <summary>
        /// The reading checked by ValidateCounterReading against PreviousReading, MostRecentReading
        /// and the days since PreviousDate. A null reading passes that check because the lifted
        /// comparisons on int? come out false.
        /// </summary>
        public int? RunningHoursReading
        {
            get { return Entity != null ? Entity.RunningHoursReading : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHoursReading, value))
                    {
                        Entity.RunningHoursReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHoursReading);
                }
            }
        }

        public bool? ApproverRequired
        {
            get { return Entity != null ? Entity.ApproverRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRequired, value))
                    {
                        Entity.ApproverRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRequired);
                }
            }
        }

        public string ResponsibilityRankShortCode
        {
            get { return Entity != null ? Entity.ResponsibilityRankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityRankShortCode, value))
                    {
                        Entity.ResponsibilityRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityRankShortCode);
                }
            }
        }

        public string ResponsibleDepartmentShortCode
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartmentShortCode, value))
                    {
                        Entity.ResponsibleDepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentShortCode);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get { return Entity != null ? Entity.ApproverRankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        /// <summary>
        /// Source id of the attachments and second key of the reschedule history navigation.
        /// OnInitialised reads it once. ExecuteSave writes the id returned by the service into the
        /// entity it was handed, not through this setter.
        /// </summary>
        public string HrwId
        {
            get { return Entity != null ? Entity.HrwId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HrwId, value))
                    {
                        Entity.HrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HrwId);
                }
            }
        }

        /// <summary>
        /// The end point of the elapsed-day count in the third case of ValidateCounterReading;
        /// while it is null, that case is skipped.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity != null ? Entity.WorkDoneDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// The Before/After condition ids and texts are separate from SelectedBeforeCondition and
        /// SelectedAfterCondition further down; choosing a lookup does not fill these fields.
        /// </summary>
        public string BeforeConditionId
        {
            get { return Entity != null ? Entity.BeforeConditionId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeforeConditionId, value))
                    {
                        Entity.BeforeConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeforeConditionId);
                }
            }
        }

        public string BeforeCondition
        {
            get { return Entity != null ? Entity.BeforeCondition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeforeCondition, value))
                    {
                        Entity.BeforeCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeforeCondition);
                }
            }
        }

        public string AfterConditionId
        {
            get { return Entity != null ? Entity.AfterConditionId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfterConditionId, value))
                    {
                        Entity.AfterConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfterConditionId);
                }
            }
        }

        public string AfterCondition
        {
            get { return Entity != null ? Entity.AfterCondition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfterCondition, value))
                    {
                        Entity.AfterCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfterCondition);
                }
            }
        }

        /// <summary>
        /// Checked by the rule in CreateValidations: while IsRemarkToValidate is true, null, empty
        /// or whitespace-only text gives the blank-remarks error.
        /// </summary>
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// SelectedReason further down is a separate lookup that does not write this id; keep the
        /// two in step wherever a reason is chosen.
        /// </summary>
        public string ReasonId
        {
            get { return Entity != null ? Entity.ReasonId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonId, value))
                    {
                        Entity.ReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonId);
                }
            }
        }

        public string Reason
        {
            get { return Entity != null ? Entity.Reason : default(string); }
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

        public string CommentForReason
        {
            get { return Entity != null ? Entity.CommentForReason : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CommentForReason, value))
                    {
                        Entity.CommentForReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommentForReason);
                }
            }
        }

        /// <summary>
        /// Nullable whole hours, unlike TotalManHours, which is a float? kept on the view model
        /// only.
        /// </summary>
        public int? ShoreStaffManHours
        {
            get { return Entity != null ? Entity.ShoreStaffManHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShoreStaffManHours, value))
                    {
                        Entity.ShoreStaffManHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShoreStaffManHours);
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares numeric value, so entering 5.00 over a stored 5.0 counts as no
        /// change: the record keeps 5.0 and is not marked dirty.
        /// </summary>
        public decimal? ShoreStaffCost
        {
            get { return Entity != null ? Entity.ShoreStaffCost : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShoreStaffCost, value))
                    {
                        Entity.ShoreStaffCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShoreStaffCost);
                }
            }
        }

        public string Currency
        {
            get { return Entity != null ? Entity.Currency : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string JobIntervalId
        {
            get { return Entity != null ? Entity.JobIntervalId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalId, value))
                    {
                        Entity.JobIntervalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalId);
                }
            }
        }

        /// <summary>
        /// This counter flag and the two below are stored on the record only; the ShowCounter
        /// properties are separate view-model flags and are not set from them here.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get { return Entity != null ? Entity.HasRunningHoursCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasRunningHoursCounter, value))
                    {
                        Entity.HasRunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRunningHoursCounter);
                }
            }
        }

        public bool HasRevolutionCounter
        {
            get { return Entity != null ? Entity.HasRevolutionCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasRevolutionCounter, value))
                    {
                        Entity.HasRevolutionCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRevolutionCounter);
                }
            }
        }

        public bool HasEventCounter
        {
            get { return Entity != null ? Entity.HasEventCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasEventCounter, value))
                    {
                        Entity.HasEventCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasEventCounter);
                }
            }
        }

        /// <summary>
        /// No validation is registered for the revolution or event readings; only
        /// RunningHoursReading has a counter rule.
        /// </summary>
        public int? CounterRevolutionsReading
        {
            get { return Entity != null ? Entity.CounterRevolutionsReading : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CounterRevolutionsReading, value))
                    {
                        Entity.CounterRevolutionsReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CounterRevolutionsReading);
                }
            }
        }

        public int? CounterEventsReading
        {
            get { return Entity != null ? Entity.CounterEventsReading : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CounterEventsReading, value))
                    {
                        Entity.CounterEventsReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CounterEventsReading);
                }
            }
        }

        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default(string); }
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

        public string PjlId
        {
            get { return Entity != null ? Entity.PjlId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        public string ReportedBy
        {
            get { return Entity != null ? Entity.ReportedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks and ignores Kind, so a value that differs only in Kind is
        /// treated as unchanged and is not stored.
        /// </summary>
        public DateTime? ReportedOn
        {
            get { return Entity != null ? Entity.ReportedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedOn, value))
                    {
                        Entity.ReportedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedOn);
                }
            }
        }

        public string ResponsibleDepartmentId
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        public string ApproverRankId
        {
            get { return Entity != null ? Entity.ApproverRankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankId, value))
                    {
                        Entity.ApproverRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        public string IndicationTypeId
        {
            get { return Entity != null ? Entity.IndicationTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        /// <summary>
        /// OnInitialised moves this value to midnight of the day after the stored date. A record
        /// read with a completion at some time on a given day shows the start of the next day. That
        /// write goes straight to Entity, bypassing this setter, so the shift alone does not mark
        /// the record dirty.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get { return Entity != null ? Entity.LastCompletedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public string ParentJobName
        {
            get { return Entity != null ? Entity.ParentJobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentJobName, value))
                    {
                        Entity.ParentJobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentJobName);
                }
            }
        }

        public DateTime? OriginalDueDate
        {
            get { return Entity != null ? Entity.OriginalDueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// Free text stored on the record; nothing else in this class reads or derives it.
        /// </summary>
        public string VesselGuideline
        {
            get { return Entity != null ? Entity.VesselGuideline : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselGuideline, value))
                    {
                        Entity.VesselGuideline = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselGuideline);
                }
            }
        }

        public bool? SparesRequired
        {
            get { return Entity != null ? Entity.SparesRequired : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparesRequired, value))
                    {
                        Entity.SparesRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparesRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the symptom chosen for the reported work.
        /// </summary>
        public Lookup SelectedSymtom
        {
            // Held on the view model only and never copied into Entity.
            get { return _selectedSymptom; }
            // Stored through Set, unlike SelectedReason and the condition lookups further down,
            // which assign the field and raise PropertyChanged themselves; none of these
            // selections goes through AddConditionalIsDirty.
            set { Set(() => SelectedSymtom, ref _selectedSymptom, value); }
        }

        /// <summary>
        /// CanNavigateRescheduleHistory reads Entity.HasRescheduled directly, so the history
        /// command is enabled only while a record is wrapped and this flag is true.
        /// </summary>
        public bool HasRescheduled
        {
            get { return Entity != null ? Entity.HasRescheduled : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasRescheduled, value))
                    {
                        Entity.HasRescheduled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRescheduled);
                }
            }
        }

        /// <summary>
        /// Nullable count kept on the record; no logic in this class increments it when
        /// HasRescheduled changes.
        /// </summary>
        public int? RescheduleCount
        {
            get { return Entity != null ? Entity.RescheduleCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        /// <summary>
        /// Stored and returned as given; nothing here derives it from the counter readings or
        /// dates.
        /// </summary>
        public int? LeftHours
        {
            get { return Entity != null ? Entity.LeftHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeftHours, value))
                    {
                        Entity.LeftHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }

        #endregion

        #region Initializer

        /// <summary>
        /// Runs once from each context-taking constructor. It must come after the base has taken
        /// the record, because it reads VesId, HrwId and LastCompletedDate through Entity. It then
        /// builds the attachments, sets their keys, refreshes them and registers the validations,
        /// in that order.
        /// </summary>
        private void OnInitialised()
        {
            // Creates the collection only when none exists, so an attachment view model that is
            // already set is reused rather than replaced.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                // Relays collection changes to the OnAttachmentCollectionChanged delegate via
                // AttachmentCollectionChanged, which tolerates that delegate being null.
                Attachments.OnDocumentCollectionChanged += AttachmentCollectionChanged;
            }

            // Guards on Parameters before writing into it, since a reused collection may carry
            // none.
            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = VesId;
                Attachments.Parameters.SourceId = HrwId;
                Attachments.Parameters.DocumentSubModule = SubModule.HotelDefectManager;
                Attachments.Parameters.Category = DocumentCategory.Tasks;
                // EtxId gets a fixed constant rather than a value from the record, so the
                // attachments of every work order built here share it.
                Attachments.Parameters.EtxId = "GLAS00000086";
            }

            // Only a recorded date is shifted; a null LastCompletedDate stays null.
            if (LastCompletedDate.HasValue)
            {
                // Date strips the time and AddDays(1) moves to the next midnight: a completion at
                // 14:30 on some day becomes 00:00 on the following day. Running this twice on one
                // record would move the date by two days.
                Entity.LastCompletedDate = LastCompletedDate.Value.Date.AddDays(1);
                RaisePropertyChanged(() => LastCompletedDate);
            }

            // Refresh is called only after the parameters carry this record's vessel and source
            // ids, so it works with those keys.
            Attachments.Refresh();
            // Registered last, once the record and its date shift are in place.
            CreateValidations();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Asks the owner's delegate each time validation runs rather than caching the answer, so
        /// the remarks rule follows the owner's current state.
        /// </summary>
        private bool IsRemarkToValidate
        {
            get
            {
                return ValidateRwdRemarks != null && ValidateRwdRemarks();
            }
        }

        #endregion

        #region Commands

        private RelayCommand _navigateRescheduleHistoryCommand;
        /// <summary>
        /// Built on first access and cached in the field; Cleanup resets the field, so any later
        /// access builds a fresh command.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand => _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));

        #endregion

        #region Method

        /// <summary>
        /// Called by the base save path with the record to store. On success it returns a new
        /// response whose Result is that same entity, now carrying the HrwId the service returned.
        /// On a null or unsuccessful result it returns the default value and leaves the entity
        /// unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<HDMReportWorkOrder>> ExecuteSave(HDMReportWorkOrder entity, CancellationToken token)
        {
            // The second argument is passed as true on every save from this class.
            var result = await VMService.DataService.VesselHDMService.ReportHDMWorkOrder(entity, true, token);

            // Both a null response and OperationSuccess false take the failure path at the end.
            if (result != null && result.OperationSuccess)
            {
                if (result.Result != null)
                {
                    // The service's id is copied only when it sent a result back; otherwise the
                    // entity keeps whatever HrwId it had.
                    entity.HrwId = result.Result.HrwId;
                }
                return new UpdateResponse<HDMReportWorkOrder>() { Result = entity };
            }
            // Failure carries no message or result from the service; the caller sees only the
            // default value.
            return default(UpdateResponse<HDMReportWorkOrder>);
        }

        /// <summary>
        /// Registers two rules with the base validation list; each returns empty text for valid
        /// input and an error message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            // The counter rule applies only when the job is not calendar based; for calendar-based
            // jobs it yields empty text and any reading passes.
            AddPropertyValidation(() => RunningHoursReading, () => !IsCalenderBased ? ValidateCounterReading() : string.Empty);
            // Whitespace-only remarks count as blank, so a single space does not get past the
            // rule.
            AddPropertyValidation(() => Remark, () => IsRemarkToValidate && string.IsNullOrWhiteSpace(Remark) ? "Remarks and findings cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Checks the entered running-hours reading in three cases, tried in order, and returns the
        /// first failure's message or empty text. The bounds come from PreviousReading and
        /// MostRecentReading, which are set on this view model from outside and are not read from
        /// Entity.
        /// </summary>
        private string ValidateCounterReading()
        {
            // Only a lower bound is known: with PreviousReading 1000 and no MostRecentReading, 900
            // fails and 1000 itself passes, since the comparison is strict.
            if (MostRecentReading == null && PreviousReading != null && RunningHoursReading < PreviousReading)
            {
                return string.Format("Counter Reading should be greater than {0}.", PreviousReading);
            }
            else if (MostRecentReading != null && PreviousReading != null && (RunningHoursReading > MostRecentReading || RunningHoursReading < PreviousReading))
            {
                // Both bounds are known: with 1000 and 1500, any reading from 1000 to 1500 passes,
                // and 1600 or 900 gets this range message.
                return string.Format("Counter Reading should be between {0} and  {1}.", PreviousReading, MostRecentReading);
            }
            else if (PreviousReading != null && WorkDoneDate != null && PreviousDate != null && ((RunningHoursReading - PreviousReading) > (25 * (WorkDoneDate - PreviousDate).Value.Days)))
            {
                // The reading may rise by at most 25 per whole day between PreviousDate and
                // WorkDoneDate. With PreviousReading 1000 and dates four days apart the limit is
                // 100, so 1150 (a rise of 150) fails and 1090 passes. TimeSpan.Days drops partial
                // days, so dates 23 hours apart allow no rise at all. This case runs only after
                // the first two pass.
                return "Invalid counter reading.";
            }
            // Empty text tells the validation framework the reading is acceptable.
            return string.Empty;
        }

        /// <summary>
        /// Handler for the attachment collection's change event. It forwards to the owner's
        /// delegate only when one is set, so attachment changes before an owner hooks in are
        /// ignored.
        /// </summary>
        private void AttachmentCollectionChanged()
        {
            if (OnAttachmentCollectionChanged != null)
            {
                OnAttachmentCollectionChanged();
            }
        }

        /// <summary>
        /// Opens the reschedule history of the job, looked up by its defect work id.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // The trailing false is passed unchanged on every navigation from this command.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateReschduleHistory(NavigationContext, HdwId, HrwId, false);
        }

        /// <summary>
        /// Requires a wrapped record, its HasRescheduled flag and a non-blank HdwId; a blank or
        /// whitespace id keeps the command disabled.
        /// </summary>
        private bool CanNavigateRescheduleHistory()
        {
            return Entity != null && Entity.HasRescheduled && !string.IsNullOrWhiteSpace(HdwId);
        }

        /// <summary>
        /// Releases what this view model holds before handing over to the base. Child collections
        /// get their own Cleanup or Clear before the reference is dropped, so they can release
        /// their items first. base.Cleanup runs last, after every property here has been reset.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the owner's delegate also switches the remarks rule off for any validation
            // that still runs.
            if (ValidateRwdRemarks != null)
            {
                ValidateRwdRemarks = null;
            }

            if (RankHourDetails != null)
            {
                // Clean up the rank rows before dropping the reference; afterwards RankHourDetails
                // is null and bindings see no collection.
                RankHourDetails.Cleanup();
                RankHourDetails = null;
            }
            
            if (SelectedReason != null)
            {
                SelectedReason = null;
            }

            if (SelectedBeforeCondition != null)
            {
                SelectedBeforeCondition = null;
            }

            if (SelectedAfterCondition != null)
            {
                SelectedAfterCondition = null;
            }

            if (SparePartsUsed != null)
            {
                SparePartsUsed.Cleanup();
                SparePartsUsed = null;
            }

            if (SelectedSymtom != null)
            {
                SelectedSymtom = null;
            }

            if (Attachments != null)
            {
                // Clear empties the attachment collection before the reference is dropped.
                Attachments.Clear();
                Attachments = null;
            }

            // The command field is reset directly, so a later access to
            // NavigateRescheduleHistoryCommand would build a new command.
            _navigateRescheduleHistoryCommand = null;
            // Runs last so the base sees this view model with its own parts already released.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// View-model-only selection; assigning it raises PropertyChanged every time, even for the
        /// same lookup, and does not write ReasonId or Reason into Entity.
        /// </summary>
        public Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// The crew rank rows for the work; replacing the collection notifies bindings, and Cleanup
        /// calls Cleanup on it before nulling it.
        /// </summary>
        public SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel> RankHourDetails
        {
            get { return _rankHourDetails; }
            set
            {
                _rankHourDetails = value;
                RaisePropertyChanged(() => RankHourDetails);
            }
        }

        /// <summary>
        /// Like SelectedReason, this selection stays on the view model and does not fill
        /// BeforeConditionId.
        /// </summary>
        public Lookup SelectedBeforeCondition
        {
            get { return _selectedBeforeCondition; }
            set
            {
                _selectedBeforeCondition = value;
                RaisePropertyChanged(() => SelectedBeforeCondition);
            }
        }

        /// <summary>
        /// Does not fill AfterConditionId; the record's condition fields change only through their
        /// own setters.
        /// </summary>
        public Lookup SelectedAfterCondition
        {
            get { return _selectedAfterCondition; }
            set
            {
                _selectedAfterCondition = value;
                RaisePropertyChanged(() => SelectedAfterCondition);
            }
        }

        /// <summary>
        /// Spare part rows used for the work; owned here in the sense that Cleanup cleans and drops
        /// it.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> SparePartsUsed
        {
            get { return _sparePartsUsed; }
            set
            {
                _sparePartsUsed = value;
                RaisePropertyChanged(() => SparePartsUsed);
            }
        }

        /// <summary>
        /// Set by OnInitialised and by Cleanup; a replacement assigned here gets neither the change
        /// relay nor the parameters, since those are set only in OnInitialised.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Start date for the third running-hours case; while it is null, the daily-rise limit is
        /// not checked.
        /// </summary>
        public DateTime? PreviousDate
        {
            get { return _previousDate; }
            set
            {
                _previousDate = value;
                RaisePropertyChanged(() => PreviousDate);
            }
        }

        /// <summary>
        /// Lower bound for the running-hours reading; while it is null, none of the three counter
        /// cases applies and every reading passes.
        /// </summary>
        public int? PreviousReading
        {
            get { return _previousReading; }
            set
            {
                _previousReading = value;
                RaisePropertyChanged(() => PreviousReading);
            }
        }

        /// <summary>
        /// Optional upper bound; when it is null only the lower bound and the daily-rise limit are
        /// checked.
        /// </summary>
        public int? MostRecentReading
        {
            get { return _mostRecentReading; }
            set
            {
                _mostRecentReading = value;
                RaisePropertyChanged(() => MostRecentReading);
            }
        }

        #region Report work done state

        private bool _isInEditModeValue;

        /// <summary>
        /// Whether a done report is being edited rather than reported for the first time.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditModeValue; }
            // View-model-only flag; nothing in this class reads it, and switching it does not mark
            // the record dirty.
            set { Set(() => IsInEditMode, ref _isInEditModeValue, value); }
        }

        private DateTime? _mostRecentDateValue;

        /// <summary>
        /// The date of the most recent counter reading.
        /// </summary>
        public DateTime? MostRecentDate
        {
            get { return _mostRecentDateValue; }
            // Kept beside MostRecentReading, but ValidateCounterReading does not read this date.
            set { Set(() => MostRecentDate, ref _mostRecentDateValue, value); }
        }

        private int? _mostRecentEventReadingValue;

        /// <summary>
        /// The most recent event counter reading.
        /// </summary>
        public int? MostRecentEventReading
        {
            get { return _mostRecentEventReadingValue; }
            // The event and revolution reading pairs below are kept on the view model only and are
            // checked by no rule in CreateValidations.
            set { Set(() => MostRecentEventReading, ref _mostRecentEventReadingValue, value); }
        }

        private DateTime? _mostRecentEventReadingDateValue;

        /// <summary>
        /// The date of the most recent event counter reading.
        /// </summary>
        public DateTime? MostRecentEventReadingDate
        {
            get { return _mostRecentEventReadingDateValue; }
            set { Set(() => MostRecentEventReadingDate, ref _mostRecentEventReadingDateValue, value); }
        }

        private int? _mostRecentRevolutionReadingValue;

        /// <summary>
        /// The most recent revolution counter reading.
        /// </summary>
        public int? MostRecentRevolutionReading
        {
            get { return _mostRecentRevolutionReadingValue; }
            // Stored through Set like the other fields in this region; none of these values is
            // copied into Entity here.
            set { Set(() => MostRecentRevolutionReading, ref _mostRecentRevolutionReadingValue, value); }
        }

        private DateTime? _mostRecentRevolutionReadingDateValue;

        /// <summary>
        /// The date of the most recent revolution counter reading.
        /// </summary>
        public DateTime? MostRecentRevolutionReadingDate
        {
            get { return _mostRecentRevolutionReadingDateValue; }
            set { Set(() => MostRecentRevolutionReadingDate, ref _mostRecentRevolutionReadingDateValue, value); }
        }

        private int? _previousEventReadingValue;

        /// <summary>
        /// The event counter reading before the most recent one.
        /// </summary>
        public int? PreviousEventReading
        {
            get { return _previousEventReadingValue; }
            set { Set(() => PreviousEventReading, ref _previousEventReadingValue, value); }
        }

        private DateTime? _previousEventReadingDateValue;

        /// <summary>
        /// The date of the event counter reading before the most recent one.
        /// </summary>
        public DateTime? PreviousEventReadingDate
        {
            get { return _previousEventReadingDateValue; }
            set { Set(() => PreviousEventReadingDate, ref _previousEventReadingDateValue, value); }
        }

        private int? _previousRevolutionReadingValue;

        /// <summary>
        /// The revolution counter reading before the most recent one.
        /// </summary>
        public int? PreviousRevolutionReading
        {
            get { return _previousRevolutionReadingValue; }
            set { Set(() => PreviousRevolutionReading, ref _previousRevolutionReadingValue, value); }
        }

        private DateTime? _previousRevolutionReadingDateValue;

        /// <summary>
        /// The date of the revolution counter reading before the most recent one.
        /// </summary>
        public DateTime? PreviousRevolutionReadingDate
        {
            get { return _previousRevolutionReadingDateValue; }
            set { Set(() => PreviousRevolutionReadingDate, ref _previousRevolutionReadingDateValue, value); }
        }

        private bool _showCounterRunningHoursValue;

        /// <summary>
        /// Whether the running hours counter is reported.
        /// </summary>
        public bool ShowCounterRunningHours
        {
            get { return _showCounterRunningHoursValue; }
            // Display flag kept apart from the record's HasRunningHoursCounter; nothing in this
            // class sets one from the other.
            set { Set(() => ShowCounterRunningHours, ref _showCounterRunningHoursValue, value); }
        }

        private bool _showCounterRevolutionsValue;

        /// <summary>
        /// Whether the revolutions counter is reported.
        /// </summary>
        public bool ShowCounterRevolutions
        {
            get { return _showCounterRevolutionsValue; }
            set { Set(() => ShowCounterRevolutions, ref _showCounterRevolutionsValue, value); }
        }

        private bool _showCounterEventsValue;

        /// <summary>
        /// Whether the events counter is reported.
        /// </summary>
        public bool ShowCounterEvents
        {
            get { return _showCounterEventsValue; }
            set { Set(() => ShowCounterEvents, ref _showCounterEventsValue, value); }
        }

        private string _otherSymptomsValue;

        /// <summary>
        /// Symptoms observed that are not in the symptom list.
        /// </summary>
        public string OtherSymptoms
        {
            get { return _otherSymptomsValue; }
            // Held on the view model only, separate from the chosen SelectedSymtom lookup.
            set { Set(() => OtherSymptoms, ref _otherSymptomsValue, value); }
        }

        private bool _showOtherSymptomValue;

        /// <summary>
        /// Whether the other symptoms text is shown.
        /// </summary>
        public bool ShowOtherSymptom
        {
            get { return _showOtherSymptomValue; }
            // Shown or hidden independently of OtherSymptoms; this class does not set it from the
            // selected symptom.
            set { Set(() => ShowOtherSymptom, ref _showOtherSymptomValue, value); }
        }

        private string _symptomsObservedValue;

        /// <summary>
        /// The observed symptoms, joined for display.
        /// </summary>
        public string SymptomsObserved
        {
            get { return _symptomsObservedValue; }
            // Plain stored text; this class does not build it from SelectedSymtom or
            // OtherSymptoms.
            set { Set(() => SymptomsObserved, ref _symptomsObservedValue, value); }
        }

        private float? _totalManHoursValue;

        /// <summary>
        /// The man hours of the work done, summed over the crew.
        /// </summary>
        public float? TotalManHours
        {
            get { return _totalManHoursValue; }
            // Nullable float, separate from the record's ShoreStaffManHours int?; not summed from
            // RankHourDetails anywhere in this class.
            set { Set(() => TotalManHours, ref _totalManHoursValue, value); }
        }

        private List<HDMRelatedJobDetailViewModel> _relatedJobsValue;

        /// <summary>
        /// The related jobs completed with this work order.
        /// </summary>
        public List<HDMRelatedJobDetailViewModel> RelatedJobs
        {
            get { return _relatedJobsValue; }
            // A plain List raises no change events of its own, so bindings update only when a new
            // list is assigned here, not when items are added to the current one.
            set { Set(() => RelatedJobs, ref _relatedJobsValue, value); }
        }

        private EvraTo.Contracts.Custom.Forms.FormAssignmentResponse _reportFormAssignmentValue;

        /// <summary>
        /// The report form filled in for the work order, saved with it.
        /// </summary>
        public EvraTo.Contracts.Custom.Forms.FormAssignmentResponse ReportFormAssignment
        {
            get { return _reportFormAssignmentValue; }
            // Held on the view model and not copied into Entity by ExecuteSave, which sends only
            // the record.
            set { Set(() => ReportFormAssignment, ref _reportFormAssignmentValue, value); }
        }

        #endregion

    }
}
