/*
 * Drives the summary step of a wizard that reports work done on a defect. It shows the shared work
 * order read-only and lets the user open related screens. The constructor stores the vessel
 * header, component, defect, certificate and attachment data passed in by the wizard, and takes
 * the vessel id from the shared work order. Each time the step is selected, OnSelected rebuilds
 * the shared StaffList from the ship and shore staff collections and recomputes their hour totals.
 * Each toggle command turns one detail panel on and the other four off. Cleanup releases child
 * view models and cached commands before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectSummaryWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region Properties

        /// <summary>
        /// Filled once in the constructor from SharedData.VesselId. NavigateVessel does nothing
        /// while it is null or whitespace.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set by the constructor and passed on unchanged to component navigation. As a field
        /// rather than a property, assigning it raises no change notification.
        /// </summary>
        public UserMenuItem _selectedVessel;

        /// <summary>
        /// Comes from the constructor's isApprovalDetailsVisible argument, which defaults to false.
        /// </summary>
        private bool _isApprovalDetailsVisible;
        /// <summary>
        /// Marks the visibility of the approver's info
        /// </summary>
        public bool IsApprovalDetailsVisible
        {
            get { return _isApprovalDetailsVisible; }
            // Set stores the value and raises PropertyChanged only when the value actually
            // changes.
            set { Set(() => IsApprovalDetailsVisible, ref _isApprovalDetailsVisible, value); }
        }

        /// <summary>
        /// Null when the constructor got no defectCOC. Otherwise it holds a new view model built
        /// around that argument's Entity, with ShowReportWorkDoneAlert switched on.
        /// </summary>
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        /// <summary>
        /// Defect COC details
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get { return _defectCOCDetails; }
            set { Set(() => DefectCOCDetails, ref _defectCOCDetails, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Its HeaderDetail supplies the component, group and parent ids that
        /// NavigateComponentDetail passes on.
        /// </summary>
        private DefectDetail _defectAttribute;
        public DefectDetail DefectAttribute
        {
            get { return _defectAttribute; }
            set { Set(() => DefectAttribute, ref _defectAttribute, value); }
        }

        /// <summary>
        /// Cleanup calls Cleanup on this view model and then clears it.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        #region Properties derived from header detail

        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        #endregion Properties derived from header detail

        #region Properties derived from defect work order

        private bool _isShoreStaff;
        public bool IsShoreStaff
        {
            get { return _isShoreStaff; }
            set { Set(() => IsShoreStaff, ref _isShoreStaff, value); }
        }

        /// <summary>
        /// The attachment collection handed to the constructor. Cleanup cleans it up and sets it to
        /// null.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Sum of Hours over the ShipStaff rows not marked deleted, set in OnSelected. For rows of
        /// 8 and 18 hours plus a deleted row of 4, it becomes 26. It keeps its previous value when
        /// ShipStaff is null or empty.
        /// </summary>
        private float? _totalShipStaffHour;
        public float? TotalShipStaffHour
        {
            get { return _totalShipStaffHour; }
            set { Set(() => TotalShipStaffHour, ref _totalShipStaffHour, value); }
        }

        /// <summary>
        /// Filled the same way as TotalShipStaffHour, but from the non-deleted ShoreStaff rows. For
        /// example, rows of 7 and 14 give 21.
        /// </summary>
        private float? _totalShoreStaffHour;
        public float? TotalShoreStaffHour
        {
            get { return _totalShoreStaffHour; }
            set { Set(() => TotalShoreStaffHour, ref _totalShoreStaffHour, value); }
        }

        private SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> _staffList;
        public SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> StaffList
        {
            get { return _staffList; }
            set { Set(() => StaffList, ref _staffList, value); }
        }

        /// <summary>
        /// Starts true, so the spare parts panel is the one shown before any toggle command runs.
        /// </summary>
        private bool _showSparePartsDetails = true;
        public bool ShowSparePartsDetails
        {
            get { return _showSparePartsDetails; }
            set { Set(() => ShowSparePartsDetails, ref _showSparePartsDetails, value); }
        }

        private bool _showHseDetails;
        public bool ShowHseDetails
        {
            get { return _showHseDetails; }
            set { Set(() => ShowHseDetails, ref _showHseDetails, value); }
        }

        private bool _showSafetyPrecautions;
        public bool ShowSafetyPrecautions
        {
            get { return _showSafetyPrecautions; }
            set { Set(() => ShowSafetyPrecautions, ref _showSafetyPrecautions, value); }
        }

        private bool _showAttachmentsDetails;
        public bool ShowAttachmentsDetails
        {
            get { return _showAttachmentsDetails; }
            set
            {
                Set(() => ShowAttachmentsDetails, ref _showAttachmentsDetails, value);
            }
        }

        /// <summary>
        /// The toggle methods write this field directly and then raise the notification for
        /// ShowAdditionalJobs themselves.
        /// </summary>
        private bool _showAddtionalJobs;
        public bool ShowAdditionalJobs
        {
            get { return _showAddtionalJobs; }
            set { Set(() => ShowAdditionalJobs, ref _showAddtionalJobs, value); }
        }

        #endregion Properties derived from defect work order

        #endregion Properties

        #region Commands

        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            // Built on first access and cached. Cleanup clears the field, so a later access builds
            // a new command.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            // CanViewFile is the can-execute check, so the command is enabled only while at least
            // one attachment is selected.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;

        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            // The command parameter is the additional-job row whose Risks list is shown.
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment)); }
        }

        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _toggleSparesCommand;

        public RelayCommand ToggleSparesCommand
        {
            get { return _toggleSparesCommand ?? (_toggleSparesCommand = new RelayCommand(ToggleSpares)); }
        }

        private RelayCommand _toggleAdditionalJobsCommand;

        /// <summary>
        /// The public name differs from its backing field and toggle method; bindings must use
        /// ToggleAdditionJobsCommand.
        /// </summary>
        public RelayCommand ToggleAdditionJobsCommand
        {
            get { return _toggleAdditionalJobsCommand ?? (_toggleAdditionalJobsCommand = new RelayCommand(ToggleAdditionalJobsDetails)); }
        }

        private RelayCommand _toggleHseDetailsCommand;

        public RelayCommand ToggleHseDetailsCommand
        {
            get { return _toggleHseDetailsCommand ?? (_toggleHseDetailsCommand = new RelayCommand(ToggleHseDetails)); }
        }

        private RelayCommand _toggleSafetyPrecautionsCommand;

        public RelayCommand ToggleSafetyPrecautionsCommand
        {
            get { return _toggleSafetyPrecautionsCommand ?? (_toggleSafetyPrecautionsCommand = new RelayCommand(ToggleSafetyPrecautions)); }
        }

        private RelayCommand _showAttachmentsCommand;

        public RelayCommand ShowAttachmentsCommand
        {
            get { return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand(ShowAttachments)); }
        }

        #endregion Commands

        /// <summary>
        /// Runtime constructor. The base constructor gets the fixed string "Summary" and the shared
        /// work order. The remaining arguments are assigned through property setters, so each one
        /// raises its own change notification.
        /// </summary>
        public DefectSummaryWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject,
            VesselHeaderDetailViewModel vesselHeaderDetail, string systemAreaPath, ComponentSearchResponseViewModel componentDetails,
            DefectDetail defectAttribute, UserMenuItem selectedVessel, DocumentDetailCollectionViewModel attachments, UpdateDefectCOCDetailsResponseViewModel defectCOC = null,
            bool isApprovalDetailsVisible = false)
            : base(context, "Summary", raiseCommandChangesAction, sharedObject: sharedObject)
        {
            VesselHeaderDetail = vesselHeaderDetail;
            SystemAreaPath = systemAreaPath;
            ComponentDetails = componentDetails;
            DefectAttribute = defectAttribute;
            _selectedVessel = selectedVessel;
            // A new view model is built around defectCOC.Entity instead of reusing the object that
            // was passed in, and its report-work-done alert is switched on.
            DefectCOCDetails = defectCOC != null ? new UpdateDefectCOCDetailsResponseViewModel(defectCOC.Entity, NavigationContext) { ShowReportWorkDoneAlert = true } : null;
            IsApprovalDetailsVisible = isApprovalDetailsVisible;

            SharedData = SharedData;
            // The vessel id is read only here. Later changes to SharedData.VesselId do not reach
            // NavigateVessel.
            if (SharedData != null)
            {
                _vesselId = SharedData.VesselId;
            }

            // The attachments argument becomes Items directly, with no copy made.
            Items = attachments;
        }

        //design contructor
        public DefectSummaryWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Summary")
        {
            // Sample data is created only in design mode. In any other mode this constructor
            // leaves SharedData and Items unset.
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();

                SharedData = new DefectReportWorkOrderViewModel(new DefectReportWorkOrder(), NavigationContext);
                SharedData.WorkDoneDate = DateTime.Now.Date;
                SharedData.IsOffHire = true;
                SharedData.ActualTime = 5;
                SharedData.OffHirePeriod = "Hours";
                SharedData.Impact = "Slow Steam";
                SharedData.OffHireReason = "Testing reason for off hire";
                SharedData.EstimatedCost = 1000.50M;

                // Sample ship staff rows: an Engineer with 8 hours and an Asst. Engineer with 18.
                SharedData.ShipStaff = new DefectRankHourCollectionViewModel(NavigationContext, null, isDesignMode:true);
                SharedData.ShipStaff.Add(new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext) { Rank = "Engineer", Hours = 8, ParentId = "2." });
                SharedData.ShipStaff.Add(new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext) { Rank = "Asst. Engineer", Hours = 18, ParentId = "2." });

                SharedData.ShoreStaff = new DefectRankHourCollectionViewModel(NavigationContext, null, isShoreStaff:true, isDesignMode: false);
                SharedData.ShoreStaff.Add(new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext) { Rank = "Technician", Hours = 7, ParentId = "2." });
                SharedData.ShoreStaff.Add(new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext) { Rank = "Asst. Technician", Hours = 14, ParentId = "2." });

                // A ready-made StaffList, so the designer can show the combined grid without
                // OnSelected running.
                SharedData.StaffList = new SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel>(NavigationContext);
                SharedData.StaffList.Add(new DefectReportWorkOrderRankViewModel(NavigationContext) { Rank = "Engineer", Hours = 1, StaffType = "ShoreStaff" });
                SharedData.StaffList.Add(new DefectReportWorkOrderRankViewModel(NavigationContext) { Rank = "Cheif Engineer", Hours = 5, StaffType = "ShipStaff" });
            }
        }

        #region Overrides/Virtual methods

        /// <summary>
        /// Runs each time the step is selected. It regroups staff rows into SharedData.StaffList,
        /// refreshes the hour totals and converts the attachments. It does nothing when SharedData
        /// is null.
        /// </summary>
        protected override void OnSelected()
        {
            if (SharedData != null)
            {
                // StaffList may be missing on the shared object, so it is created before it is
                // cleared and filled.
                if (SharedData.StaffList == null)
                {
                    SharedData.StaffList = new SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel>(NavigationContext);
                }
                
                // Existing items are removed before the list is refilled. The rows stay owned by
                // ShipStaff and ShoreStaff. Without this, going back and returning to the step
                // would add every row again.
                SharedData.StaffList.Clear();

                // ShipStaff is skipped when null or empty. In that case TotalShipStaffHour keeps
                // whatever value it had before.
                if (SharedData.ShipStaff != null && SharedData.ShipStaff.Any())
                {
                    // Rows marked IsDeleted are left out of the relabelling, the total and the
                    // combined list alike.
                    SharedData.ShipStaff.Where(y => !y.IsDeleted).ToList().ForEach(x =>
                    {
                        // These assignments change the rows inside ShipStaff itself. ParentId gets
                        // the group label, and Rank is overwritten with ShipStaffRank.
                        x.ParentId = "Ship Staff";
                        x.Rank = x.ShipStaffRank;
                    });

                    TotalShipStaffHour = (SharedData.ShipStaff.Where(y => !y.IsDeleted).Sum(x => x.Hours));
                    // ToList takes a snapshot of the filtered rows before they are appended to the
                    // combined list.
                    SharedData.StaffList.AddRange(SharedData.ShipStaff.Where(y => !y.IsDeleted).ToList());
                }

                // Shore staff follow the same steps as ship staff. Their rows are appended after
                // the ship rows, so ship staff come first in StaffList.
                if (SharedData.ShoreStaff != null && SharedData.ShoreStaff.Any())
                {
                    SharedData.ShoreStaff.Where(y => !y.IsDeleted).ToList().ForEach(x =>
                    {
                        x.ParentId = "Shore Staff";
                        // Rank takes ShoreStaffRank for shore rows, whereas ship rows take
                        // ShipStaffRank.
                        x.Rank = x.ShoreStaffRank;
                    });
                    TotalShoreStaffHour = (SharedData.ShoreStaff.Where(y => !y.IsDeleted).Sum(x => x.Hours));
                    SharedData.StaffList.AddRange(SharedData.ShoreStaff.Where(y => !y.IsDeleted).ToList());
                }

                // Each attachment, deleted ones included, is turned into a new DefectDocument with
                // its ids, title, file path, creation time, deleted flag and transfer flag copied
                // over.
                if (SharedData.Attachments != null && SharedData.Attachments.Any())
                {
                    List<DefectDocument> attachmentList = new List<DefectDocument>();
                    SharedData.Attachments.ToList().ForEach(x => attachmentList.Add(new DefectDocument()
                    {
                        CreatedOn = x.CreatedOn,
                        DalId = x.DalId,
                        DocumentTitle = x.DocumentTitle,
                        DwdId = x.DwdId,
                        DwoId = x.DwoId,
                        EttId = x.EttId,
                        FilePath = x.FilePath,
                        IsDeleted = x.IsDeleted,
                        ThbId = x.ThbId,
                        TransferToOffice = x.TransferToOffice,
                        UniqueIdentifier = x.UniqueIdentifier
                    }));
                }
            }
        }

        #endregion Overrides/Virtual methods

        #region Commands methods

        /// <summary>
        /// When additionalJobs is null, the HSE assessment view is opened with a null risk list.
        /// </summary>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel additionalJobs)
        {
            List<ScheduleTaskHSERiskViewModel> attach = null;
            if (additionalJobs != null)
            {
                attach = additionalJobs.Risks;
            }
            VMService.ModuleNavigationService.DefectManager.NavigateViewDefectHSEAssessment(NavigationContext, attach);
        }

        //RelayCommand canExeute
        private bool CanViewFile()
        {
            // Every link in the chain is checked for null before Any, so this returns false rather
            // than throwing while data is missing.
            return SharedData != null && SharedData.Attachments != null && SharedData.Attachments.SelectedItems != null && SharedData.Attachments.SelectedItems.Any();
        }

        //RelayCommand execute
        private void ViewFile()
        {
            // The condition is checked again because Execute can be called directly, without a
            // CanExecute check first.
            if (CanViewFile())
            {
                // Starts the download and returns without waiting for it. The busy state is
                // handled inside DownloadFile.
                var download = DownloadFile();
            }
        }

        private async Task DownloadFile()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // cleared even if ViewDocument throws.
            AddIsBusy();

            try
            {
                // Only the first selected attachment is opened, even when several are selected.
                await SharedData.Attachments.SelectedItems.FirstOrDefault().ViewDocument();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void NavigateVessel()
        {
            // Navigation happens only when a vessel id was captured in the constructor.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        private void NavigateComponentDetail()
        {
            // Passes this step's ID, the part, group and parent component ids from
            // DefectAttribute.HeaderDetail, and the vessel chosen in the constructor.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, DefectAttribute.HeaderDetail.PtrId, DefectAttribute.HeaderDetail.PgrId,
                DefectAttribute.HeaderDetail.ParentComponentId, _selectedVessel);
        }

        /// <summary>
        /// Each toggle writes all five backing fields directly and raises notifications for all
        /// five. This leaves exactly one panel flag true, here spare parts, with no Set equality
        /// check skipping any notification.
        /// </summary>
        private void ToggleSpares()
        {
            _showSparePartsDetails = true;
            RaisePropertyChanged(() => ShowSparePartsDetails);
            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);
            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);
            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);
            _showAddtionalJobs = false;
            RaisePropertyChanged(() => ShowAdditionalJobs);
        }

        /// <summary>
        /// Same pattern as ToggleSpares, with only the HSE panel left on.
        /// </summary>
        private void ToggleHseDetails()
        {
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);
            _showHseDetails = true;
            RaisePropertyChanged(() => ShowHseDetails);
            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);
            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);
            _showAddtionalJobs = false;
            RaisePropertyChanged(() => ShowAdditionalJobs);
        }

        /// <summary>
        /// Same pattern, with only the additional jobs panel left on.
        /// </summary>
        private void ToggleAdditionalJobsDetails()
        {
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);
            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);
            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);
            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);
            _showAddtionalJobs = true;
            RaisePropertyChanged(() => ShowAdditionalJobs);
        }

        /// <summary>
        /// Same pattern, with only the safety precautions panel left on.
        /// </summary>
        private void ToggleSafetyPrecautions()
        {
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);
            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);
            _showSafetyPrecautions = true;
            RaisePropertyChanged(() => ShowSafetyPrecautions);
            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);
            _showAddtionalJobs = false;
            RaisePropertyChanged(() => ShowAdditionalJobs);
        }

        /// <summary>
        /// Same pattern, with only the attachments panel left on.
        /// </summary>
        private void ShowAttachments()
        {
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);
            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);
            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);
            _showAttachmentsDetails = true;
            RaisePropertyChanged(() => ShowAttachmentsDetails);
            _showAddtionalJobs = false;
            RaisePropertyChanged(() => ShowAdditionalJobs);
        }

        #endregion Commands methods

        /// <summary>
        /// Child view models are cleaned up and their references dropped before base.Cleanup runs.
        /// Each check for null keeps a second call from failing.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                // Items.Cleanup runs before the reference is cleared. Clearing goes through the
                // setter, so bindings are told Items is now null.
                Items.Cleanup();
                Items = null;
            }

            if (_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }

            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }

            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }

            if (_vesselHeaderDetail != null)
            {
                // The backing field is used here instead of the property, so no change
                // notification is raised for VesselHeaderDetail.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            // Clearing the cached command means NavigateComponentDetailCommand builds a new one if
            // it is read again.
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
