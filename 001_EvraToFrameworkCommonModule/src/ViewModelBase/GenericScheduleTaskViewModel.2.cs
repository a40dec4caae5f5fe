using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.ExtensionMethod;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Workflow.Base;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericScheduleTaskViewModel : BaseEntityWrapper<GenericScheduleTask>
    {
        /// <summary>
        /// Runs once the entity is wrapped. It works out the job kind and then builds the child
        /// lists from that kind: a CBM job (CbtId set), a round job or a certificate job. Flags are
        /// written to their backing fields and raised by hand, so no setter side effects run during
        /// setup.
        /// </summary>
        private void OnInitialised()
        {
            //Register messages
            Messenger.Default.Register<List<GenericScheduleTaskMappedRank>>(this, ID, UpdateStaffDetails);

            //Determine whether the Job is generic task or CBM
            _isNonCMTJob = String.IsNullOrWhiteSpace(CbtId);
            RaisePropertyChanged(() => IsNonCMTJob);

            //CBM Job
            if (!String.IsNullOrWhiteSpace(CbtId))
            {
                // An oil job is a CBM job whose CbtId matches either the fuel oil or the lube oil
                // fluid analysis key.
                _isAnOilJob = CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue() || CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue();
                _isParamaterAnalysis = CbtId == ConditionBasedMonitoringParameters.ParameterAnalysis.GetKeyValue();
                RaisePropertyChanged(() => IsParamaterAnalysis);

                // Only parameter analysis and oil jobs show the CMT parameters. Other CBM kinds
                // leave this false.
                _showCMTParameters = _isParamaterAnalysis || _isAnOilJob;
                RaisePropertyChanged(() => ShowCMTParameters);

                //CBM Oil Grade
                if (!String.IsNullOrWhiteSpace(GrdId))
                {
                    // The stored grade id and name are wrapped as the selected item through the
                    // backing field, so the SelectedOilGrade setter does not run.
                    _selectedOilGrade = new BaseScrollItem<Lookup>(new Lookup
                    {
                        Identifier = GrdId,
                        Description = GrdName
                    });

                    RaisePropertyChanged(() => SelectedOilGrade);
                }

                // This call is not awaited, so the rest of initialisation and the approver lookup
                // proceed before the oil parameter list has loaded.
                var task = SetOilsParameterList();
            }

            //Initialise RankLookupControlViewModel with callback method for SelectedRank
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged)
            {
                DepartmentId = ResponsibleDepartmentId,
            };

            //Check if the SelectedRank (Rank) is assigned
            if (!String.IsNullOrWhiteSpace(PstId))
            {
                // The setter writes RankDescription and RankId back to ResponsibleRank and
                // ResponsibleRankId. Here those are the values already on the task, so the rank
                // lookup shows the saved rank without changing it.
                SelectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankDescription = ResponsibleRank,
                        RankId = ResponsibleRankId
                    }
                };
            }

            #region IntervalType

            //Indication Type
            if (!String.IsNullOrWhiteSpace(MlaIndicationTypeId))
            {
                //check for round job
                _isRoundJob = MlaIndicationTypeId == WorkOrderIndicationType.RoundJob.GetKeyValue();
                // Round and certificate flags are evaluated only when an indication type is set.
                // With none, they keep their defaults.
                RaisePropertyChanged(() => IsRoundJob);

                //check for certificate job
                _isCertificateJob = MlaIndicationTypeId == WorkOrderIndicationType.CertificateFollowup.GetKeyValue();
            }

            //Job Interval Type
            if (!String.IsNullOrWhiteSpace(Entity.JobIntervalTypeId))
            {
                //Calendar Range
                _isCalendarRange = JobIntervalTypeId == ScheduleJobIntervalType.CalenderRange.GetKeyValue();
                RaisePropertyChanged(() => IsCalendarRange);

                //Running Hours Range
                _isRunningHoursRange = JobIntervalTypeId == ScheduleJobIntervalType.RunningHourRange.GetKeyValue();
                RaisePropertyChanged(() => IsRunningHoursRange);
            }

            #endregion IntervalType

            #region CollectionViewModels and Control based Init

            // Spares, crew and third-party lists are built only for non-CBM jobs. For a CBM job,
            // SparesList, StaffList and ThirdPartyList stay as they were, which is null unless set
            // elsewhere.
            if (String.IsNullOrWhiteSpace(CbtId))
            {
                //SparesList
                if (SparesList == null)
                {
                    // An existing spares collection is reused. Deleting a spare or updating the
                    // collection marks the task dirty.
                    SparesList = new LinkGenericSpareCollection(NavigationContext, PtrId) { OnSpareDeleted = MakeScheduleTaskDirty, OnSparesCollectionUpdated = MakeScheduleTaskDirty };
                }

                //Add pre-defined spares
                if (Entity != null && Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
                    List<GenericScheduleTaskSparePartViewModel> sparesListToAdd = new List<GenericScheduleTaskSparePartViewModel>();

                    // Deleted spares are skipped. Each remaining spare is copied field by field
                    // into a new GenericScheduleTaskSparePart. Only the fields listed here carry
                    // over to the row the view model edits.
                    foreach (var sourceSpare in Entity.TaskSparePart.Where(x => !x.IsDeleted))
                    {
                        GenericScheduleTaskSparePartViewModel spareToAdd = new GenericScheduleTaskSparePartViewModel(
                            new GenericScheduleTaskSparePart
                            {
                                PartId = sourceSpare.PartId,
                                PartName = sourceSpare.PartName,
                                MakerReferenceNo = sourceSpare.MakerReferenceNo,
                                PartNo = sourceSpare.PartNo,
                                QuantityNeeded = sourceSpare.QuantityNeeded,
                                VivId = sourceSpare.VivId,
                                MeasurUnit = sourceSpare.MeasurUnit,
                                NumberFitted = sourceSpare.NumberFitted,
                                IsRenewSpares = sourceSpare.IsRenewSpares
                            }, NavigationContext, true);
                        // Edits to a seeded spare mark the task dirty, the same way spares added
                        // later do.
                        spareToAdd.ExternalChanges += MakeScheduleTaskDirty;

                        sparesListToAdd.Add(spareToAdd);
                    }

                    // The seeded spares are handed over in one batch rather than one at a time.
                    SparesList.AddRequiredSpares(sparesListToAdd);
                }

                #region StaffList

                //StaffList
                if (StaffList == null)
                {
                    StaffList = new GenericStaffEditableCollection(NavigationContext);
                }

                //Add pre-defined Staff
                if (!String.IsNullOrWhiteSpace(PstId) && Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
                {
                    // TaskMappedRanks is split by RnkId. Rows with a rank go to the crew list and
                    // rows without one go to the third-party list. Neither list is seeded unless
                    // PstId is set, and deleted rows are always skipped.
                    StaffList.AddMappedRankList(Entity.TaskMappedRanks.Where(x => !x.IsDeleted && !String.IsNullOrWhiteSpace(x.RnkId))
                        .Select(x => new GenericScheduleTaskMappedRankViewModel(x, NavigationContext) { ExternalChanges = OnManHoursAndCostValueChanged }).ToList());
                }
                #endregion StaffList

                #region ThirdPartyList

                //Third Party List
                if (ThirdPartyList == null)
                {
                    ThirdPartyList = new GenericThirdPartyStaffCollectionViewModel(NavigationContext);
                }

                //Add Pre-defined Third Party List Ranks
                if (!String.IsNullOrWhiteSpace(PstId) && Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
                {
                    ThirdPartyList.AddMappedThirdPartyList(Entity.TaskMappedRanks.Where(x => !x.IsDeleted && String.IsNullOrWhiteSpace(x.RnkId))
                        .Select(x => new GenericScheduleTaskMappedRankViewModel(x, NavigationContext) { ExternalChanges = OnManHoursAndCostValueChanged }).ToList());
                }
                #endregion ThirdPartyList
            }

            // Round-job parameters are built for round jobs whatever CbtId holds. An absent or
            // empty entity list leaves RoundJobParameters untouched.
            if (_isRoundJob)
            {
                if (Entity.RoundJobParameters != null && Entity.RoundJobParameters.Any())
                {
                    // An existing list is appended to, not replaced.
                    if (RoundJobParameters == null)
                    {
                        RoundJobParameters = new List<GenericRoundJobParameterViewModel>();
                    }

                    Entity.RoundJobParameters.ForEach(parameter =>
                    {
                        var parameterVm = new GenericRoundJobParameterViewModel(parameter, NavigationContext);

                        // Any property change on a reading row marks the task dirty. The handler
                        // stays attached for the life of the row.
                        parameterVm.PropertyChanged += (sender, e) =>
                        {
                            //Make Schedule task Dirty
                            this.MakeScheduleTaskDirty();
                        };

                        RoundJobParameters.Add(parameterVm);
                    });
                }
            }

            #endregion CollectionViewModels and Control based Init

            // Called only after the job-kind and interval flags above have been set.
            UpdateIntervalTypeEnability();

            // The setter runs OnIsApproverRequiredChanged only when this differs from the current
            // value.
            IsApproverRequired = RequiredHODApproval;

            //Call validations method
            CreateValidations();

            // Get Approvers list
            _ = GetApproverList();
        }

        /// <summary>
        /// Each of these handlers only forwards the change, so the owner of the task sees it as
        /// edited.
        /// </summary>
        private void OnJobIntervalTypeIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnJobIntervalTypeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsCriticalChanged()
        {
            RaiseExternalChanges();
        }

        private void OnResponsibleDepartmentIdChanged()
        {
            // The rank is cleared only once RankLookup exists. Clearing SelectedResponsibility
            // also nulls ResponsibleRank and ResponsibleRankId through its setter, so a rank
            // picked under the old department is dropped. The department filter is then moved to
            // the new department.
            if (RankLookup != null)
            {
                //Re-set RankLookup SearchCrewRankResponse object
                SelectedResponsibility = null;

                //Re-set RankLookup DepartmentId for filter
                RankLookup.DepartmentId = ResponsibleDepartmentId;
            }

            //Get Approvers list on department changed
            _ = GetApproverList();
        }

        private void OnResponsibleDepartmentChanged()
        {
            RaiseExternalChanges();
        }

        private void OnResponsibleRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnApproverRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnApproverRankChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsDeletedChanged()
        {
            RaiseExternalChanges();
        }

        private void OnMlaSourceIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            RaiseCommandChanges();
        }

        private void OnGrdIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCmpIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            RaiseCommandChanges();
        }

        private void OnTtcIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            RaiseCommandChanges();
        }

        #region New Properties

        public GenericStaffEditableCollection StaffList
        {
            get { return _staffList; }
            set { Set(() => StaffList, ref _staffList, value); }
        }

        public GenericThirdPartyStaffCollectionViewModel ThirdPartyList
        {
            get { return _thirdPartyList; }
            set { Set(() => ThirdPartyList, ref _thirdPartyList, value); }
        }

        public LinkGenericSpareCollection SparesList
        {
            get { return _sparesList; }
            set { Set(() => SparesList, ref _sparesList, value); }
        }

        /// <summary>
        /// Read-only here. It is set through its field during initialisation and raised by hand.
        /// </summary>
        public bool IsRoundJob
        {
            get { return _isRoundJob; }
        }

        public List<GenericRoundJobParameterViewModel> RoundJobParameters
        {
            get { return _roundJobParameters; }
            set { Set(() => RoundJobParameters, ref _roundJobParameters, value); }
        }

        public SpecialisedObservableCollection<ParameterGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        public bool HasExtraInfoChanged
        {
            get { return _hasExtraInfoChanged; }
            set { Set(() => HasExtraInfoChanged, ref _hasExtraInfoChanged, value); }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get { return _intervalTypes; }
            set { Set(() => IntervalTypes, ref _intervalTypes, value); }
        }

        public MaintenanceAttributeLookup SelectedJobInterval
        {
            get { return _selectedJobInterval; }
            set
            {
                // The change handler runs only when the value actually changes.
                // _isInitialIntervalLoad is cleared after it, so the first real change is still
                // seen as the initial load.
                if (Set(() => SelectedJobInterval, ref _selectedJobInterval, value))
                {
                    //Interval Type changed event
                    OnSelectedJobIntervalChanged();

                    _isInitialIntervalLoad = false;
                }
            }
        }

        public bool CanUpdateIntervalValues
        {
            get { return _canUpdateIntervalValues; }
            set { Set(() => CanUpdateIntervalValues, ref _canUpdateIntervalValues, value); }
        }

        public bool IsApproverRequired
        {
            get { return _isApproverRequired; }
            set
            {
                if (Set(() => IsApproverRequired, ref _isApproverRequired, value))
                {
                    OnIsApproverRequiredChanged();
                }
            }
        }

        public bool IsCbmEdit
        {
            get { return _isCbmEdit; }
            set { Set(() => IsCbmEdit, ref _isCbmEdit, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public bool CanUpdateIntervalType
        {
            get { return _canUpdateIntervalType; }
            set { Set(() => CanUpdateIntervalType, ref _canUpdateIntervalType, value); }
        }

        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set { Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value); }
        }

        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set { Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value); }
        }

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set { Set(() => IsEventsVisible, ref _isEventsVisible, value); }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        /// <summary>
        /// True when CbtId is blank. It is fixed during initialisation and has no setter.
        /// </summary>
        public bool IsNonCMTJob
        {
            get { return _isNonCMTJob; }
        }

        public bool? IsValidScheduleTask
        {
            get { return _isValidScheduleTask; }
            set { Set(() => IsValidScheduleTask, ref _isValidScheduleTask, value); }
        }

        //Department Lookup
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        //Rank lookup
        //Picklist Control ViewModel
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        //Selected property
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get { return _selectedResponsibility; }
            set
            {
                // Mirrors the picked rank onto the task. A null item or a null entity clears both
                // the rank name and the rank id.
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value))
                {
                    if (value != null && value.Entity != null)
                    {
                        ResponsibleRank = value.Entity.RankDescription;
                        ResponsibleRankId = value.Entity.RankId;
                    }
                    else
                    {
                        ResponsibleRank = null;
                        ResponsibleRankId = null;
                    }
                }
            }
        }

        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return _approversList; }
            set { Set(() => ApproversList, ref _approversList, value); }
        }

        public bool IsStaffListVisible
        {
            get { return _isStaffListVisible; }
        }

        public bool IsThirdPartyListVisible
        {
            get { return _isThirdPartyListVisible; }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set { Set(() => IsCounterBased, ref _isCounterBased, value); }
        }

        public bool IsCalendarBased
        {
            get { return _isCalendarBased; }
            set { Set(() => IsCalendarBased, ref _isCalendarBased, value); }
        }

        public bool IsCalendarVsSingleCounter
        {
            get { return _isCalendarVsSingleCounter; }
            set { Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value); }
        }

        public bool IsMultipleCounter
        {
            get { return _isMultipleCounter; }
            set { Set(() => IsMultipleCounter, ref _isMultipleCounter, value); }
        }

        public bool IsRunningHoursRange
        {
            get { return _isRunningHoursRange; }
            set { Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value); }
        }

        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set { Set(() => IsCalendarRange, ref _isCalendarRange, value); }
        }

        public int? Counter
        {
            get { return _counter; }
            set
            {
                // As with the other interval values, the change handler runs only when Set reports
                // a new value. Assigning the same number does nothing.
                if (Set(() => Counter, ref _counter, value))
                {
                    //On Counter Changed
                    OnCounterChanged();
                }
            }
        }

        public Lookup SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    //On Counter Changed
                    OnSelectedCounterChanged();
                }
            }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    //On Calendar Changed
                    OnCalendarChanged();
                }
            }
        }

        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    //On Selected Calendar Changed
                    OnSelectedCalendarChanged();
                }
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                }
            }
        }

        public int? RunningHoursToValue
        {
            get { return _runningHoursToValue; }
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                }
            }
        }

        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                }
            }
        }

        #endregion New Properties
    }
}
