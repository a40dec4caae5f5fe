/*
 * Backs a vessel-management detail screen: it holds the selected management record and loads two
 * document lists for it, joining documents under the Owners sub-module and leaving documents under
 * the Managers sub-module. The constructor calls RefreshManagementDetails, which builds both
 * DocumentDetailCollectionViewModel instances and refreshes them. When the leaving list's refresh
 * completes, the leaving document categories are fetched, and after that the joining categories.
 * Each category list keeps only the categories whose comma-separated SearchTag contains the
 * selected management type id. Commands open the attachment dialog for either list, open the
 * guidelines document or navigate to company details, and Cleanup tears down every child view
 * model and command it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using CommonEnums = EvraTo.Framework.Resource.CommonEnums;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementGeneralDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Copied once from the selected detail in the constructor and left null when no detail is
        /// given; every attachment parameter set and the company-details navigation read this copy.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Only stored here and null-checked in NavigateToManageFleet.
        /// </summary>
        private VesselManagementTypeDetailViewModel _managementSummarySelectedItem;
        private DocumentDetailCollectionViewModel _leavingDocumentsItems;
        private SpecialisedObservableCollection<SubModuleCategoryDetail> _documentJoiningCategoryTypes;
        private SpecialisedObservableCollection<SubModuleCategoryDetail> _documentLeavingCategoryTypes;
        private DocumentDetailCollectionViewModel _items;
        private VesselManagementDetailViewModel _selectedVesselManagementDetail;
        private bool _isVisibleAttachements;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;

        /// <summary>
        /// Replaced with a new collection each time InitialiseLeavingDocsItems runs; its
        /// OnRefreshComplete drives the category loading chain.
        /// </summary>
        public DocumentDetailCollectionViewModel LeavingDocumentsItems
        {
            get { return _leavingDocumentsItems; }
            set { Set(() => LeavingDocumentsItems, ref _leavingDocumentsItems, value); }
        }
        /// <summary>
        /// After a load these are never null: a failed, cancelled, empty or unmatched fetch yields
        /// an empty collection.
        /// </summary>
        public SpecialisedObservableCollection<SubModuleCategoryDetail> DocumentJoiningCategoryTypes
        {
            get { return _documentJoiningCategoryTypes; }
            set { Set(() => DocumentJoiningCategoryTypes, ref _documentJoiningCategoryTypes, value); }
        }
        public SpecialisedObservableCollection<SubModuleCategoryDetail> DocumentLeavingCategoryTypes
        {
            get { return _documentLeavingCategoryTypes; }
            set { Set(() => DocumentLeavingCategoryTypes, ref _documentLeavingCategoryTypes, value); }
        }

        /// <summary>
        /// Joining documents, requested under SubModule.Owners with DocumentCategory.Joining.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        public VesselManagementDetailViewModel SelectedVesselManagementDetail
        {
            get { return _selectedVesselManagementDetail; }
            set { Set(() => SelectedVesselManagementDetail, ref _selectedVesselManagementDetail, value); }
        }
        public bool IsVisibleAttachments
        {
            get { return _isVisibleAttachements; }
            set { Set(() => IsVisibleAttachments, ref _isVisibleAttachements, value); }
        }
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateManagementDetailsCommand;
        /// <summary>
        /// Commands are created lazily on first read; Cleanup nulls the backing fields, so a later
        /// read builds a fresh command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateManagementDetailsCommand
        {
            get
            {
                return _navigateManagementDetailsCommand ?? (_navigateManagementDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateManagementGuidelines));
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _viewJoiningDocsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewJoiningDocsCommand
        {
            get
            {
                // CanViewJoiningDocs enables the command only while Items holds at least one
                // document.
                return _viewJoiningDocsCommand ?? (_viewJoiningDocsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewJoiningDocs, CanViewJoiningDocs));
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _viewLeavingDocsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewLeavingDocsCommand
        {
            get
            {
                return _viewLeavingDocsCommand ?? (_viewLeavingDocsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewLeavingDocs, CanViewLeavingDocs));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateComapnyDetailsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateCompanyDetailsCommand
        {
            get
            {
                return _navigateComapnyDetailsCommand ?? (_navigateComapnyDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateCompanyDetails));
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _manageFleetCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ManageFleetCommand
        {
            get
            {
                return _manageFleetCommand ?? (_manageFleetCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToManageFleet));
            }
        }
        /// <summary>
        /// The selection must be assigned before RefreshManagementDetails, because
        /// GetAttachmentParameters reads VesselManagementId and _vesselId while the document
        /// collections are built.
        /// </summary>
        public ManagementGeneralDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail, VesselManagementTypeDetailViewModel managementSummarySelectedItem, bool isVisibleAttachments) : base(navigationContext)
        {
            SelectedVesselManagementDetail = selectedVesselManagementDetail;
            _managementSummarySelectedItem = managementSummarySelectedItem;
            IsVisibleAttachments = isVisibleAttachments;
            if (_selectedVesselManagementDetail != null)
            {
                _vesselId = _selectedVesselManagementDetail.VesselId;
            }
            // Starts the document loads right away, so building this view model triggers service
            // calls.
            RefreshManagementDetails();
        }

        /// <summary>
        /// Rebuilds both document collections from scratch; this is the public entry point for
        /// reloading.
        /// </summary>
        public void RefreshManagementDetails()
        {
            InitialiseDocuments();
        }
        /// <summary>
        /// Builds the guidance document view model only on the first call; later calls leave the
        /// existing instance as it is. SourceId and DctId both take the key of
        /// DocumentCategoryType.Manager.
        /// </summary>
        private void NavigateManagementGuidelines()
        {
            if (GuidanceDocumentDetail == null)
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.VesselManagement,
                    Category = DocumentCategory.ManagerGuidelines,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.Manager),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Manager),
                    EtxId = "GLAS00000129"
                });
        }

        #region Documents
        private void InitialiseDocuments()
        {
            // The joining list is built first and subscribes to its own refresh; the leaving list
            // is then built directly, so it exists before the joining refresh finishes.
            InitialiseItems();
            InitialiseLeavingDocsItems();
        }
        private void InitialiseItems()
        {
            Items = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(SubModule.Owners, DocumentCategory.Joining));
            // The collection is assigned to Items before Refresh, so bindings see the new instance
            // while it is loading.
            Items.Refresh();
            // When the joining refresh completes, the leaving collection is replaced by a newly
            // built and refreshed one.
            Items.OnRefreshComplete += InitialiseLeavingDocsItems;
        }
        private void InitialiseLeavingDocsItems()
        {

            LeavingDocumentsItems = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(SubModule.Managers, DocumentCategory.Leaving));

            LeavingDocumentsItems.Refresh(); 
            // The category fetch is wired to the leaving list's refresh, so category objects are
            // created against the collection that has just loaded.
            LeavingDocumentsItems.OnRefreshComplete += GetLeavingAttachmentCategoryTypes;
        }

        private void GetJoiningAttachmentCategoryTypes()
        {
            // Starts the async load without awaiting it; only OperationCanceledException is caught
            // inside, so any other exception stays on the discarded task.
            Task task = GetJoiningAttachmentCategoryTypesAsync();
        }
        private async Task GetJoiningAttachmentCategoryTypesAsync()
        {
            List<SubModuleCategory> categories = null;
            var token = GetCurrentCancellationToken();
            var request = new SubModuleCategoryRequest
            {
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.Owners),
            };
            // AddIsBusy and the RemoveIsBusy in finally are paired, so the busy state is cleared
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                // On cancellation categories stays null and the method falls through to the
                // empty-collection branch.
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The filter needs a management type id; when there is no selected detail or its type
            // id is blank, the list is empty even if categories were returned.
            if (categories != null && categories.Any() && SelectedVesselManagementDetail != null &&!string.IsNullOrWhiteSpace(SelectedVesselManagementDetail.VesselManagementTypeId))
            {
                // SearchTag is split on commas and compared exactly: with type id "3", a tag of
                // "1,3" matches but "13" does not, and " 3" with a leading space does not match
                // either, because no trimming is done.
                var tempJoining = categories.Where(x => !string.IsNullOrWhiteSpace(x.SearchTag) && x.SearchTag.Split(',').Contains(SelectedVesselManagementDetail.VesselManagementTypeId)).ToList();
                // Each joining category wraps the joining collection Items, so actions on a
                // category apply to that list.
                DocumentJoiningCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(NavigationContext, tempJoining.ToList().Select(x => new SubModuleCategoryDetail(Items, x, NavigationContext)));
            }
            else
            {
                DocumentJoiningCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(NavigationContext);
            }
        }
        private void GetLeavingAttachmentCategoryTypes()
        {
            Task task = GetLeavingAttachmentCategoryTypesAsync();
        }
        private async Task GetLeavingAttachmentCategoryTypesAsync()
        {
            List<SubModuleCategory> categories = null;
            var request = new SubModuleCategoryRequest
            {
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.Managers),
            };
            // This method takes the current token without releasing the previous one first, unlike
            // the purchasing-profile load.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (categories != null && categories.Any() && SelectedVesselManagementDetail != null && !string.IsNullOrWhiteSpace(SelectedVesselManagementDetail.VesselManagementTypeId))
            {
                var tempLeaving = categories.Where(x => !string.IsNullOrWhiteSpace(x.SearchTag) && x.SearchTag.Split(',').Contains(SelectedVesselManagementDetail.VesselManagementTypeId)).ToList();
                // Leaving categories wrap LeavingDocumentsItems, the collection whose refresh
                // started this load.
                DocumentLeavingCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(NavigationContext, tempLeaving.Select(x => new SubModuleCategoryDetail(LeavingDocumentsItems, x, NavigationContext)));
            }
            else
            {
                DocumentLeavingCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(NavigationContext);
            }
            // The joining categories are loaded only after the leaving fetch has ended, whether it
            // succeeded, returned nothing or was cancelled, so the two category requests run one
            // after the other.
            GetJoiningAttachmentCategoryTypes();
        }
        /// <summary>
        /// Builds the parameters for both inline document lists: audit logging and inline editing
        /// on, no final save, and one security id shared by add, edit and delete. SourceId is null
        /// when no management detail is selected.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(SubModule module, DocumentCategory category)
        {
            return new AttachmentParameters
            {
                IsAuditLog = true,
                DocumentSubModule = module,
                Category = category,
                IsFinalSave = false,
                AddAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                EditAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                DeleteAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                ViewAttachmentSecurityId = "4093A581-F7BB-469F-A5CD-2A7035A6062E",
                ShowApplicableToOffice = false,
                IsInlineEditing = true,
                SourceId = SelectedVesselManagementDetail?.VesselManagementId,
                ModuleName = "Vessel",
                CanViewFunc = CanView,
                VesselId = _vesselId
            };
        }
        private bool CanView(object arg)
        {
            // Gives every item the same permission result for the "Vessel" module key; the
            // argument is ignored.
            return VMService.ModuleService.GetSecurityKey("Vessel", "4093A581-F7BB-469F-A5CD-2A7035A6062E").Permission;
        }
        private bool CanViewJoiningDocs()
        {
            // Reads the backing field, so after Cleanup has nulled it the command reports that it
            // cannot execute.
            return _items != null && _items.Any();
        }
        /// <summary>
        /// Opens the shared attachments dialog over the already loaded joining list, without a
        /// delete button; ParentId is this view model's ID.
        /// </summary>
        private void ViewJoiningDocs()
        {
            ViewDocumentsParameters parameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _items,
                HasDeleteButton = false,
                AttachmentsParameters = GetJoiningAttachmentParameters(),
                HasPreloadedAttachments = _items != null && _items.Any(),
                ParentId = ID,
                SourceId = SelectedVesselManagementDetail?.VesselManagementId
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }
        /// <summary>
        /// Unlike GetAttachmentParameters, these dialog parameters set IsFinalSave and carry no
        /// security ids, audit or inline-editing flags.
        /// </summary>
        private AttachmentParameters GetJoiningAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = true,
                DocumentSubModule = SubModule.Owners,
                Category = DocumentCategory.Joining,
                SourceId = SelectedVesselManagementDetail?.VesselManagementId,
                VesselId = _vesselId
            };
        }

        private bool CanViewLeavingDocs()
        {
            return _leavingDocumentsItems != null && _leavingDocumentsItems.Any();
        }
        /// <summary>
        /// Mirrors ViewJoiningDocs for the leaving list and the Managers sub-module.
        /// </summary>
        private void ViewLeavingDocs()
        {
            ViewDocumentsParameters parameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _leavingDocumentsItems,
                HasDeleteButton = false,
                AttachmentsParameters = GetLeavingAttachmentParameters(),
                HasPreloadedAttachments = _leavingDocumentsItems != null && _leavingDocumentsItems.Any(),
                ParentId = ID,
                SourceId = SelectedVesselManagementDetail?.VesselManagementId
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }
        private AttachmentParameters GetLeavingAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = true,
                DocumentSubModule = SubModule.Managers,
                Category = DocumentCategory.Leaving,
                SourceId = SelectedVesselManagementDetail?.VesselManagementId,
                VesselId = _vesselId
            };
        }
        #endregion


        private void NavigateCompanyDetails()
        {
            // Does nothing without a selection; the vessel id passed on is the one copied at
            // construction.
            if (SelectedVesselManagementDetail != null)
            {
                VMService.ModuleNavigationService.Vessel.NavigateVesselManagementCompanyDetailsView(NavigationContext, _vesselId, SelectedVesselManagementDetail.VesselManagementId);
            }
        }

        private void NavigateToManageFleet()
        {
            if (SelectedVesselManagementDetail != null && !string.IsNullOrWhiteSpace(SelectedVesselManagementDetail.VesselId))
            {
                if (_managementSummarySelectedItem != null)
                {
                }
            }
        }

        public override void Cleanup()
        {
            // Each child view model is cleaned up before its reference is dropped. These fields
            // are written directly, so no property-change notification is raised for them.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            if (_leavingDocumentsItems != null)
            {
                _leavingDocumentsItems.Cleanup();
                _leavingDocumentsItems = null;
            }
            if (_documentJoiningCategoryTypes != null)
            {
                // The category collections are emptied and dropped; their SubModuleCategoryDetail
                // items are not cleaned up one by one here.
                _documentJoiningCategoryTypes.Clear();
                _documentJoiningCategoryTypes = null;
            }
            if (_documentLeavingCategoryTypes != null)
            {
                _documentLeavingCategoryTypes.Clear();
                _documentLeavingCategoryTypes = null;
            }
            if (_selectedVesselManagementDetail != null)
            {
                _selectedVesselManagementDetail.Cleanup();
                _selectedVesselManagementDetail = null;
            }

            if (_viewJoiningDocsCommand != null)
            {
                // Dropping the cached commands means the lazy getters would build new RelayCommand
                // instances if the view reads them again.
                _viewJoiningDocsCommand = null;
            }
            if (_viewLeavingDocsCommand != null)
            {
                _viewLeavingDocsCommand = null;
            }
            if (_navigateManagementDetailsCommand != null)
            {
                _navigateManagementDetailsCommand = null;
            }
            if (_navigateComapnyDetailsCommand != null)
            {
                _navigateComapnyDetailsCommand = null;
            }
            if (_manageFleetCommand != null)
            {
                _manageFleetCommand = null;
            }
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                // Assigned through the property, unlike the fields above, so a change notification
                // is raised for GuidanceDocumentDetail.
                GuidanceDocumentDetail = null;
            }

            base.Cleanup();
        }
    }

}
