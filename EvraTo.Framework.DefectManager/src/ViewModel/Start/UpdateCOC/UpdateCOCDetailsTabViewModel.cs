/*
 * Backs a tab that holds a defect's class and flag status details, its linked inspection findings,
 * its linked vessel certificates and its attachment documents. The constructor registers for
 * messenger lists of findings and certificates under the tab's ID. It then calls SetupData, which
 * wires up the details object, builds empty lists and an attachment collection, and starts two
 * service loads that replace those lists when they return. Linking, deleting and message-driven
 * additions change the lists in memory only, mark the tab dirty and invoke the Onchanged callback.
 * SetSaveData later reconciles the lists into the entity's link detail list. Validate enforces
 * link counts and required approval documents, and Cleanup unregisters the handlers and releases
 * the child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
namespace EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC
{
    /// <summary>
    /// ID, IsDirty and IsTabValid are not declared here and come from the base tab type. ID also
    /// serves as the messenger token that routes linked findings and certificates to this
    /// particular tab instance.
    /// </summary>
    public class UpdateCOCDetailsTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Parent callback run by RaisCommandChanged whenever details, attachments or links change.
        /// It may be null, is null-checked before each call, and is set to null in Cleanup so no
        /// callbacks fire after teardown.
        /// </summary>
        public Action Onchanged;
        private string _vesselId;
        /// <summary>
        /// Taken from DefectCOCDetails.DWC_ID in SetupData and used as the SourceId that keys the
        /// attachment collection.
        /// </summary>
        private string _dwcId;
        private string _vesselName;
        private string _userId;
        private string _userName;
        /// <summary>
        /// Finding IDs the user removed in this session. The list is created lazily on the first
        /// delete, holds no duplicates, and is handed to the link-finding wizard as
        /// DeletedFindingIds. An ID is removed again if the same finding is re-added through
        /// AddFindings.
        /// </summary>
        private List<string> _deletedFindingIds;
        private bool _isViewMode;
        private DefectWorkOrderViewModel _sharedObject;
        private SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> _findingList;
        private SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> _certificateList;
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        private DocumentDetailCollectionViewModel _items;

        private bool _isActionsEnable;
        private string _cocStatus;
        private bool _isEnableCocRequired;
        private string _flagStatus;
        private bool _isEnableFlagRequired;

        #endregion

        #region Properties

        public bool IsInViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isViewMode, value);
            }
        }

        public DefectWorkOrderViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> FindingList
        {
            get
            {
                return _findingList;
            }
            set
            {
                Set(() => FindingList, ref _findingList, value);
            }
        }

        public SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> CertificateList
        {
            get
            {
                return _certificateList;
            }
            set
            {
                Set(() => CertificateList, ref _certificateList, value);
            }
        }

        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get
            {
                return _defectCOCDetails;
            }
            set
            {
                Set(() => DefectCOCDetails, ref _defectCOCDetails, value);
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public bool IsActionsEnable
        {
            get
            {
                return _isActionsEnable;
            }
            set
            {
                Set(() => IsActionsEnable, ref _isActionsEnable, value);
            }
        }

        public string CocStatus
        {
            get
            {
                return _cocStatus;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // status twice does not re-run the enablement check.
                if (Set(() => CocStatus, ref _cocStatus, value))
                {
                    SetCocRequiredEnability();
                }
            }
        }

        public bool IsEnableCocRequired
        {
            get
            {
                return _isEnableCocRequired;
            }
            set
            {
                Set(() => IsEnableCocRequired, ref _isEnableCocRequired, value);
            }
        }

        public string FlagStatus
        {
            get
            {
                return _flagStatus;
            }
            set
            {
                // As with CocStatus, the enablement check runs only when the stored value changes.
                if (Set(() => FlagStatus, ref _flagStatus, value))
                {
                    SetFlagRequiredEnability();
                }
            }
        }

        public bool IsEnableFlagRequired
        {
            get
            {
                return _isEnableFlagRequired;
            }
            set
            {
                Set(() => IsEnableFlagRequired, ref _isEnableFlagRequired, value);
            }
        }

        #region Commands

        private RelayCommand _linkFindingsCommand;
        public RelayCommand LinkFindingsCommand
        {
            get
            {
                // Each command is created on first access and cached. Cleanup sets the backing
                // fields to null, so any access after Cleanup builds a fresh command.
                return _linkFindingsCommand ?? (_linkFindingsCommand = new RelayCommand(LinkFinding));
            }
        }

        private RelayCommand _linkCertificatesCommand;
        public RelayCommand LinkCertificatesCommand
        {
            get
            {
                return _linkCertificatesCommand ?? (_linkCertificatesCommand = new RelayCommand(LinkCertificates));
            }
        }

        private RelayCommand<InspectionFindingDetailSearchResponseViewModel> _viewFindingCommand;
        public RelayCommand<InspectionFindingDetailSearchResponseViewModel> ViewFindingCommand
        {
            get
            {
                return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand<InspectionFindingDetailSearchResponseViewModel>(ViewFinding));
            }
        }

        private RelayCommand<InspectionFindingDetailSearchResponseViewModel> _deleteFindingCommand;
        public RelayCommand<InspectionFindingDetailSearchResponseViewModel> DeleteFindingCommand
        {
            get
            {
                return _deleteFindingCommand ?? (_deleteFindingCommand = new RelayCommand<InspectionFindingDetailSearchResponseViewModel>(DeleteFinding));
            }
        }

        private RelayCommand<CommonVesselCertificatePreviewViewModel> _viewCertificateCommand;
        public RelayCommand<CommonVesselCertificatePreviewViewModel> ViewCertificateCommand
        {
            get
            {
                return _viewCertificateCommand ?? (_viewCertificateCommand = new RelayCommand<CommonVesselCertificatePreviewViewModel>(ViewCertificate));
            }
        }

        private RelayCommand<CommonVesselCertificatePreviewViewModel> _deleteCertificateCommand;
        public RelayCommand<CommonVesselCertificatePreviewViewModel> DeleteCertificateCommand
        {
            get
            {
                return _deleteCertificateCommand ?? (_deleteCertificateCommand = new RelayCommand<CommonVesselCertificatePreviewViewModel>(DeleteCertificate));
            }
        }

        private RelayCommand _viewCommentHistoryCommand;
        public RelayCommand ViewCommentHistoryCommand
        {
            get
            {
                // The can-execute guard requires a SharedObject with a non-blank DwoId, and
                // ViewCommentHistory relies on it when it reads SharedObject.DwoId without a null
                // check.
                return _viewCommentHistoryCommand ?? (_viewCommentHistoryCommand = new RelayCommand(ViewCommentHistory, CanViewCommentHistory));
            }
        }

        private RelayCommand _viewFlagHistoryCommand;
        public RelayCommand ViewFlagHistoryCommand
        {
            get
            {
                // Uses the same guard as the comment history command, because ViewFlagHistory also
                // dereferences SharedObject.DwoId.
                return _viewFlagHistoryCommand ?? (_viewFlagHistoryCommand = new RelayCommand(ViewFlagHistory, CanViewFlagHistory));
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Whether the tab was opened from a defect's report.
        /// </summary>
        public bool IsFromDefectReport { get; }

        #region Constructor and Destructor
        /// <summary>
        /// defectCocDetail must not be null: SetupData reads DWC_ID from it and subscribes to its
        /// events without a null check. sharedObject may be null, but then neither service load
        /// runs and finding linking does nothing.
        /// </summary>
        public UpdateCOCDetailsTabViewModel(INavigationContext navigationContext, string vesselId, string vesselName,
          DefectWorkOrderViewModel sharedObject, UpdateDefectCOCDetailsResponseViewModel defectCocDetail, Action onChange, string userId = null, string userName = null,
          bool isSelected = true, bool isViewMode = false, bool areActionsEnable = true, bool isFromDefectReport = false) :
          base(navigationContext, "CLASS/FLAG STATUS", true, isSelected)
        {

            // The token is this tab's ID, so only messages sent with that same token reach
            // AddFindings and AddCertificates. Cleanup must unregister with the same type, token
            // and handler.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse>>(
            this, ID, AddFindings);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<DataServices.Shared.Contracts.Common.CertificatePreview>>(
            this, ID, AddCertificates);

            _vesselId = vesselId;
            _vesselName = vesselName;
            Onchanged = onChange;
            _userId = userId;
            _userName = userName;
            IsInViewMode = isViewMode;
            IsActionsEnable = areActionsEnable;
            IsFromDefectReport = isFromDefectReport;
            // Runs last because the loads it starts read _vesselId and _vesselName, which must
            // already be assigned.
            SetupData(sharedObject, defectCocDetail);
        }
        /// <summary>
        /// Parameterless constructor that passes a design-time navigation context. It never calls
        /// SetupData, so the lists, details and attachment items all stay null.
        /// </summary>
        public UpdateCOCDetailsTabViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "REPAIR/JOB DETAILS", true)
        {
        }

        #endregion

        #region Action Methods
        /// <summary>
        /// Removes the finding from the visible list and records its ID, so the link wizard can be
        /// told about it and SetSaveData later marks the matching link entry as deleted.
        /// </summary>
        private void DeleteFinding(InspectionFindingDetailSearchResponseViewModel deleteObj)
        {
            if (_deletedFindingIds == null)
            {
                _deletedFindingIds = new List<string>();
            }

            // Deleting the same finding twice still leaves a single entry in the list.
            if (!_deletedFindingIds.Contains(deleteObj.FindingId))
            {
                _deletedFindingIds.Add(deleteObj.FindingId);
            }

            FindingList.Remove(deleteObj);

            // The dirty flag and the parent callback are raised only on the transition to dirty.
            // Later edits while the tab is already dirty do not call Onchanged from here.
            if (!IsDirty)
            {
                AddIsDirty();
                RaisCommandChanged();
            }
        }

        /// <summary>
        /// Unlike findings, removed certificates are not tracked. SetSaveData flags their link
        /// entries as deleted only because they are missing from CertificateList.
        /// </summary>
        private void DeleteCertificate(CommonVesselCertificatePreviewViewModel deleteObj)
        {
            CertificateList.Remove(deleteObj);

            if (!IsDirty)
            {
                AddIsDirty();
                RaisCommandChanged();
            }
        }

        private void ViewCertificate(CommonVesselCertificatePreviewViewModel viewObj)
        {
            // Opens the certificates module on the chosen certificate, filtered by a user menu
            // item that identifies this tab's vessel.
            var parameters = new CertificatesStartParameter
            {
                VesselCertificateId = viewObj.VesselCertificateId,
                IsFromVesselDashboard = true,
                Filter = { UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel } }
            };

            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameters);
        }

        private void ViewFinding(InspectionFindingDetailSearchResponseViewModel viewObj)
        {
            // DateDue is passed as both range arguments, so the inspection module opens on a
            // single-day window around the finding's due date.
            InspectionsStartParameters inspectionObj = new InspectionsStartParameters(viewObj.DateDue, viewObj.DateDue, _vesselId, viewObj.InspectionId,
            DataServices.Shared.Enumerations.Vessel.InspectionsFilter.VesselDue, new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel, Identifier = _vesselId });

            inspectionObj.InspectionId = viewObj.InspectionId;
            inspectionObj.FindingId = viewObj.FindingId;
            // The findings tab of the inspection opens only when the row carries a non-blank
            // FindingId.
            inspectionObj.IsFindingTabSelected = !string.IsNullOrWhiteSpace(viewObj.FindingId);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionObj);
        }

        /// <summary>
        /// Message handler for findings sent under this tab's ID. It is ignored when the list is
        /// null or when FindingList is null, for example after Cleanup.
        /// </summary>
        private void AddFindings(List<Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse> findings)
        {
            if (findings != null && FindingList != null)
            {
                findings.ForEach(x =>
                {
                    // Duplicates are checked against the live list, which grows while the loop
                    // runs. If F1 is already present and the message holds F1, F2, F2, only one F2
                    // is added.
                    if (!FindingList.Any(y => y.FindingId == x.FindingId))
                    {
                        FindingList.Add(new InspectionFindingDetailSearchResponseViewModel(x, NavigationContext));
                        if (!IsDirty)
                        {
                            AddIsDirty();
                            RaisCommandChanged();
                        }

                        // A finding that was deleted and then linked again no longer counts as
                        // deleted, so SetSaveData keeps its existing link entry active.
                        if (_deletedFindingIds != null && _deletedFindingIds.Contains(x.FindingId))
                        {
                            _deletedFindingIds.Remove(x.FindingId);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Same add-if-absent logic as AddFindings, keyed on VesselCertificateId, without any
        /// deleted-ID bookkeeping.
        /// </summary>
        private void AddCertificates(List<CertificatePreview> certificates)
        {
            if (certificates != null && CertificateList != null)
            {
                certificates.ForEach(x =>
                {
                    if (!CertificateList.Any(y => y.VesselCertificateId == x.VesselCertificateId))
                    {
                        CertificateList.Add(new CommonVesselCertificatePreviewViewModel(NavigationContext, x));
                        if (!IsDirty)
                        {
                            AddIsDirty();
                            RaisCommandChanged();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Allows a wizard only while no finding is linked; otherwise it alerts the user. The
        /// wizard is opened in single-select mode and is told which findings were removed in this
        /// session.
        /// </summary>
        private void LinkFinding()
        {
            if (FindingList != null && FindingList.Any())
            {
                VMService.DialogService.Alert("Only one finding can be linked.");
            }
            else
            {

                if (SharedObject != null)
                {
                    // ParentId is set to this tab's ID, the same token under which the constructor
                    // registered AddFindings.
                    var commonObj = new CommonViewNavigationParameter
                    {
                        VesselId = _vesselId,
                        ParentId = ID,
                        ParentSourceId = SharedObject.DwoId,
                        IsSingleSelect = true,
                        PopupOrigin = "Defect Details",
                        DeletedFindingIds = _deletedFindingIds
                    };

                    VMService.ModuleNavigationService.Common.NavigateCommonLinkFindingWizardView(NavigationContext, commonObj);
                }
            }
        }

        /// <summary>
        /// No guard exists here on an existing certificate, so repeated links can leave several
        /// certificates in the list. Validate rejects more than one only when a COC is issued and
        /// the relevant class status changed.
        /// </summary>
        private void LinkCertificates()
        {
            if (SharedObject != null)
            {
                var commonObj = new CommonViewNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    IsSingleSelect = true
                };

                VMService.ModuleNavigationService.Common.NavigateCommonLinkCertificateDialogView(NavigationContext, commonObj);
            }
        }

        /// <summary>
        /// Any property change on DefectCOCDetails is forwarded to the parent callback, whatever
        /// the property's name.
        /// </summary>
        private void ActionListPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaisCommandChanged();
        }

        /// <summary>
        /// Single place that invokes Onchanged. Detail edits, attachment changes and the first link
        /// edit all go through it.
        /// </summary>
        private void RaisCommandChanged()
        {
            if (Onchanged != null)
            {
                Onchanged();
            }
        }

        private bool CanViewCommentHistory()
        {
            return (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId));
        }

        private void ViewCommentHistory()
        {
            // Opens the defect comment history for the current DwoId.
            VMService.ModuleNavigationService.DefectManager.NavigateToViewDefectCommentHistory(NavigationContext, SharedObject.DwoId);
        }

        private bool CanViewFlagHistory()
        {
            return (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId));
        }

        private void ViewFlagHistory()
        {
            // Calls the same navigation as ViewCommentHistory but with an extra true argument.
            VMService.ModuleNavigationService.DefectManager.NavigateToViewDefectCommentHistory(NavigationContext, SharedObject.DwoId, true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the defect finding details from service.
        /// </summary>
        /// <returns>A task.</returns>
        private async Task GetDefectFindingDetails(CancellationToken token)
        {
            // Without a saved work order ID there is nothing to load, and the empty list created
            // in SetupData stays in place.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                List<Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse> cocDetail = null;
                // Busy is added before the await and removed in finally, so the busy count stays
                // balanced on success, cancellation or any other exception.
                AddIsBusy();
                try
                {
                    cocDetail = await VMService.DataService.VesselPMSService.GetLinkedInspectionDefectCOCDetails(SharedObject.DwoId, _vesselId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // After a cancellation cocDetail is still null and the current list is left
                // untouched. Exceptions other than cancellation escape the task before this point.
                if (cocDetail != null)
                {
                    // Replaces the list object rather than merging into it, so any findings added
                    // before the load completes are no longer in FindingList afterwards.
                    FindingList = new SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel>(NavigationContext,
                        cocDetail.Select(x => new InspectionFindingDetailSearchResponseViewModel(x, NavigationContext) { VesselName = _vesselName }));
                }
            }
        }


        /// <summary>
        /// Gets the defect certificate details from service.
        /// </summary>
        /// <returns>A task.</returns>
        private async Task GetDefectCertificateDetails(CancellationToken token)
        {
            // Mirrors GetDefectFindingDetails for linked certificates, with the same busy,
            // cancellation and replace-the-list behaviour.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                List<CertificatePreview> cocDetail = null;
                AddIsBusy();
                try
                {
                    cocDetail = await VMService.DataService.VesselPMSService.GetLinkedCertificateDefectCOCDetails(SharedObject.DwoId, _vesselId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (cocDetail != null)
                {
                    CertificateList = new SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel>(NavigationContext,
                        cocDetail.Select(x => new CommonVesselCertificatePreviewViewModel(NavigationContext, x)));
                }
            }
        }

        /// <summary>
        /// Set up the attachments collection etc that require the current vessel id.
        /// </summary>
        private void SetupData(DefectWorkOrderViewModel sharedObject, UpdateDefectCOCDetailsResponseViewModel defectCocDetail)
        {
            // DefectCOCDetails must be assigned before DWC_ID is read on the next line.
            SharedObject = sharedObject;
            DefectCOCDetails = defectCocDetail;
            _dwcId = DefectCOCDetails.DWC_ID;
            // Empty lists exist from the start, so AddFindings, AddCertificates and LinkFinding
            // work before the service loads have returned.
            FindingList = new SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel>(NavigationContext);
            CertificateList = new SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel>(NavigationContext);
            // From here on, every change to the details object reaches the parent through
            // Onchanged.
            DefectCOCDetails.PropertyChanged += ActionListPropertyChanged;
            // The details object calls these delegates back, so clearing links when class approval
            // or the certificate requirement changes is handled by this tab.
            DefectCOCDetails.OnClassApprovalChanged = ClassApprovalChanged;
            DefectCOCDetails.OnCertificateRequiredChanged = CertificateRequiredChanged;
            DefectCOCDetails.CreateCOCValidations();
            // Attachments are keyed by this vessel and by the DWC_ID read above. A category must
            // be entered for each document, and Validate later inspects these items by category
            // type.
            Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                VesselId = _vesselId,
                SourceId = _dwcId,
                DocumentSubModule = SubModule.DefectCOC,
                Category = DocumentCategory.DefectJobs,
                EtxId = "GLAS00000181",
                IsCategoryInputRequired = true
            });

            // Attachment collection changes reach the parent through RaiseChanges and
            // RaisCommandChanged.
            Items.OnDocumentCollectionChanged += RaiseChanges;
            Items.Refresh();
            // Starts both loads concurrently. The constructor returns without waiting, and each
            // load replaces its list once it finishes.
            var data = Task.WhenAll(GetDefectFindingDetails(GetCurrentCancellationToken()), GetDefectCertificateDetails(GetCurrentCancellationToken()));
        }

        /// <summary>
        /// When class approval becomes required, linked findings are dropped. In every case the
        /// current requirement is broadcast under the "SetIsCocRequiredFlag" token, with null
        /// treated as false by the == true test.
        /// </summary>
        private void ClassApprovalChanged()
        {
            if (DefectCOCDetails.IsClassApprovalRequired == true)
            {
                if (FindingList != null && FindingList.Any())
                {
                    // Each finding's dirty state is cleared before the list is emptied. Their link
                    // entries are then marked deleted by SetSaveData because they are absent from
                    // the list.
                    FindingList.ToList().ForEach(x => x.ClearIsDirty());
                    FindingList.Clear();
                }
            }

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(DefectCOCDetails.IsClassApprovalRequired == true, "SetIsCocRequiredFlag");
        }

        /// <summary>
        /// When the relevant class status has changed, linked certificates are dropped in the same
        /// way findings are for class approval.
        /// </summary>
        private void CertificateRequiredChanged()
        {
            if (DefectCOCDetails.IsRelevantClassStatusChanged == true)
            {
                if (CertificateList != null && CertificateList.Any())
                {
                    CertificateList.ToList().ForEach(x => x.ClearIsDirty());
                    CertificateList.Clear();
                }
            }
        }

        private void RaiseChanges()
        {
            RaisCommandChanged();
        }

        /// <summary>
        /// One-way switch: a CocStatus equal to the CocRequired key turns the option on, and
        /// nothing in this class turns it off again.
        /// </summary>
        private void SetCocRequiredEnability()
        {
            if (!string.IsNullOrWhiteSpace(CocStatus) && CocStatus.Equals(DefectCocStatus.CocRequired.GetKeyValue()))
            {
                // Writes the backing field and raises the notification directly, so the public
                // IsEnableCocRequired setter is not used here.
                _isEnableCocRequired = true;
                RaisePropertyChanged(() => IsEnableCocRequired);
            }
        }

        /// <summary>
        /// Turns IsEnableFlagRequired on when FlagStatus equals the DefectCocStatus.CocRequired key
        /// value. As with the COC switch, nothing here turns it off.
        /// </summary>
        private void SetFlagRequiredEnability()
        {
            if (!string.IsNullOrWhiteSpace(FlagStatus) && FlagStatus.Equals(DefectCocStatus.CocRequired.GetKeyValue()))
            {
                IsEnableFlagRequired = true;
            }
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so one call can show several
        /// error alerts. For example, with a COC issued, two linked findings and no Class approval
        /// document, two alerts appear and the result is false.
        /// </summary>
        public override bool Validate()
        {
            // Starts out invalid when there are no details, and otherwise takes the details' own
            // validation result.
            bool isValid = (DefectCOCDetails != null && DefectCOCDetails.Validate());

            // A null FindingList passes this check, and so does a list with exactly one finding.
            if (DefectCOCDetails != null && DefectCOCDetails.IsCOCIssued == true && (FindingList != null && FindingList.Count() > 1))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Only one COC Finding can be linked.");
            }

            // Applies only when a COC is issued and the relevant class status changed. Then
            // exactly one certificate must be linked: zero shows the first alert and two or more
            // show the second.
            if (DefectCOCDetails != null && DefectCOCDetails.IsCOCIssued == true && DefectCOCDetails.IsRelevantClassStatusChanged == true
              && (CertificateList == null || !CertificateList.Any()))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Certificate must be linked.");
            }
            else if (DefectCOCDetails != null && DefectCOCDetails.IsCOCIssued == true && DefectCOCDetails.IsRelevantClassStatusChanged == true
              && (CertificateList != null && CertificateList.Count() > 1))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Only one Certificate can be linked.");
            }

            // An issued COC needs at least one non-deleted attachment of the CocApproval category.
            // The expiry-date rule below is checked only when this one passes.
            if (DefectCOCDetails != null && DefectCOCDetails.IsCOCIssued == true && (Items == null || !Items.Any(x => !x.IsDeleted && x.DctId == DocumentCategoryType.CocApproval.GetKeyValue())))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} approval document required.", "Class"));
            }
            else if (DefectCOCDetails != null && DefectCOCDetails.ExpiryDateChanged && (Items == null || !Items.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.DatId) && x.DctId == DocumentCategoryType.CocApproval.GetKeyValue()).Any()))
            {
                // A changed Class expiry date needs a non-deleted CocApproval attachment whose
                // DatId is blank, so older approval documents that have a DatId do not satisfy
                // this rule.
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("At least one attachment is required on {0} expiry date change.", "Class"));
            }

            // Same pair of rules for the flag side, using the CoeApproval category, IsCOEIssued
            // and FlagExpiryDateChanged.
            if (DefectCOCDetails != null && DefectCOCDetails.IsCOEIssued == true && (Items == null || !Items.Any(x => !x.IsDeleted && x.DctId == DocumentCategoryType.CoeApproval.GetKeyValue())))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} approval document required.", "Flag"));
            }
            else if (DefectCOCDetails != null && DefectCOCDetails.FlagExpiryDateChanged && (Items == null ||
              !Items.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.DatId) && x.DctId == DocumentCategoryType.CoeApproval.GetKeyValue()).Any()))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("At least one attachment is required on {0} expiry date change.", "Flag"));
            }

            // The non-short-circuit & makes base.Validate run even when this tab has already
            // failed. The combined result is stored in IsTabValid and also returned.
            return IsTabValid = (base.Validate() & isValid);
        }

        public override void Refresh(object parameter)
        {

        }

        /// <summary>
        /// Reconciles the in-memory lists into the entity's LinkDetailList. It does nothing when
        /// the details or entity are null, and creates the list when it is missing.
        /// </summary>
        public void SetSaveData()
        {
            if (DefectCOCDetails != null && DefectCOCDetails.Entity != null)
            {
                if (DefectCOCDetails.Entity.LinkDetailList == null)
                {
                    DefectCOCDetails.Entity.LinkDetailList = new List<VesModuleAssociationDetail>();
                }

                // Each existing finding link is marked deleted exactly when its SourceId is not in
                // FindingList, and active otherwise. With links F1, F2 and a list of F2, F3, F1
                // becomes deleted, F2 becomes active, and F3 is added below.
                DefectCOCDetails.Entity.LinkDetailList.Where(y => y.AssociationTypeId == VesselModuleAssociationType.Finding.GetKeyValue()).ToList().ForEach(x => x.IsDeleted
                = (FindingList == null || !FindingList.Any(f => f.FindingId == x.SourceId)));

                // Same rule for certificate links, matched on VesselCertificateId. A null
                // CertificateList marks every certificate link deleted.
                DefectCOCDetails.Entity.LinkDetailList.Where(y => y.AssociationTypeId == VesselModuleAssociationType.Certificate.GetKeyValue()).ToList().ForEach(x => x.IsDeleted
                  = (CertificateList == null || !CertificateList.Any(f => f.VesselCertificateId == x.SourceId)));

                // New entries are added only after the marking pass and only for IDs with no
                // existing entry of that association type, so running this twice does not
                // duplicate links.
                if (FindingList != null && FindingList.Any())
                {
                    FindingList.ToList().ForEach(x =>
                    {
                        if (!DefectCOCDetails.Entity.LinkDetailList.Any(d => d.SourceId == x.FindingId && d.AssociationTypeId == VesselModuleAssociationType.Finding.GetKeyValue()))
                        {
                            DefectCOCDetails.Entity.LinkDetailList.Add(new VesModuleAssociationDetail()
                            {
                                AssociationTypeId = VesselModuleAssociationType.Finding.GetKeyValue(),
                                RelatedId = DefectCOCDetails.DwoId,
                                SourceId = x.FindingId,
                                VesId = _vesselId,
                            });
                        }
                    });
                }

                if (CertificateList != null && CertificateList.Any())
                {
                    CertificateList.ToList().ForEach(x =>
                    {
                        if (!DefectCOCDetails.Entity.LinkDetailList.Any(d => d.SourceId == x.VesselCertificateId && d.AssociationTypeId == VesselModuleAssociationType.Certificate.GetKeyValue()))
                        {
                            // New links point from the work order's DwoId to the certificate and
                            // carry this tab's vessel ID.
                            DefectCOCDetails.Entity.LinkDetailList.Add(new VesModuleAssociationDetail()
                            {
                                AssociationTypeId = VesselModuleAssociationType.Certificate.GetKeyValue(),
                                RelatedId = DefectCOCDetails.DwoId,
                                SourceId = x.VesselCertificateId,
                                VesId = _vesselId,
                            });
                        }
                    });
                }
            }
        }
        #endregion

        #region Clean-up

        /// <summary>
        /// Cleanup releases everything this tab registered or created: messenger handlers, the
        /// parent callback, child view models, the deleted-ID list, dirty flags and the cached
        /// commands. It then defers to the base type.
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters with the same type, token and handler used at registration, so messages
            // sent under this ID no longer reach the tab.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<List<Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse>>(
           this, ID, AddFindings);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<List<DataServices.Shared.Contracts.Common.CertificatePreview>>(
            this, ID, AddCertificates);

            // Once this is null, RaisCommandChanged does nothing, so late events from child
            // objects no longer reach the parent.
            if (Onchanged != null)
            {
                Onchanged = null;
            }

            if (DefectCOCDetails != null)
            {
                DefectCOCDetails.Cleanup();
                DefectCOCDetails = null;
            }

            if (FindingList != null)
            {
                FindingList.Cleanup();
                FindingList = null;
            }

            if (CertificateList != null)
            {
                CertificateList.Cleanup();
                CertificateList = null;
            }

            if (_deletedFindingIds != null)
            {
                _deletedFindingIds.Clear();
                _deletedFindingIds = null;
            }

            // Clears dirty state on this context and on its parent, if there is one.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            // Setting these to null makes any later command access build a new RelayCommand
            // instead of reusing the old instance.
            _viewCommentHistoryCommand = null;
            _linkFindingsCommand = null;
            _linkCertificatesCommand = null;
            _viewFindingCommand = null;
            _deleteFindingCommand = null;
            _viewCertificateCommand = null;
            _deleteCertificateCommand = null;
            _viewFlagHistoryCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
