/*
 * Holds the change hooks of the schedule task view model and its start-up logic. OnInitialised
 * reads the wrapped entity into fields and raises change notices by hand. It then takes one path
 * by task kind: ordinary tasks fill spare, crew, contractor and certificate lists, thermographic
 * tasks set up an image attachment list, vibration tasks load details, and oil and parameter tasks
 * start setup work that is not awaited, under the token created at its start. Most Changing and
 * Changed hooks are empty; a few call RaiseValuesChanged, and a department change clears the rank
 * and reloads approvers. Validate picks its checks by the same task kind and stores the combined
 * result in IsValidScheduleTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Newtonsoft.Json;
using SD.LLBLGen.Pro.LinqSupportClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeBar;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Convert = System.Convert;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTask>
    {
        #region PropertyChanged

        partial void OnInitialised();
        /// <summary>
        /// Builds the view model's state from Entity in a fixed order: task type first, then rank
        /// lookup and reschedule flags, then the task-kind branch, then range flags, contractor
        /// flags and control of work, with validations last. Entity is read without a null check on
        /// several lines, so it must be set before this runs.
        /// </summary>
        partial void OnInitialised()
        {
            SetJobTypeFromIndicationType();
            CheckScheduleTaskType();
            // Any token still held from an earlier initialisation is released before a new one is
            // created. The oil and parameter setup tasks started below receive the new token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            #region Marine Rank Setup
            // A new lookup is built on every run, narrowed to the current responsible department,
            // with OnSelectedRankChanged as its callback. OnResponsibleDepartmentIdChanged updates
            // this lookup's DepartmentId and marks the task dirty only once the lookup exists.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, OnSelectedRankChanged) { DepartmentId = ResponsibleDepartmentId };
            // Only a task with a PstId shows its next due date, and then only when it is not a
            // pending job, and gets its responsible rank prefilled from the entity's rank id and
            // name.
            if (!string.IsNullOrWhiteSpace(PstId))
            {
                IsNextDueDateVisible = !_isPendingJob;
                // The backing field is written directly, so the SelectedResponsibility setter is
                // bypassed; the notice raised next makes bindings read the new value.
                _selectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = Entity.ResponsibleRankId, RankDescription = Entity.ResponsibleRank }, NavigationContext);
                RaisePropertyChanged(() => SelectedResponsibility);
            }
            #endregion

            // Ensures the interval value list exists, so later code can read or add to it without
            // a null check.
            if (Entity != null && Entity.TaskIntervalValues == null)
            {
                Entity.TaskIntervalValues = new List<TaskIntervalValue>();
            }

            // Runs only after TaskIntervalValues has been made non-null above.
            UpdateNextIntervalTypeVisibility();

            // A LastCompleteDate still at DateTime's default (01/01/0001 00:00) is read as never
            // completed, and the current time is used as the baseline instead.
            _lastCompletedDate = LastCompleteDate.Equals(default) ? DateTime.Now : LastCompleteDate;
            // A null IsCritical converts to false, so a task with no flag counts as not critical.
            _isScheduleTaskCritical = Convert.ToBoolean(Entity.IsCritical);
            SystemAreaId = Entity.PgrId;

            // A reschedule request counts as open for AcceptedByVessel, Approved, RejectedByJob
            // and Waiting. Any other status, or an empty id, means no request.
            _hasRescheduleRequest =
                (!string.IsNullOrWhiteSpace(Entity.RescheduleStatusId)) &&
                ((Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.AcceptedByVessel)) ||
                (Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved)) ||
                (Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RejectedByJob)) ||
                (Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Waiting)));
            // Like the other fields set in this method, _hasRescheduleRequest is written directly
            // and its change notice is raised by hand, which updates bindings without going
            // through the property setter.
            RaisePropertyChanged(() => HasRescheduleRequest);

            // The history link uses the same statuses minus Waiting, so a request that is only
            // waiting shows the warning but no history.
            _isViewRescheduleHistoryVisible =
                (!string.IsNullOrWhiteSpace(Entity.RescheduleStatusId)) &&
                ((Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.AcceptedByVessel)) ||
                (Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved)) ||
                (Entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.RejectedByJob)));
            RaisePropertyChanged(() => IsViewRescheduleHistoryVisible);

            // The note text is set on every run, whatever the reschedule status.
            RescheduleImportantNote = "Selected Work order has a reschedule request. It will modify the reschedule request if you change the interval in setup.";

            // An empty or whitespace cbm task id marks an ordinary task. Only ordinary tasks load
            // spares, crew, contractors and certificates. Condition-monitoring tasks go to exactly
            // one of the branches below, and a cbm id that matches none of them loads nothing
            // here.
            if (string.IsNullOrWhiteSpace(_cbmTaskId))
            {
                // The collections are created only when still null. If OnInitialised runs again,
                // the existing collections and their handlers are kept.
                if (SparesList == null)
                {
                    // Deleting a spare marks the task dirty through MakeScheduletaskDirty, the
                    // same handler each spare's quantity change uses below.
                    SparesList = new RequiredSparesCollectionViewModel(NavigationContext)
                    {
                        OnSpareDeleted = MakeScheduletaskDirty
                    };
                }
                if (StaffList == null)
                {
                    // The staff and third-party lists get no delete handler; their rows report
                    // edits through OnManHoursAndCostValueChanged when mapped ranks are added
                    // below.
                    StaffList = new StaffCollectionViewModel(NavigationContext);
                }

                if (ThirdPartyList == null)
                {
                    ThirdPartyList = new ThirdPartyCollectionViewModel(NavigationContext);
                }

                if (MappedCertificatesList == null)
                {
                    // Deleting a mapped certificate marks the task dirty, as deleting a spare
                    // does.
                    MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(NavigationContext)
                    {
                        OnCertificateDeleted = MakeScheduletaskDirty
                    };
                }

                #region Spares

                // Spares flagged IsDeleted are left out of the list. Each spare that is kept is
                // wrapped so that a change to its quantity marks the task dirty.
                if (Entity?.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
                    // Kept spares are gathered first and handed to SparesList in one call. The Any
                    // test above counts deleted spares too, so if every spare is deleted an empty
                    // list is still passed.
                    var spareParts = new List<SearchPartResponseViewModel>();
                    foreach (var sparePart in Entity.TaskSparePart.Where(x => !x.IsDeleted))
                    {
                        // Entity field names differ from the response: MakerReferenceNo becomes
                        // MakerReferenceNumber, PartNo becomes DrawingPosition, QuantityNeeded
                        // becomes QuantityRequired and VivId becomes VesselInventoryId.
                        var item = new SearchPartResponseViewModel(new SearchPartResponse()
                        {
                            PartId = sparePart.PartId,
                            PartName = sparePart.PartName,
                            MakerReferenceNumber = sparePart.MakerReferenceNo,
                            DrawingPosition = sparePart.PartNo,
                            QuantityRequired = sparePart.QuantityNeeded,
                            VesselInventoryId = sparePart.VivId,
                            MeasurUnit = sparePart.MeasurUnit,
                            NumberFitted = sparePart.NumberFitted,
                            IsRenewSpares = sparePart.IsRenewSpares,
                            EstimatedPrice = sparePart.EstimatedPrice,
                            PartType = sparePart.PartType
                        }, NavigationContext, true, false)
                        {
                            // Each row carries the task's vessel id.
                            VesselId = VesselId
                        };

                        item.QuantityValueChanged += MakeScheduletaskDirty;
                        // The total cost is worked out once on load, so each row shows its cost
                        // before the user edits anything.
                        item.CalculateTotalCost();
                        spareParts.Add(item);
                    }

                    SparesList.AddRequiredSpares(spareParts);
                }

                #endregion Spares

                #region Certificates

                // Certificates are loaded only when the entity has mapping rows; a null or empty
                // set leaves MappedCertificatesList as it was created.
                if (Entity?.CertificateMappingDetail != null && Entity.CertificateMappingDetail.Any())
                {
                    var certificates = new List<CertificateDocumentForMappingResponseViewModel>();

                    // The mapping rows are flat, one per DocId and attribute, and are grouped here
                    // by DocId. For example, three rows for DocId A with attributes X, Y, Z and
                    // one row for DocId B give two certificates. A has required-by text "X, Y, Z".
                    var uniqueCertIds = Entity.CertificateMappingDetail.Select(y => y.DocId).Distinct();

                    foreach (var uniqueCertId in uniqueCertIds)
                    {
                        var attributes = new List<CertificateMappingDetail>();
                        // Rows keep their original order within a group, which sets the order of
                        // attribute names in the required-by text.
                        attributes = Entity.CertificateMappingDetail.Where(x => x.DocId == uniqueCertId).Select(x => x).ToList();

                        // Description and group come from the first row of the group; the same
                        // fields on later rows are not read. Each certificate gets the entity's
                        // PstId.
                        var certificate = new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse()
                        {
                            DocId = uniqueCertId,
                            DocDesc = attributes.Select(x => x.DocDesc).FirstOrDefault(),
                            Group = attributes.Select(x => x.DocGroup).FirstOrDefault()
                        }, NavigationContext, false) { PstId = Entity.PstId };

                        // The certificate keeps every row of its group, not only the joined names.
                        certificate.CertificateMappingDetail = attributes;
                        certificate.CertificatesRequiredByDesc =
                            string.Join(", ", attributes.Select(x => x.AttributeName).ToList());

                        certificates.Add(certificate);
                    }

                    // All grouped certificates are handed over in one call.
                    MappedCertificatesList.AddRequiredCertificates(certificates);
                }

                #endregion

                #region Extra Crew Evaluation
                // Mapped ranks are loaded only for a task that already has a PstId. Rows with a
                // rank id go to the staff list, and rows with a third-party position go to the
                // contractor list. A row that has both appears in both lists. Deleted rows go to
                // neither.
                if (!string.IsNullOrWhiteSpace(PstId) && Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
                {
                    // Each list builds its own TaskMappedRanksViewModel, so a row with both a rank
                    // id and a third-party position is wrapped twice, once per list. Both wrappers
                    // forward man-hour and cost edits to OnManHoursAndCostValueChanged.
                    StaffList.AddMappedRankList(Entity.TaskMappedRanks.Where(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.RnkId)).Select(x => new TaskMappedRanksViewModel(x, NavigationContext) { ExternalChanges = OnManHoursAndCostValueChanged }).ToList());
                    ThirdPartyList.AddMappedThirdPartyList(Entity.TaskMappedRanks.Where(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.ThirdPartyPosition)).Select(x => new TaskMappedRanksViewModel(x, NavigationContext) { ExternalChanges = OnManHoursAndCostValueChanged }).ToList());
                }
                #endregion
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                // Vibration tasks load their details here and do not create the spare, crew,
                // contractor or certificate lists.
                SetVibrationDetails();
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
            {
                // The thermographic branch reuses an existing Items collection. The
                // refresh-complete handler is attached only when the collection is created here,
                // so the handler is never attached twice.
                if (Items == null)
                {
                    // The list starts with default parameters, which are filled in just below.
                    Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                    Items.OnRefreshComplete += RaiseRefreshComplete;
                }

                if (Items != null && Items.Parameters != null)
                {
                    // The parameters tie the attachments to this vessel and to this task's PstId
                    // as the source, and are rewritten on each run even when Items already
                    // existed.
                    Items.Parameters.VesselId = _vesselId;
                    Items.Parameters.SourceId = PstId;
                    // Each filter entry is a label and a pattern list separated by a bar; gif
                    // appears only in the first, combined entry.
                    Items.Parameters.FileFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";

                    // At most three images can be uploaded, and the file filter limits uploads to
                    // jpg, jpeg, png and gif.
                    Items.Parameters.MaxUploadFileCount = 3;
                    Items.Parameters.DocumentSubModule = SubModule.AMPMThermographic;
                    Items.Parameters.Category = DocumentCategory.PlannedMaintenanceThermographicImage;
                    Items.Parameters.EtxId = "GLAS00000085";
                }

                // Attachments reload on every run with the parameters just set; when a refresh
                // finishes, RaiseRefreshComplete is called through the handler attached on
                // creation.
                Items.Refresh();
            }
            else if (_isAnOilJob)
            {
                // The extra info is set before the async oil setup starts. The setup task is not
                // awaited, so OnInitialised returns before it finishes and can be stopped through
                // the token.
                SetScheduleTaskExtraInfo();
                // Unlike the vibration, thermographic and parameter branches, this branch is
                // chosen by the oil flag, not by comparing _cbmTaskId.
                Task oilSetupTask = FuelAndLubeOilSetupAsync(cancellationToken);
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis))
            {
                // Parameter extra info is set first. The parameter setup then runs without being
                // awaited, under the same cancellation token.
                SetParameterAnalysisExtraInfo();

                Task parameterSetupTask = ParameterAnalysisSetupAsync(cancellationToken);
            }

            // IsCalendarRange must be set before IsInRangeWorkOrder, because the range check reads
            // it. A calendar range counts as in-range, and so does a consecutive-days range.
            _isCalendarRange = !string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId) && Entity.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => IsCalendarRange);

            _isInRangeWorkOrder = !string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId) && (Entity.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ConsecutiveDaysRange) || _isCalendarRange);
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            // The next due date can be edited only outside view mode; its visibility was set
            // separately, from the pending-job flag above.
            IsNextDueDateEnabled = !_isInViewMode;

            // These two run after the range flags have been set above.
            SetIndicationTypeId();
            UpdateIntervalTypeEnability();
            if (Entity.ExtraInfo != null)
            {
                // The survey code goes to its field directly, with a change notice raised by hand.
                _jobSurveyCode = Entity.ExtraInfo.JobSurveyCode;
                RaisePropertyChanged(() => JobSurveyCode);

                // The two flags are kept as exact opposites. A null ExternalContractorRequired
                // counts as not required.
                _externalContractorNotRequired = !Entity.ExtraInfo.ExternalContractorRequired.HasValue || !Entity.ExtraInfo.ExternalContractorRequired.Value;
                // For example, null gives not-required true and required false, true gives false
                // and true, and false gives true and false.
                _externalContractorRequired = Entity.ExtraInfo.ExternalContractorRequired.HasValue && Entity.ExtraInfo.ExternalContractorRequired.Value;
                RaisePropertyChanged(() => ExternalContractorRequired);
                RaisePropertyChanged(() => ExternalContractorNotRequired);
            }
            else
            {
                // With no extra info, contractor not required is the default.
                // ExternalContractorRequired keeps its field default.
                _externalContractorNotRequired = true;
                RaisePropertyChanged(() => ExternalContractorNotRequired);
            }
            // A null GoThroughControlOfWork converts to false.
            _applicableForControlOfWork = Convert.ToBoolean(GoThroughControlOfWork);
            // _applicableForControlOfWork is set from GoThroughControlOfWork only here, on
            // initialisation.
            RaisePropertyChanged(() => ApplicableForControlOfWork);
            // Validations are created last, after every value and collection they may read has
            // been loaded.
            CreateValidations();
        }

        #region PstId - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// PstId has no change handling: both hooks are empty, so a new PstId does not reload the
        /// lists, reschedule flags or attachment source that OnInitialised built from it.
        /// </summary>
        partial void OnPstIdChanging(ref string value);
        /// <summary>
        /// Each Changing hook receives the incoming value by ref, so assigning to it would change
        /// the value handed back to the caller; every Changing hook in this part leaves the value
        /// as it is.
        /// </summary>
        partial void OnPstIdChanging(ref string value)
        {
        }

        partial void OnPstIdChanged();
        partial void OnPstIdChanged()
        {
        }

        #endregion PstId - [DataMember (EmitDefaultValue=false)]

        #region NextDueDate - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// NextDueDate changes run no logic here and, unlike LastCompleteDate below, do not call
        /// RaiseValuesChanged.
        /// </summary>
        partial void OnNextDueDateChanging(ref DateTime? value);
        partial void OnNextDueDateChanging(ref DateTime? value)
        {
        }

        partial void OnNextDueDateChanged();
        partial void OnNextDueDateChanged()
        {

        }

        #endregion NextDueDate - [DataMember (EmitDefaultValue=false)]

        #region PtrId - [DataMember (EmitDefaultValue=false)]

        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanging(ref string value)
        {
        }

        partial void OnPtrIdChanged();
        partial void OnPtrIdChanged()
        {
        }

        #endregion PtrId - [DataMember (EmitDefaultValue=false)]

        #region ComponentName - [DataMember (EmitDefaultValue=false)]

        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanging(ref string value)
        {
        }

        partial void OnComponentNameChanged();
        partial void OnComponentNameChanged()
        {
        }

        #endregion ComponentName - [DataMember (EmitDefaultValue=false)]

        #region Position - [DataMember (EmitDefaultValue=false)]

        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanging(ref string value)
        {
        }

        partial void OnPositionChanged();
        partial void OnPositionChanged()
        {
        }

        #endregion Position - [DataMember (EmitDefaultValue=false)]

        #region ClassCode - [DataMember (EmitDefaultValue=false)]

        partial void OnClassCodeChanging(ref string value);
        partial void OnClassCodeChanging(ref string value)
        {
        }

        partial void OnClassCodeChanged();
        partial void OnClassCodeChanged()
        {
        }

        #endregion ClassCode - [DataMember (EmitDefaultValue=false)]

        #region ComponentType - [DataMember (EmitDefaultValue=false)]

        partial void OnComponentTypeChanging(ref string value);
        partial void OnComponentTypeChanging(ref string value)
        {
        }

        partial void OnComponentTypeChanged();
        partial void OnComponentTypeChanged()
        {
        }

        #endregion ComponentType - [DataMember (EmitDefaultValue=false)]

        #region Maker - [DataMember (EmitDefaultValue=false)]

        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanging(ref string value)
        {
        }

        partial void OnMakerChanged();
        partial void OnMakerChanged()
        {
        }

        #endregion Maker - [DataMember (EmitDefaultValue=false)]

        #region IsCritical - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// This hook does nothing, so it does not refresh _isScheduleTaskCritical, which
        /// OnInitialised converted from the entity.
        /// </summary>
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanging(ref bool? value)
        {
        }

        partial void OnIsCriticalChanged();
        partial void OnIsCriticalChanged()
        {
        }

        #endregion IsCritical - [DataMember (EmitDefaultValue=false)]

        #region IsRunningHoursCounter - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// The counter-type hooks are empty. Their flags are read by Validate when it decides
        /// whether the two-counter check runs for a multiple-counter task.
        /// </summary>
        partial void OnIsRunningHoursCounterChanging(ref bool? value);
        partial void OnIsRunningHoursCounterChanging(ref bool? value)
        {
        }

        partial void OnIsRunningHoursCounterChanged();
        partial void OnIsRunningHoursCounterChanged()
        {
        }

        #endregion IsRunningHoursCounter - [DataMember (EmitDefaultValue=false)]

        #region IsRevolutionCounter - [DataMember (EmitDefaultValue=false)]

        partial void OnIsRevolutionCounterChanging(ref bool? value);
        partial void OnIsRevolutionCounterChanging(ref bool? value)
        {
        }

        partial void OnIsRevolutionCounterChanged();
        partial void OnIsRevolutionCounterChanged()
        {
        }

        #endregion IsRevolutionCounter - [DataMember (EmitDefaultValue=false)]

        #region IsEventCounter - [DataMember (EmitDefaultValue=false)]

        partial void OnIsEventCounterChanging(ref bool? value);
        partial void OnIsEventCounterChanging(ref bool? value)
        {
        }

        partial void OnIsEventCounterChanged();
        partial void OnIsEventCounterChanged()
        {
        }

        #endregion IsEventCounter - [DataMember (EmitDefaultValue=false)]

        #region ResponsibleDepartmentId - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleDepartmentIdChanging(ref string value);
        partial void OnResponsibleDepartmentIdChanging(ref string value)
        {
        }

        partial void OnResponsibleDepartmentIdChanged();
        /// <summary>
        /// Clearing SelectedResponsibility here goes through its setter, unlike OnInitialised,
        /// which writes the backing field.
        /// </summary>
        partial void OnResponsibleDepartmentIdChanged()
        {
            // A new department clears the chosen rank. The rank lookup is then narrowed to that
            // department, and the approver list is reloaded.
            SelectedResponsibility = null;

            // The task is marked dirty only when the rank lookup exists. A department set before
            // initialisation does not mark the task dirty.
            if (RankLookup != null)
            {
                RankLookup.DepartmentId = ResponsibleDepartmentId;
                AddIsDirty();
                RaiseValuesChanged();
            }
            // The approver list loads without being awaited. This handler returns before the list
            // is filled.
            var approverTask = GetApproverList();
        }

        #endregion ResponsibleDepartmentId - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleRankChanged();
        /// <summary>
        /// Rank, approver rank and last completion date changes each only call RaiseValuesChanged,
        /// with no dirty marking in these hooks.
        /// </summary>
        partial void OnResponsibleRankChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnApproverRankIdChanged();
        partial void OnApproverRankIdChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnLastCompleteDateChanged();
        /// <summary>
        /// _lastCompletedDate, set in OnInitialised with its default-date substitution, is not
        /// recomputed here.
        /// </summary>
        partial void OnLastCompleteDateChanged()
        {
            RaiseValuesChanged();
        }

        #region ResponsibleDepartment - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleDepartmentChanging(ref string value);
        partial void OnResponsibleDepartmentChanging(ref string value)
        {
        }

        partial void OnResponsibleDepartmentChanged();
        partial void OnResponsibleDepartmentChanged()
        {
        }

        #endregion ResponsibleDepartment - [DataMember (EmitDefaultValue=false)]

        #region ResponsibleRankId - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleRankIdChanging(ref string value);
        partial void OnResponsibleRankIdChanging(ref string value)
        {
        }

        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankIdChanged()
        {
        }

        #endregion ResponsibleRankId - [DataMember (EmitDefaultValue=false)]

        #region ResponsibleRank - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleRankChanging(ref string value);
        partial void OnResponsibleRankChanging(ref string value)
        {
        }

        #endregion ResponsibleRank - [DataMember (EmitDefaultValue=false)]

        #region StaffTypeId - [DataMember (EmitDefaultValue=false)]

        partial void OnStaffTypeIdChanging(ref string value);
        partial void OnStaffTypeIdChanging(ref string value)
        {
        }

        partial void OnStaffTypeIdChanged();
        partial void OnStaffTypeIdChanged()
        {
        }

        #endregion StaffTypeId - [DataMember (EmitDefaultValue=false)]

        #region StaffType - [DataMember (EmitDefaultValue=false)]

        partial void OnStaffTypeChanging(ref string value);
        partial void OnStaffTypeChanging(ref string value)
        {
        }

        partial void OnStaffTypeChanged();
        partial void OnStaffTypeChanged()
        {
        }

        #endregion StaffType - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// The LastCompleteDate Changing hook is empty, so a default date passes through here; only
        /// OnInitialised treats it as never completed.
        /// </summary>
        partial void OnLastCompleteDateChanging(ref DateTime value);
        partial void OnLastCompleteDateChanging(ref DateTime value)
        {
        }

        #region LastRunningHours - [DataMember (EmitDefaultValue=false)]

        partial void OnLastRunningHoursChanging(ref int? value);
        partial void OnLastRunningHoursChanging(ref int? value)
        {
        }

        partial void OnLastRunningHoursChanged();
        /// <summary>
        /// Edits to the last running hours, revolution and event readings each call
        /// RaiseValuesChanged, while the counter-type flags above raise nothing.
        /// </summary>
        partial void OnLastRunningHoursChanged()
        {
            RaiseValuesChanged();
        }

        #endregion LastRunningHours - [DataMember (EmitDefaultValue=false)]

        #region LastRevolution - [DataMember (EmitDefaultValue=false)]

        partial void OnLastRevolutionChanging(ref int? value);
        partial void OnLastRevolutionChanging(ref int? value)
        {
        }

        partial void OnLastRevolutionChanged();
        partial void OnLastRevolutionChanged()
        {
            RaiseValuesChanged();
        }

        #endregion LastRevolution - [DataMember (EmitDefaultValue=false)]

        #region LastEvent - [DataMember (EmitDefaultValue=false)]

        partial void OnLastEventChanging(ref int? value);
        partial void OnLastEventChanging(ref int? value)
        {
        }

        partial void OnLastEventChanged();
        partial void OnLastEventChanged()
        {
            RaiseValuesChanged();
        }

        #endregion LastEvent - [DataMember (EmitDefaultValue=false)]

        #region ToleranceTypeId - [DataMember (EmitDefaultValue=false)]

        partial void OnToleranceTypeIdChanging(ref string value);
        partial void OnToleranceTypeIdChanging(ref string value)
        {
        }

        partial void OnToleranceTypeIdChanged();
        /// <summary>
        /// Changing the tolerance type raises nothing, while ToleranceValue and ToleranceToValue
        /// changes below call RaiseValuesChanged.
        /// </summary>
        partial void OnToleranceTypeIdChanged()
        {

        }

        #endregion ToleranceTypeId - [DataMember (EmitDefaultValue=false)]

        #region ToleranceType - [DataMember (EmitDefaultValue=false)]

        partial void OnToleranceTypeChanging(ref string value);
        partial void OnToleranceTypeChanging(ref string value)
        {
        }

        partial void OnToleranceTypeChanged();
        partial void OnToleranceTypeChanged()
        {
        }

        #endregion ToleranceType - [DataMember (EmitDefaultValue=false)]

        #region ToleranceValue - [DataMember (EmitDefaultValue=false)]

        partial void OnToleranceValueChanging(ref int? value);
        partial void OnToleranceValueChanging(ref int? value)
        {
        }

        partial void OnToleranceValueChanged();
        partial void OnToleranceValueChanged()
        {
            RaiseValuesChanged();
        }

        #endregion ToleranceValue - [DataMember (EmitDefaultValue=false)]

        #region ToleranceToValue - [DataMember (EmitDefaultValue=false)]

        partial void OnToleranceToValueChanging(ref int? value);
        partial void OnToleranceToValueChanging(ref int? value)
        {
        }

        partial void OnToleranceToValueChanged();
        partial void OnToleranceToValueChanged()
        {
            RaiseValuesChanged();
        }

        #endregion ToleranceToValue - [DataMember (EmitDefaultValue=false)]

        #region ApproverRankId - [DataMember (EmitDefaultValue=false)]

        /// <summary>
        /// The approver rank id Changing hook is empty; its Changed hook above calls
        /// RaiseValuesChanged.
        /// </summary>
        partial void OnApproverRankIdChanging(ref string value);
        partial void OnApproverRankIdChanging(ref string value)
        {
        }

        #endregion ApproverRankId - [DataMember (EmitDefaultValue=false)]

        #region ApproverRank - [DataMember (EmitDefaultValue=false)]

        partial void OnApproverRankChanging(ref string value);
        partial void OnApproverRankChanging(ref string value)
        {
        }

        partial void OnApproverRankChanged();
        partial void OnApproverRankChanged()
        {
        }

        #endregion ApproverRank - [DataMember (EmitDefaultValue=false)]

        #region IsDeleted - [DataMember (EmitDefaultValue=false)]

        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanging(ref bool value)
        {
        }

        partial void OnIsDeletedChanged();
        partial void OnIsDeletedChanged()
        {
        }

        #endregion IsDeleted - [DataMember (EmitDefaultValue=false)]

        #region PttId - [DataMember (EmitDefaultValue=false)]

        partial void OnPttIdChanging(ref string value);
        partial void OnPttIdChanging(ref string value)
        {
        }

        partial void OnPttIdChanged();
        partial void OnPttIdChanged()
        {
        }

        #endregion PttId - [DataMember (EmitDefaultValue=false)]

        #region JobIntervalTypeId - [DataMember (EmitDefaultValue=false)]

        partial void OnJobIntervalTypeIdChanging(ref string value);
        partial void OnJobIntervalTypeIdChanging(ref string value)
        {
        }
        partial void OnJobIntervalTypeIdChanged();
        /// <summary>
        /// IsCalendarRange and IsInRangeWorkOrder are derived from JobIntervalTypeId only in
        /// OnInitialised; this hook leaves them as they were.
        /// </summary>
        partial void OnJobIntervalTypeIdChanged()
        {
        }

        #endregion JobIntervalTypeId - [DataMember (EmitDefaultValue=false)]

        #region JobScheduleId - [DataMember (EmitDefaultValue=false)]

        partial void OnJobScheduleIdChanging(ref string value);
        partial void OnJobScheduleIdChanging(ref string value)
        {
        }

        partial void OnJobScheduleIdChanged();
        partial void OnJobScheduleIdChanged()
        {
        }

        #endregion JobScheduleId - [DataMember (EmitDefaultValue=false)]

        #region ScheduleBasedOnId - [DataMember (EmitDefaultValue=false)]

        partial void OnScheduleBasedOnIdChanging(ref string value);
        partial void OnScheduleBasedOnIdChanging(ref string value)
        {
        }

        partial void OnScheduleBasedOnIdChanged();
        partial void OnScheduleBasedOnIdChanged()
        {
        }

        #endregion ScheduleBasedOnId - [DataMember (EmitDefaultValue=false)]

        partial void OnIsCompletedOnceChanged();
        partial void OnIsCompletedOnceChanged()
        {

        }

        partial void OnIsCompletedOnceChanging(ref bool value);
        partial void OnIsCompletedOnceChanging(ref bool value)
        {

        }

        #region ResponsibleRankShortCode - [DataMember (EmitDefaultValue=false)]

        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanging(ref string value)
        {
        }

        partial void OnResponsibleRankShortCodeChanged();
        partial void OnResponsibleRankShortCodeChanged()
        {
        }

        #endregion ResponsibleRankShortCode - [DataMember (EmitDefaultValue=false)]

        #region ApproverRankShortCode - [DataMember (EmitDefaultValue=false)]

        partial void OnApproverRankShortCodeChanging(ref string value);
        partial void OnApproverRankShortCodeChanging(ref string value)
        {
        }

        partial void OnApproverRankShortCodeChanged();
        partial void OnApproverRankShortCodeChanged()
        {
        }

        #endregion ApproverRankShortCode - [DataMember (EmitDefaultValue=false)]

        #region MlaIndicationTypeId - [DataMember (EmitDefaultValue=false)]

        partial void OnMlaIndicationTypeIdChanging(ref string value);
        partial void OnMlaIndicationTypeIdChanging(ref string value)
        {
        }

        partial void OnMlaIndicationTypeIdChanged();
        partial void OnMlaIndicationTypeIdChanged()
        {
        }

        #endregion MlaIndicationTypeId - [DataMember (EmitDefaultValue=false)]

        #region PgrId - [DataMember (EmitDefaultValue=false)]

        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanging(ref string value)
        {
        }

        partial void OnPgrIdChanged();
        /// <summary>
        /// SystemAreaId was copied from PgrId in OnInitialised; this hook does not copy a later
        /// PgrId across.
        /// </summary>
        partial void OnPgrIdChanged()
        {
        }

        #endregion PgrId - [DataMember (EmitDefaultValue=false)]

        #region FromRangeDueDate - [DataMember (EmitDefaultValue=false)]

        partial void OnFromRangeDueDateChanging(ref DateTime? value);
        partial void OnFromRangeDueDateChanging(ref DateTime? value)
        {
        }

        partial void OnFromRangeDueDateChanged();
        partial void OnFromRangeDueDateChanged()
        {
        }

        #endregion FromRangeDueDate - [DataMember (EmitDefaultValue=false)]

        #region PwoId - [DataMember (EmitDefaultValue=false)]

        partial void OnPwoIdChanging(ref string value);
        partial void OnPwoIdChanging(ref string value)
        {
        }

        partial void OnPwoIdChanged();
        partial void OnPwoIdChanged()
        {
        }

        #endregion PwoId - [DataMember (EmitDefaultValue=false)]

        #region GoThroughControlOfWork - [DataMember (EmitDefaultValue=false)]

        partial void OnGoThroughControlOfWorkChanging(ref bool? value);
        partial void OnGoThroughControlOfWorkChanging(ref bool? value)
        {
        }

        partial void OnGoThroughControlOfWorkChanged();
        /// <summary>
        /// _applicableForControlOfWork, converted from this value on initialisation, is not updated
        /// here.
        /// </summary>
        partial void OnGoThroughControlOfWorkChanged()
        {
        }
        #endregion GoThroughControlOfWork - [DataMember (EmitDefaultValue=false)]

        #endregion PropertyChanged

        #region ValuesChanged

        /// <summary>
        /// Adds this view model's own command and listeners to the base refresh: the image download
        /// command first, then ValuesChanged subscribers, then the base class.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // DownloadImageCommand is re-evaluated only when it has been created. It may still be
            // null early in the lifetime of the view model.
            if (DownloadImageCommand != null)
            {
                DownloadImageCommand.RaiseCanExecuteChanged();
            }

            // External ValuesChanged listeners are told before the base class raises its own
            // command changes.
            ValuesChanged?.Invoke();

            base.RaiseCommandChanges();
        }

        #endregion ValuesChanged

        #region Validation and Verification Methods

        /// <summary>
        /// Validate runs every check instead of stopping at the first failure, so each check can
        /// mark its own fields. Each later result is combined with "&amp;&amp; valid" so an earlier
        /// failure is never cleared.
        /// </summary>
        public override bool Validate()
        {
            var valid = true;
            // IsValidScheduleTask starts as true. If the cbm id matches none of the branches
            // below, the result stays true and base.Validate is not run.
            IsValidScheduleTask = true;

            // The two-counter check runs only for multiple-counter tasks that have at least one
            // counter type turned on. It assigns valid directly because it is the first check.
            if (IsMultipleCounter && (Entity.IsRunningHoursCounter == true || Entity.IsRevolutionCounter == true || Entity.IsEventCounter == true))
            {
                valid = CheckTwoCountersFilled();
            }

            // Interval types are checked only when a job interval is selected; with none selected
            // the check is skipped, not failed.
            if (SelectedJobInterval != null)
            {
                valid = ValidateIntervalTypes() && valid;
            }

            // An ordinary task here means an empty or whitespace cbm id, as in OnInitialised.
            // Ordinary tasks must not have a zero spare quantity or zero
            // man-hours.
            if (string.IsNullOrWhiteSpace(_cbmTaskId))
            {
                // For example, if the counter check failed, valid is already false; a spare list
                // with no zero quantity then gives true && false, which stays false.
                valid = !IsAnySpareQuantityZero() && valid;
                valid = !IsAnyManHourZero() && valid;
                // base.Validate is the left operand, so it runs even when valid is already false
                // and can mark its own fields; valid false with base true gives false.
                IsValidScheduleTask = base.Validate() && valid;
            }
            else if (_isAnOilJob)
            {
                // Within the non-empty cbm cases, the oil flag is tested before the vibration,
                // thermographic and parameter ids.
                valid = ValidateOilParameters() && valid;
                IsValidScheduleTask = base.Validate() && valid;
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                valid = ValidateMeasurementPoints() && valid;
                IsValidScheduleTask = base.Validate() && valid;
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
            {
                valid = ValidateThermographicAnalysis() && valid;
                IsValidScheduleTask = base.Validate() && valid;
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis))
            {
                valid = ValidateParameters() && valid;
                IsValidScheduleTask = base.Validate() && valid;
            }

            // IsValidScheduleTask was assigned at the top of this method, so .Value has a value to
            // read.
            return IsValidScheduleTask.Value;
        }
        #endregion
    }
}
