/*
 * Presents and edits the details of a non-CBM job held in a ComponentScheduleTaskViewModel. It
 * builds staff, third-party, spare and certificate lists from the job's entity and keeps that
 * entity in step as those lists change. Commands open child screens and pass this view model's ID
 * as the parent. Messenger handlers registered under ID as token take the replies and merge the
 * chosen staff, third parties, spares or certificates into both the screen lists and
 * SelectedJob.Entity. Edits mark the job and this view model dirty and invoke the ExternalChanges
 * action so an owner can react. SetSave copies the remaining screen state into the entity before a
 * save, and Cleanup unregisters the handlers and releases the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.Constant;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts.Search.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.Common.Module.ViewModel;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs
{
    /// <summary>
    /// Expects SelectedJob to be set by the time any handler or command runs. GetNonCBMDetails
    /// creates a blank job when none with an entity was passed to the main constructor, and most
    /// methods dereference SelectedJob and SelectedJob.Entity without further checks.
    /// </summary>
    public class NonCBMDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner callback. RaiseExternalChanges and OnIsDirtyChanged invoke it, and CleanupActions
        /// clears it, so nothing is called after Cleanup.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Created lazily by GetVesselHeaderDetail and kept for reuse. Only its VesselCurrency is
        /// copied out.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetails;
        private bool _isJObCodeVisible;
        private string _officeJobDescription;
        bool _isUpdateScheduleTaskEnable = false;
        private bool _isDecriptionOfEventVisible;
        private ComponentScheduleTaskViewModel _selectedJob;
        bool _isIntervalTypeEnable = true;
        private RequiredSparesCollectionViewModel _requiredSparesList;
        private MappedCertificatesWithJobCollectionViewModel _mappedCertificatesList;
        private int _staffCount;
        private int _totalManHours;
        private bool _isInViewMode;
        /// <summary>
        /// Recreated empty by GetNonCBMDetails on every load. Only AddDataToList fills it, one
        /// entry per entity RoundJobParameter, which SetSave relies on when it looks the parameters
        /// up again.
        /// </summary>
        private List<RoundsJobParameterViewModel> _parameterList;
        private string _vesselCurrency;
        private RelayCommand _addStaffCommand;
        private RelayCommand _addThirdPartyDetailsCommand;
        private RelayCommand _linkSpareCommand;
        private RelayCommand _linkCertificateDocumentCommand;
        public bool IsJobCodeVisible { get { return _isJObCodeVisible; } set { Set(() => IsJobCodeVisible, ref _isJObCodeVisible, value); } }
        public string OfficeJobDescription { get { return _officeJobDescription; } set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); } }
        public bool IsUpdateScheduleTaskEnable { get { return _isUpdateScheduleTaskEnable; } set { Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value); } }
        public bool IsDecriptionOfEventVisible { get { return _isDecriptionOfEventVisible; } set { Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value); } }
        public ComponentScheduleTaskViewModel SelectedJob { get { return _selectedJob; } set { Set(() => SelectedJob, ref _selectedJob, value); } }
        public bool IsIntervalTypeEnable { get { return _isIntervalTypeEnable; } set { Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value); } }
        public RequiredSparesCollectionViewModel RequiredSparesList { get { return _requiredSparesList; } set { Set(() => RequiredSparesList, ref _requiredSparesList, value); } }
        public MappedCertificatesWithJobCollectionViewModel MappedCertificatesList { get { return _mappedCertificatesList; } set { Set(() => MappedCertificatesList, ref _mappedCertificatesList, value); } }
        public int StaffCount { get { return _staffCount; } set { Set(() => StaffCount, ref _staffCount, value); } }
        public int TotalManHours { get { return _totalManHours; } set { Set(() => TotalManHours, ref _totalManHours, value); } }
        public bool IsInViewMode { get { return _isInViewMode; } set { Set(() => IsInViewMode, ref _isInViewMode, value); } }
        public List<RoundsJobParameterViewModel> ParameterList { get { return _parameterList; } set { Set(() => ParameterList, ref _parameterList, value); } }
        public string VesselCurrency { get { return _vesselCurrency; } set { Set(() => VesselCurrency, ref _vesselCurrency, value); } }
        /// <summary>
        /// Each command is created on first access and cached. CleanupCommands nulls the fields, so
        /// a later access builds a fresh command.
        /// </summary>
        public RelayCommand AddStaffCommand { get { return _addStaffCommand ?? (_addStaffCommand = new RelayCommand(AddStaff)); } }
        public RelayCommand AddThirdPartyDetailsCommand { get { return _addThirdPartyDetailsCommand ?? (_addThirdPartyDetailsCommand = new RelayCommand(AddThirdPartyDetails)); } }
        public RelayCommand LinkSpareCommand { get { return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(NavigateLinkSpare)); } }
        /// <summary>
        /// The can-execute callback always returns true, so this command is never disabled.
        /// </summary>
        public RelayCommand LinkCertificateDocumentCommand { get { return _linkCertificateDocumentCommand ?? (_linkCertificateDocumentCommand = new RelayCommand(LinkCertificateDocument, CanLinkCertificateDocument)); } }
        #region Constructor

        /// <summary>
        /// The order matters: the job's interval values are prepared and its ExternalChanges is
        /// hooked before the messenger handlers are registered and the lists are built in
        /// OnInitialised.
        /// </summary>
        public NonCBMDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
           : base(navigationContext)
        {
            // Assigned to the field, so no property change is raised while the object is still
            // being constructed.
            _selectedJob = selectedJob;
            if (_selectedJob != null)
            {
                if (_selectedJob.JobDescription != null)
                {
                    // Joins guideline text and description with a newline. A null part contributes
                    // an empty string, so a missing guideline yields text that starts with the
                    // newline.
                    OfficeJobDescription = SelectedJob.JobDescription.GuidelineText + Environment.NewLine + SelectedJob.JobDescription.Description;
                }
                _selectedJob.SetIntervalValues();
                SelectedJob.SetScheduleTaskExtraInfo();
                // This subscription is removed again in CleanupObjects before the job is cleaned
                // up.
                _selectedJob.ExternalChanges += RaiseExternalChanges;
            }
            _vesselId = vesselId;
            _componentId = componentId;
            // Handlers are keyed by ID, so only messages sent with this view model's ID as token
            // reach them.
            RegisterMessengers();
            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor. Outside design mode it does nothing beyond the base call:
        /// SelectedJob stays null, no handlers are registered, and nothing is loaded.
        /// </summary>
        public NonCBMDetailsViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                EvraTo.Framework.Common.Services.INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                var result = new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentScheduleTask()
                {
                    ResponsibleDepartmentId = "DECNAV",
                    ResponsibleRankId = "VSHP00000071",
                    ResponsibleRank = "1st Engineer",
                    RequiredHODApproval = true,
                    ApproverRank = "Chief Engineer",
                    ApproverRankId = "VSHP00000072",
                    LastCompleteDate = DateTime.Now,
                    JobIntervalTypeId = "GLAS00000012",
                    JobScheduleId = "GLAS00000007",
                    TaskIntervalValue = new List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue>() { new EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue() { PjiId = "SYST00000001", IntervalValue = 1 } },
                    TaskMappedRanks = new List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>() { new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks() { RnkId = "VSHP00000025", ManHours = 7, Rank = "1st Engineer" } },
                        TaskSparePart = new List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart> { new EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart { PartName = "Time-lag relay", MakerReferenceNo = "Art: T11,12,13, Dwg: AU 40016-23A, Pos: 15", MeasurUnit = "pcs", QuantityNeeded = 10, PartNo = "110" } },

                };

                // Assigned through the property so design surfaces see the change. The lookup
                // lists are filled with a single entry that matches the sample IDs above.
                SelectedJob = new ComponentScheduleTaskViewModel(result, navigationContext)
                {
                    DepartmentList = new List<Lookup>() { new Lookup() { Identifier = "DECNAV", Description = "Deck/Navigation" } },
                    JobIntervalTypeList = new SpecialisedObservableCollection<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>()
                    {
                        new EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup(){AttributeId = "GLAS00000012", AttributeName = "Calendar Based"}
                    },
                    Calendar = (int)DateIntervalEnums.Month,
                    CalendarBasedList = new List<Lookup>() { new Lookup { Identifier = "1", Description = "Month" } },
                    SelectedCalendar = new Lookup { Identifier = "1", Description = "Month" },
                };
                SelectedJob.StaffList = new StaffCollectionViewModel();
                SelectedJob.ThirdPartyList = new ThirdPartyCollectionViewModel();
                // SelectedJob was just assigned, so this check passes whenever the sample entity
                // was attached by the ComponentScheduleTaskViewModel constructor.
                if (SelectedJob != null && SelectedJob.Entity != null)
                {
                    RequiredSparesList = new RequiredSparesCollectionViewModel(navigationContext);
                    MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(navigationContext) { OnCertificateDeleted = RaiseExternalChanges };

                    if (SelectedJob.Entity.TaskSparePart != null && SelectedJob.Entity.TaskSparePart.Any())
                    {
                        // Maps entity spare fields to search-part fields under different names:
                        // MakerReferenceNo to MakerReferenceNumber, PartNo to DrawingPosition,
                        // VivId to VesselInventoryId and QuantityNeeded to QuantityRequired.
                        RequiredSparesList.AddRange(SelectedJob.Entity.TaskSparePart.Select(item => new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse()
                        {
                            PartId = item.PartId,
                            PartName = item.PartName,
                            MakerReferenceNumber = item.MakerReferenceNo,
                            DrawingPosition = item.PartNo,
                            VesselInventoryId = item.VivId,
                            MeasurUnit = item.MeasurUnit,
                            NumberFitted = item.NumberFitted,
                            QuantityRequired = item.QuantityNeeded,
                            EstimatedPrice = item.EstimatedPrice,
                            PartType = item.PartType,
                            MlaIdPartType = item.MlaIdPartType,
                        }, navigationContext, true)
                        {
                            // _vesselId is never set by this constructor, so it is null here.
                            VesselId = _vesselId,
                        }));
                    }
                    if (SelectedJob.Entity != null && SelectedJob.Entity.CertificateMappingDetail != null && SelectedJob.Entity.CertificateMappingDetail.Any())
                    {
                        List<CertificateDocumentForMappingResponseViewModel> certificatesList = new List<CertificateDocumentForMappingResponseViewModel>();
                        // Groups mapping rows by DocId so that each document gets one certificate
                        // view model. For example, rows (D1, A), (D1, B) and (D2, C) give D1 with
                        // "A, B" and D2 with "C". DocDesc and Group come from the first row of
                        // each group.
                        var items = SelectedJob.Entity.CertificateMappingDetail.Select(y => y.DocId).Distinct();
                        foreach (var item in items)
                        {
                            List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> required = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                            required = SelectedJob.Entity.CertificateMappingDetail.Where(x => x.DocId == item).Select(x => x).ToList();
                            CertificateDocumentForMappingResponseViewModel cert = new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse()
                            {
                                DocId = item,
                                DocDesc = required.Select(x => x.DocDesc).FirstOrDefault(),
                                Group = required.Select(x => x.DocGroup).FirstOrDefault()
                            }, NavigationContext)
                            {
                                PstId = SelectedJob.Entity.PstId,
                                CertificateMappingDetail = required,
                                CertificatesRequiredByDesc = string.Join(", ", required.Select(x => x.AttributeName).ToList()),
                            };
                            certificatesList.Add(cert);
                        }
                        MappedCertificatesList.AddRequiredCertificates(certificatesList);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Load Methods
        /// </summary>

        void OnInitialised()
        {
            // The vessel header task is not awaited, so the constructor returns before
            // VesselCurrency is filled in. The currency appears later, when the refresh completes.
            StartTasks();
            Task loadLookups = GetVesselHeaderDetail(_vesselId);
        }

        private void StartTasks()
        {
            // Replaces any previous cancellation token before the details are rebuilt.
            // GetNonCBMDetails itself runs synchronously.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            GetNonCBMDetails();
        }

        #endregion

        #region Event

        /// <summary>
        /// Handler for a staff list returned by the add/edit staff screen. A null or empty list
        /// soft-deletes every staff row; otherwise the rows are merged by AddNewStaff. Afterwards,
        /// staff rows without a TmrId whose entity is not yet in Entity.TaskMappedRanks are
        /// appended to it, so repeated messages do not add the same entity twice.
        /// </summary>
        void UpdateStaffList(List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks> addedStaff)
        {
            if (SelectedJob != null && SelectedJob.StaffList == null)
            {
                // Creates the collection on demand so the merge below always has a target. Its
                // updates mark the job dirty.
                SelectedJob.StaffList = new StaffCollectionViewModel(NavigationContext) { StaffCollectionUpdated = MakeSelectedJobDirty };
            }
            if (addedStaff == null || !addedStaff.Any())
            {
                DeleteAllStaff();
            }
            else if (addedStaff.Any())
            {
                AddNewStaff(addedStaff);
            }
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.TaskMappedRanks == null)
            {
                SelectedJob.Entity.TaskMappedRanks = new List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>();
            }
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.TaskMappedRanks != null)
            {
                SelectedJob.Entity.TaskMappedRanks.AddRange(SelectedJob.StaffList.Where(x => string.IsNullOrWhiteSpace(x.TmrId) && !SelectedJob.Entity.TaskMappedRanks.Contains(x.Entity)).Select(staff => staff.Entity).ToList());
            }
            RaiseExternalChanges();
        }

        /// <summary>
        /// Handler for one third-party row returned by the add-third-party screen. A non-null row
        /// is wrapped and added, and the job is marked dirty. Even for a null message the row
        /// counts and man hours are recalculated, select-all is cleared and the owner is notified.
        /// </summary>
        void AddThirdPartyDetails(EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks thirdPartyDetails)
        {
            if (SelectedJob != null && SelectedJob.ThirdPartyList == null)
            {
                SelectedJob.ThirdPartyList = new ThirdPartyCollectionViewModel(NavigationContext) { ThirdPartyCollectionUpdated = MakeSelectedJobDirty };
            }
            if (thirdPartyDetails != null)
            {
                SelectedJob.ThirdPartyList.AddMappedRank(new TaskMappedRanksViewModel(thirdPartyDetails, NavigationContext));
                SelectedJob.AddIsDirty();
            }
            SelectedJob.ThirdPartyList.UpdateRowCounts();
            SelectedJob.ThirdPartyList.UpdateTotalManHours();
            SelectedJob.ThirdPartyList.IsSelectAllThirdParty = false;

            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.TaskMappedRanks == null)
            {
                SelectedJob.Entity.TaskMappedRanks = new List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>();
            }
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.TaskMappedRanks != null)
            {
                // Copies new third-party rows, meaning those with no TmrId, into the entity's rank
                // list unless their entity is already there. This mirrors the staff sync in
                // UpdateStaffList.
                SelectedJob.Entity.TaskMappedRanks.AddRange(SelectedJob.ThirdPartyList.Where(x => string.IsNullOrWhiteSpace(x.TmrId) && !SelectedJob.Entity.TaskMappedRanks.Contains(x.Entity)).Select(staff => staff.Entity).ToList());
            }
            RaiseExternalChanges();
        }

        /// <summary>
        /// Merges incoming ranks into StaffList. A row matches when TmrId and RnkId are equal and
        /// the row is not deleted. Two null TmrIds compare equal, so an unsaved incoming R1 updates
        /// an unsaved existing R1 instead of adding a second R1. A matched row is flagged deleted
        /// or takes the new ManHours; an unmatched one is added.
        /// </summary>
        void AddNewStaff(List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks> addedStaff)
        {
            foreach (EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks staff in addedStaff)
            {
                // On an empty list the lookup is skipped, and both branches end up adding the
                // incoming row as a new entry.
                if (SelectedJob.StaffList.Any())
                {
                    var existingStaff = SelectedJob.StaffList.FirstOrDefault(x => x.TmrId == staff.TmrId && x.RnkId == staff.RnkId && !x.IsDeleted);
                    if (existingStaff != null)
                    {
                        if (staff.IsDeleted)
                        {
                            existingStaff.IsDeleted = staff.IsDeleted;
                        }
                        else
                        {
                            existingStaff.ManHours = staff.ManHours;
                        }
                        // Counts and total man hours are recalculated only after an in-place edit.
                        // New rows go through AddMappedRank.
                        SelectedJob.StaffList.UpdateRowCounts();
                        SelectedJob.StaffList.UpdateTotalManHours();
                    }
                    else
                    {
                        SelectedJob.StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, NavigationContext));
                    }
                }
                else
                {
                    SelectedJob.StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, NavigationContext));
                }
                SelectedJob.StaffList.IsSelectAllStaff = false;
            }
            // Marks the job dirty once per message, after all rows are merged.
            SelectedJob.AddIsDirty();
        }

        /// <summary>
        /// Soft delete: rows stay in StaffList flagged IsDeleted rather than being removed. An
        /// empty list changes nothing and raises no change.
        /// </summary>
        void DeleteAllStaff()
        {
            if (SelectedJob.StaffList.Any())
            {
                // Copied to a List first so that List.ForEach can be used over the collection.
                SelectedJob.StaffList.ToList().ForEach(staff => staff.IsDeleted = true);
                SelectedJob.AddIsDirty();
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Each handler is chosen by message type. A list of ranks means staff, a single rank means
        /// a third party, an EntityChangedMessage of spares means linked parts, and a certificate
        /// list means certificates. UnregisterMessengers must mirror these four calls.
        /// </summary>
        void RegisterMessengers()
        {
            Messenger.Default.Register<List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>>(this, ID, UpdateStaffList);
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>(this, ID, AddThirdPartyDetails);
            Messenger.Default.Register<List<CertificateDocumentForMappingResponseViewModel>>(this, ID, AddCertificatesToLink);
        }
        /// <summary>
        /// Writes screen state back into SelectedJob.Entity ahead of a save, so SelectedJob.Entity
        /// must be non-null. Spares are matched by PartId and only the first matching entity part
        /// is updated. IsDeleted is only ever set to true here, never reset.
        /// </summary>
        public void SetSave()
        {
            if (RequiredSparesList != null && RequiredSparesList.Any())
            {
                foreach (var spare in RequiredSparesList)
                {
                    // Looks up the entity part that backs this screen spare. Spares added through
                    // AddAddtionalParts have one, because it is created there at the same time.
                    EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart part = SelectedJob.Entity.TaskSparePart != null && SelectedJob.Entity.TaskSparePart.Any() ? SelectedJob.Entity.TaskSparePart.FirstOrDefault(x => x.PartId == spare.PartId) : null;
                    if (part != null)
                    {
                        part.IsRenewSpares = spare.IsRenewSpares;
                        if (spare.IsDeleted)
                        {
                            part.IsDeleted = true;
                        }
                    }
                }
            }
            else
            {
                // With no spares on screen, every entity spare part is flagged deleted.
                if (SelectedJob.Entity.TaskSparePart != null && SelectedJob.Entity.TaskSparePart.Any())
                {
                    foreach (var item in SelectedJob.Entity.TaskSparePart)
                    {
                        item.IsDeleted = true;
                    }
                }
            }
            if (ParameterList != null && ParameterList.Any())
            {
                ParameterList.ForEach(parameter =>
                {
                    // RoundJobParameters is non-null whenever ParameterList has entries, because
                    // AddDataToList builds ParameterList only from it.
                    var thisP = SelectedJob.Entity.RoundJobParameters.FirstOrDefault(x => x.RjpId == parameter.RjpId);
                    if (thisP != null)
                    {
                        thisP.ParameterValue = parameter.ParameterValue;
                    }
                });
            }
            if (MappedCertificatesList != null && MappedCertificatesList.Any())
            {
                if (SelectedJob.Entity.CertificateMappingDetail != null && SelectedJob.Entity.CertificateMappingDetail.Any())
                {
                    foreach (var cert in MappedCertificatesList)
                    {
                        // For each mapped certificate whose PstId matches an entity row's
                        // SourceId, the saved rows that are not deleted (those with a CmdId) are
                        // removed from the entity list. For example, with rows C1 (saved), C2
                        // (saved but deleted) and one unsaved row, only C1 is removed.
                        if (SelectedJob.Entity.CertificateMappingDetail.Any(x => x.SourceId == cert.PstId))
                        {
                            List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> degroup = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                            degroup = SelectedJob.Entity.CertificateMappingDetail.Where(x => x.SourceId == cert.PstId && x.IsDeleted == false && !string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x).ToList();
                            foreach (var item in degroup)
                            {
                                SelectedJob.Entity.CertificateMappingDetail.Remove(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for spares picked in the link-spare screen. For each spare it adds a fresh view
        /// model to RequiredSparesList, wired to RaiseQuantityUsedChanges, and appends a matching
        /// TaskSparePart to the entity, so screen list and entity grow together. There is no check
        /// for a PartId that is already listed.
        /// </summary>
        void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var spare in selectedSpares.Entity)
                {
                    // Builds a new view model from the incoming values instead of reusing the
                    // sender's instance, so later edits here do not reach the picker's objects.
                    SearchPartResponseViewModel searchPartVM = new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse()
                    {
                        PartId = spare.PartId,
                        PartName = spare.PartName,
                        MakerReferenceNumber = spare.MakerReferenceNumber,
                        DrawingPosition = spare.DrawingPosition,
                        QuantityRequired = spare.QuantityRequired,
                        VesselInventoryId = spare.VesselInventoryId,
                        MeasurUnit = spare.MeasurUnit,
                        NumberFitted = spare.NumberFitted,
                        EstimatedPrice = spare.EstimatedPrice,
                        MlaIdPartType = spare.MlaIdPartType,
                        PartType = spare.PartType,
                    }, NavigationContext, true)
                    {
                        VesselId = spare.VesselId
                    };

                    searchPartVM.QuantityValueChanged += RaiseQuantityUsedChanges;
                    RequiredSparesList.AddSpare(searchPartVM);

                    // Convert.ToInt32 turns a null QuantityRequired into 0.
                    EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart part = new EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart()
                    {
                        IsStore = false,
                        NumberFitted = spare.NumberFitted,
                        PartId = spare.PartId,
                        PartName = spare.PartName,
                        PartNo = spare.DrawingPosition,
                        QuantityNeeded = Convert.ToInt32(spare.QuantityRequired),
                        IsDeleted = false,
                        MakerReferenceNo = spare.MakerReferenceNumber,
                        MeasurUnit = spare.MeasurUnit,
                        VivId = spare.VesselInventoryId,
                        EstimatedPrice = spare.EstimatedPrice,
                        MlaIdPartType = spare.MlaIdPartType,
                        PartType = spare.PartType,
                    };

                    // The new part is added to the entity list, which is created here when it is
                    // null.
                    if (SelectedJob.Entity != null && SelectedJob.Entity.TaskSparePart != null)
                    {
                        SelectedJob.Entity.TaskSparePart.Add(part);
                    }
                    else if (SelectedJob.Entity != null && SelectedJob.Entity.TaskSparePart == null)
                    {
                        SelectedJob.Entity.TaskSparePart = new List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskSparePart>();
                        SelectedJob.Entity.TaskSparePart.Add(part);
                    }
                    // Dirty marking and owner notification happen once per added spare, not once
                    // per message.
                    SelectedJob.AddIsDirty();
                    RaiseExternalChanges();
                }
            }
        }

        /// <summary>
        /// Handler for certificates chosen in the link-certificate screen. A deleted entry flags
        /// the mapped certificate with the same DocId, which must already be in the list. Any other
        /// entry has its mapping rows rebuilt from the selected required-by attributes, is added to
        /// the list when new, and is merged into the entity by SetCertificatesData.
        /// </summary>
        void AddCertificatesToLink(List<CertificateDocumentForMappingResponseViewModel> certificatesList)
        {
            if (MappedCertificatesList == null)
            {
                // Created on demand so that certificates can be linked even if the list was never
                // built.
                MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(NavigationContext) { OnCertificateDeleted = RaiseExternalChanges };
            }
            if (certificatesList != null && certificatesList.Any())
            {
                foreach (var item in certificatesList)
                {
                    if (item.IsDeleted)
                    {
                        var cert = MappedCertificatesList.FirstOrDefault(x => x.DocId == item.DocId);
                        cert.IsDeleted = true;
                    }
                    else
                    {
                        if (item != null && item.SelectedRequiredByList != null && item.SelectedRequiredByList.Any())
                        {
                            // Shows the selections as one string; descriptions "Class" and "Flag"
                            // become "Class, Flag".
                            string CertificatesRequiredByDesc = string.Join(", ", item.SelectedRequiredByList.Select(x => x.AttributeDescription).ToList());
                            item.CertificatesRequiredByDesc = CertificatesRequiredByDesc;
                            if (string.IsNullOrWhiteSpace(item.PstId))
                            {
                                // Only certificates without a PstId get a list created here. One
                                // with a PstId must already carry CertificateMappingDetail for the
                                // Clear below.
                                if (item.CertificateMappingDetail == null)
                                {
                                    item.CertificateMappingDetail = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                                }
                            }
                            // The rows are rebuilt from scratch, so every row produced here has no
                            // CmdId and counts as unsaved in SetCertificatesData.
                            item.CertificateMappingDetail.Clear();
                            foreach (var required in item.SelectedRequiredByList)
                            {
                                // One row per selected attribute, tagged with the job-detail
                                // certificate source type and with SourceId set to the job's
                                // PstId. IsDeleted is false, because deleted items never reach
                                // this branch.
                                EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail cert = new EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail()
                                {
                                    VesId = SelectedJob != null ? SelectedJob.VesId : null,
                                    MlaIdSourceType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.WorkOrderCertificateMapping.JobDetailCertificates),
                                    DocId = item.DocId,
                                    MlaIdAttribute = required.AttributeId,
                                    IsDeleted = item.IsDeleted,
                                    SourceId = SelectedJob != null ? SelectedJob.PstId : null,
                                    AttributeName = required.AttributeName,
                                    DocDesc = item.DocDesc,
                                    DocGroup = item.Group,
                                };
                                item.CertificateMappingDetail.Add(cert);
                            }
                        }
                        // A certificate with a PstId is already in MappedCertificatesList, so only
                        // new ones are added.
                        if (string.IsNullOrWhiteSpace(item.PstId) && !item.IsDeleted)
                        {
                            MappedCertificatesList.AddCertificate(item);
                        }
                        AddIsDirty();
                        // Merges the rebuilt rows into
                        // SelectedJob.Entity.CertificateMappingDetail. Deleted entries skip this
                        // step and are only flagged on the screen list.
                        SetCertificatesData(item);
                    }
                }
                // Runs once per non-empty message, after all certificates have been handled.
                SelectedJob.AddIsDirty();
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Merges one certificate's mapping rows into the entity list, which is created here if it
        /// is null. Saved rows are those with a CmdId. The branches are chosen by whether the
        /// certificate has a PstId and whether it is deleted.
        /// </summary>
        void SetCertificatesData(CertificateDocumentForMappingResponseViewModel cert)
        {
            if (cert != null)
            {
                if (SelectedJob.Entity.CertificateMappingDetail == null)
                {
                    SelectedJob.Entity.CertificateMappingDetail = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                }
                if (cert != null && cert.CertificateMappingDetail != null && cert.CertificateMappingDetail.Any())
                {
                    // For a new job, earlier unsaved rows for this DocId are replaced by every
                    // unsaved row (no CmdId) of the certificate.
                    if (string.IsNullOrWhiteSpace(cert.PstId))//Newly added non cbm jobs
                    {
                        SelectedJob.Entity.CertificateMappingDetail.RemoveAll(x => string.IsNullOrWhiteSpace(x.CmdId) && x.DocId == cert.DocId);
                        if (cert.CertificateMappingDetail.Any(x => string.IsNullOrWhiteSpace(x.CmdId)))
                        {
                            SelectedJob.Entity.CertificateMappingDetail.AddRange(cert.CertificateMappingDetail.Where(x => string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x));
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(cert.PstId) && cert.IsDeleted == false)//exisitng component jobs
                    {
                        // Existing job: each unsaved, undeleted row is added unless the entity
                        // already holds any row with the same attribute and DocId. For example, a
                        // new attribute C for D1 is added when the entity has only A and B for D1.
                        if (cert.CertificateMappingDetail.Any(x => string.IsNullOrWhiteSpace(x.CmdId) && x.IsDeleted == false))
                        {
                            List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> degroup = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                            degroup = cert.CertificateMappingDetail.Where(x => string.IsNullOrWhiteSpace(x.CmdId) && x.IsDeleted == false).Select(x => x).ToList();
                            foreach (var item in degroup)
                            {
                                if (!SelectedJob.Entity.CertificateMappingDetail.Any(x => x.MlaIdAttribute == item.MlaIdAttribute && x.DocId == item.DocId))
                                {
                                    SelectedJob.Entity.CertificateMappingDetail.Add(item);
                                }
                            }
                        }
                        // Saved entity rows for this job and document are then reconciled. A row
                        // whose attribute is still on the certificate is taken out of the list;
                        // one no longer selected is kept and flagged IsDeleted. So a saved B that
                        // was not reselected ends up flagged deleted.
                        if (SelectedJob.Entity.CertificateMappingDetail.Any(x => x.SourceId == cert.PstId && x.DocId == cert.DocId))
                        {
                            List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> degroup = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                            degroup = SelectedJob.Entity.CertificateMappingDetail.Where(x => x.SourceId == cert.PstId && x.DocId == cert.DocId && !string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x).ToList();
                            foreach (var item in degroup)
                            {
                                if (cert.CertificateMappingDetail.Any(x => x.MlaIdAttribute == item.MlaIdAttribute))
                                {
                                    SelectedJob.Entity.CertificateMappingDetail.Remove(item);
                                }
                                else
                                {
                                    item.IsDeleted = true;
                                }
                            }
                        }
                    }
                    else if (cert != null && !string.IsNullOrWhiteSpace(cert.PstId) && cert.IsDeleted == true)//exisitng component jobs delete
                    {
                        // Deleted certificate on an existing job: every saved entity row whose
                        // SourceId equals the PstId is flagged IsDeleted rather than removed.
                        if (SelectedJob.Entity.CertificateMappingDetail.Any(x => x.SourceId == cert.PstId))
                        {
                            List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> degroup = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                            degroup = SelectedJob.Entity.CertificateMappingDetail.Where(x => x.SourceId == cert.PstId && !string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x).ToList();
                            foreach (var item in degroup)
                            {
                                item.IsDeleted = true;
                            }
                        }
                    }
                }
            }

        }
        #endregion



        #region Sevices



        /// <summary>
        /// Builds the screen lists from SelectedJob.Entity when there is one. Otherwise it replaces
        /// SelectedJob with a blank job and empty lists wired to mark it dirty; in that case spare
        /// collection updates go through RaiseQuantityUsedChanges. Approver and responsible
        /// department are set for both kinds of job.
        /// </summary>
        void GetNonCBMDetails()
        {
            ParameterList = new List<RoundsJobParameterViewModel>();
            if (SelectedJob != null && SelectedJob.Entity != null)
            {
                AddDataToList(SelectedJob.Entity);
            }
            else
            {
                SelectedJob = new ComponentScheduleTaskViewModel(NavigationContext);
                SelectedJob.StaffList = new StaffCollectionViewModel(NavigationContext) { StaffCollectionUpdated = MakeSelectedJobDirty };
                SelectedJob.ThirdPartyList = new ThirdPartyCollectionViewModel(NavigationContext) { ThirdPartyCollectionUpdated = MakeSelectedJobDirty };
                RequiredSparesList = new RequiredSparesCollectionViewModel(NavigationContext) { OnSparesCollectionUpdated = RaiseQuantityUsedChanges, OnSpareDeleted = MakeSelectedJobDirty };
                MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(NavigationContext) { OnCertificateDeleted = MakeSelectedJobDirty };
            }
            SelectedJob.SetApprover();
            SelectedJob.SetResponsibleDepartment();
        }

        /// <summary>
        /// Shared callback for child collections; it requires SelectedJob to be non-null when
        /// invoked.
        /// </summary>
        void MakeSelectedJobDirty()
        {
            SelectedJob.AddIsDirty();
        }

        /// <summary>
        /// Called with SelectedJob.Entity, which is why the certificate grouping below can read
        /// SelectedJob.Entity instead of result. Spares flagged deleted in the entity are left out
        /// of the screen list.
        /// </summary>
        void AddDataToList(EvraTo.Contracts.Custom.PlannedMaintenance.ComponentScheduleTask result)
        {
            InitialiseStaffList(result);
            InitialiseThirdPartyList(result);
            RequiredSparesList = new RequiredSparesCollectionViewModel(NavigationContext) { OnSparesCollectionUpdated = MakeSelectedJobDirty, OnSpareDeleted = MakeSelectedJobDirty };
            MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(NavigationContext) { OnCertificateDeleted = MakeSelectedJobDirty };

            if (result.TaskSparePart != null && result.TaskSparePart.Any())
            {
                foreach (var spare in result.TaskSparePart.Where(spare => !spare.IsDeleted).ToList())
                {
                    SearchPartResponseViewModel searchPartVM = new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse()
                    {
                        PartId = spare.PartId,
                        PartName = spare.PartName,
                        MakerReferenceNumber = spare.MakerReferenceNo,
                        DrawingPosition = spare.PartNo,
                        VesselInventoryId = spare.VivId,
                        MeasurUnit = spare.MeasurUnit,
                        NumberFitted = spare.NumberFitted,
                        IsRenewSpares = spare.IsRenewSpares,
                        QuantityRequired = spare.QuantityNeeded,
                        EstimatedPrice = spare.EstimatedPrice,
                        PartType = spare.PartType,
                        MlaIdPartType = spare.MlaIdPartType,
                    }, NavigationContext, true)
                    {
                        VesselId = _vesselId,
                        QuantityValueChanged = RaiseQuantityUsedChanges
                    };

                    RequiredSparesList.AddSpare(searchPartVM);
                }
            }
            if (RequiredSparesList != null && RequiredSparesList.Any())
            {
                // Total cost is computed only when at least one spare was loaded.
                RequiredSparesList.UpdateTotalSparesCost();
            }

            if (result.CertificateMappingDetail != null && result.CertificateMappingDetail.Any())
            {
                List<CertificateDocumentForMappingResponseViewModel> certificatesList = new List<CertificateDocumentForMappingResponseViewModel>();
                // Same DocId grouping as in the design-time constructor: one certificate per
                // document, with its rows, the first row's description and group, and the
                // attribute names joined by ", ".
                var items = SelectedJob.Entity.CertificateMappingDetail.Select(y => y.DocId).Distinct();
                foreach (var item in items)
                {
                    List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail> required = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CertificateMappingDetail>();
                    required = SelectedJob.Entity.CertificateMappingDetail.Where(x => x.DocId == item).Select(x => x).ToList();
                    CertificateDocumentForMappingResponseViewModel cert = new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse()
                    {
                        DocId = item,
                        DocDesc = required.Select(x => x.DocDesc).FirstOrDefault(),
                        Group = required.Select(x => x.DocGroup).FirstOrDefault()
                    }, NavigationContext)
                    {
                        PstId = SelectedJob.Entity.PstId,
                        CertificateMappingDetail = required,
                        CertificatesRequiredByDesc = string.Join(", ", required.Select(x => x.AttributeName).ToList()),
                    };

                    certificatesList.Add(cert);
                }
                MappedCertificatesList.AddRequiredCertificates(certificatesList);
            }

            if (result.RoundJobParameters != null && result.RoundJobParameters.Any())
            {
                if (ParameterList != null)
                {
                    result.RoundJobParameters.ForEach(parameter =>
                    {
                        RoundsJobParameterViewModel param = new RoundsJobParameterViewModel(parameter, NavigationContext);
                        // Any property change on a parameter, such as its value being edited,
                        // marks the job dirty.
                        param.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs e)
                                      =>
                                              {
                                                  MakeSelectedJobDirty();
                                              };
                        ParameterList.Add(param);
                    });
                }
            }
        }

        /// <summary>
        /// TaskMappedRanks holds both staff and third-party rows. Rows with an RnkId go to
        /// StaffList, rows without one go to ThirdPartyList, and deleted rows go to neither. For
        /// example, ranks R1, a row without a rank, and a deleted R2 give staff R1 and one third
        /// party.
        /// </summary>
        private void InitialiseStaffList(EvraTo.Contracts.Custom.PlannedMaintenance.ComponentScheduleTask result)
        {
            if (result.TaskMappedRanks != null && result.TaskMappedRanks.Any())
            {
                SelectedJob.StaffList =
                    new StaffCollectionViewModel(
                        result.TaskMappedRanks.Select(market =>
                                                       new TaskMappedRanksViewModel(market, base.NavigationContext)
                                                       {
                                                           ExternalChanges = RaiseExternalChanges
                                                       }).Where(staff => !staff.IsDeleted && !string.IsNullOrWhiteSpace(staff.RnkId)).ToList(), base.NavigationContext)
                    {
                        StaffCollectionUpdated = MakeSelectedJobDirty
                    };
            }
            else
            {
                SelectedJob.StaffList = new StaffCollectionViewModel(base.NavigationContext)
                {
                    StaffCollectionUpdated = MakeSelectedJobDirty
                };
            }
        }

        private void InitialiseThirdPartyList(EvraTo.Contracts.Custom.PlannedMaintenance.ComponentScheduleTask result)
        {
            if (result.TaskMappedRanks != null && result.TaskMappedRanks.Any())
            {
                SelectedJob.ThirdPartyList =
                    new ThirdPartyCollectionViewModel(result.TaskMappedRanks.Select(market =>
                                                                     new TaskMappedRanksViewModel(market, base.NavigationContext)
                                                                     {
                                                                         ExternalChanges = RaiseExternalChanges
                                                                     }).Where(staff => !staff.IsDeleted && string.IsNullOrWhiteSpace(staff.RnkId)).ToList(), base.NavigationContext)
                    {
                        ThirdPartyCollectionUpdated = MakeSelectedJobDirty
                    };
            }
            else
            {
                SelectedJob.ThirdPartyList = new ThirdPartyCollectionViewModel(base.NavigationContext)
                {
                    ThirdPartyCollectionUpdated = MakeSelectedJobDirty
                };
            }
        }

        /// <summary>
        /// Reuses the header view model once created. The busy counter is raised around the
        /// refresh, and finally lowers it even when the refresh throws; in that case the currency
        /// is not copied.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            if (_vesselHeaderDetails == null)
            {
                _vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetails.VesselId = vesselId;

            AddIsBusy();
            try
            {
                await _vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null)
            {
                VesselCurrency = _vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }

        #endregion

        /// <summary>
        /// Pushes quantity edits from the screen spares into the entity parts. Each spare is
        /// matched to the first non-deleted part with the same PartId. A spare that needs 3 against
        /// a part holding 2 updates the part to 3 and marks the job dirty; an unmatched spare gives
        /// index -1 and is skipped.
        /// </summary>
        void RaiseQuantityUsedChanges()
        {
            if (SelectedJob.Entity.TaskSparePart != null && SelectedJob.Entity.TaskSparePart.Any(spare => !spare.IsDeleted))
            {
                foreach (var spare in RequiredSparesList)
                {
                    int index = SelectedJob.Entity.TaskSparePart.IndexOf(SelectedJob.Entity.TaskSparePart.Where(part => !part.IsDeleted && part.PartId.Equals(spare.PartId)).FirstOrDefault());
                    if (index >= 0 && SelectedJob.Entity.TaskSparePart[index].QuantityNeeded != (int?)spare.QuantityRequired)
                    {
                        SelectedJob.Entity.TaskSparePart[index].QuantityNeeded = Convert.ToInt32((int?)spare.QuantityRequired);
                        SelectedJob.AddIsDirty();
                    }
                }
            }
            // The owner is notified even when no quantity changed.
            RaiseExternalChanges();
        }
        /// <summary>
        /// Marks this view model dirty first, then invokes the owner callback.
        /// </summary>
        void RaiseExternalChanges()
        {
            AddIsDirty();

            if (ExternalChanges != null)
                ExternalChanges();
        }


        /// <summary>
        /// Sends only staff that are not deleted, together with the responsible department and this
        /// view model's ID. The returned list arrives in UpdateStaffList.
        /// </summary>
        void AddStaff()
        {
            SpecialisedObservableCollection<TaskMappedRanksViewModel> rankList = null;
            if (SelectedJob != null && SelectedJob.StaffList != null && SelectedJob.StaffList.Any(staff => !staff.IsDeleted))
            {
                rankList = new SpecialisedObservableCollection<TaskMappedRanksViewModel>(NavigationContext, SelectedJob.StaffList.Where(staff => !staff.IsDeleted));
            }
            else
            {
                rankList = new SpecialisedObservableCollection<TaskMappedRanksViewModel>(NavigationContext);
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                {"StaffList", rankList.Select(x=>x.Entity).ToList()},
                {"DeparementId",SelectedJob.ResponsibleDepartmentId},
                {"ParentId", ID}
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditStaff(NavigationContext, parameters);
        }

        /// <summary>
        /// Command target. The overload that takes a TaskMappedRanks is the messenger handler that
        /// receives the result.
        /// </summary>
        void AddThirdPartyDetails()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                ParentId = ID
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddThirdParty(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Passes the PartIds of spares that are not deleted, along with vessel, component and this
        /// ID. The chosen spares come back through AddAddtionalParts.
        /// </summary>
        void NavigateLinkSpare()
        {
            var selectedSpares = new List<string>();

            if (RequiredSparesList != null && RequiredSparesList.Any())
            {
                selectedSpares.AddRange(RequiredSparesList.Where(spare => !spare.IsDeleted).Select(spare => spare.PartId).ToList());
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(NavigationContext
                            , _vesselId, _componentId,ID, selectedSpares);
        }
        bool CanLinkCertificateDocument()
        {
            return true;
        }
        /// <summary>
        /// Only certificates that are not deleted are passed as already mapped, or null when there
        /// are none. Selections return through AddCertificatesToLink.
        /// </summary>
        void LinkCertificateDocument()
        {
            var navigationParameter = new EvraTo.Framework.Common.ModuleNavigation.Common.CertificateDocumentNavigationParameter()
            {
                SystemAreaId = SelectedJob.SystemArea,
                ParentId = ID,
                VesselId = _vesselId,
                JobType = SelectedJob.JobTypeShortCode,
                JobName = SelectedJob.JobName,
                JobSubTypeName = SelectedJob.CBMType,
                IsEnableGroupType = false,
                MappedCertificateDocumentsList = MappedCertificatesList != null && MappedCertificatesList.Any() ? MappedCertificatesList.Where(x => !x.IsDeleted).ToList() : null,
                JobId = SelectedJob.PjbId,
            };

            VMService.ModuleNavigationService.Common.NavigateToLinkCertificateDocument(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Notifies the owner before the base handling, whenever the dirty state flips.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (ExternalChanges != null)
                ExternalChanges();
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Fails when any spare that is not deleted has a null quantity or one below 1, such as 0.
        /// The warning is shown before base.Validate runs, and base.Validate is evaluated whatever
        /// the spare result.
        /// </summary>
        public override bool Validate()
        {
            bool result = RequiredSparesList.Any(spare => !spare.IsDeleted && (spare.QuantityRequired == null || spare.QuantityRequired.Value < 1));

            if (result)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Quantity required cannot be blank.");
            }
            return base.Validate() && !result;
        }

        #region Cleanup

        /// <summary>
        /// Handlers are unregistered first, so that no message runs against the job and lists that
        /// are nulled next.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();
            CleanupObjects();
            CleanupCommands();
            CleanupActions();
            base.Cleanup();
        }
        /// <summary>
        /// Works on the fields rather than the properties, so no property change is raised while
        /// tearing down.
        /// </summary>
        void CleanupObjects()
        {
            if (_selectedJob != null)
            {
                // Removes the subscription added in the main constructor before the job is cleaned
                // up.
                _selectedJob.ExternalChanges -= RaiseExternalChanges;
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            if (_requiredSparesList != null)
            {
                _requiredSparesList.Cleanup();
                _requiredSparesList = null;
            }

            if (_mappedCertificatesList != null)
            {
                _mappedCertificatesList.Cleanup();
                _mappedCertificatesList = null;
            }

            if (_parameterList != null)
            {
                _parameterList.Clear();
                _parameterList = null;
            }
        }

        /// <summary>
        /// Each call must match the corresponding Register call in message type, token and handler,
        /// or the registration stays in place.
        /// </summary>
        void UnregisterMessengers()
        {
            Messenger.Default.Unregister<List<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>>(this, ID, UpdateStaffList);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks>(this, ID, AddThirdPartyDetails);
            Messenger.Default.Unregister<List<CertificateDocumentForMappingResponseViewModel>>(this, ID, AddCertificatesToLink);
        }

        void CleanupCommands()
        {
            // Nulling the cached commands makes any later access through the properties create new
            // ones.
            _addStaffCommand = null;
            _addThirdPartyDetailsCommand = null;
            _linkSpareCommand = null;
            _linkCertificateDocumentCommand = null;
        }
        void CleanupActions()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
        }

        #endregion
    }
}
