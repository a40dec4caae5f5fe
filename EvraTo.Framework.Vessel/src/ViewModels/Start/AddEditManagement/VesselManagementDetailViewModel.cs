/*
 * Drives the management-details tab of a vessel management record: it reads user rights, loads
 * lookups and owner data, and tracks joining and leaving documents that may be required before
 * management dates can be saved. Refresh wires the record in Parameter to change handlers, builds
 * the two attachment collections, and starts GetInitialDetails. GetInitialDetails loads management
 * types, current owner details, currencies, countries and invoice types at the same time under one
 * cancellation token. When each attachment collection finishes refreshing, its required document
 * categories are fetched, filtered by the record's management office type and compared with the
 * attached documents to set IsJoiningDocsAttached and IsLeavingDocsAttached. Validate reads those
 * flags, and the owning screen calls UploadAttachments after saving so documents get the saved
 * record's ids. Cleanup detaches handlers, the messenger registration and cached lists.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using CompanyDetails = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// Parameter holds the management record being edited; this tab layers rights, lookups, owner
    /// copying and the two document collections on top of it.
    /// </summary>
    public class VesselManagementDetailViewModel : TabItemViewModel<VesselManagementDetailsViewModel>
    {
        /// <summary>
        /// Callback raised whenever either document collection changes; it is also handed to both
        /// collections when they are created, so it should be assigned before the first Refresh.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Cut-off date from global settings: start or end dates on or after it need the matching
        /// documents. It stays at DateTime.MinValue when settings are missing, which makes every
        /// date subject to the check.
        /// </summary>
        private DateTime _validationDate;
        /// <summary>
        /// Unfiltered category lists as returned by the service, kept so
        /// OnManagementOfficeTypeIdChanged can re-filter them whenever the office type changes
        /// without another call.
        /// </summary>
        private List<SubModuleCategory> _documentJoiningCategoryTypesTemp;
        private List<SubModuleCategory> _documentLeavingCategoryTypesTemp;
        private bool _hasElevatedAccess;
        private DocumentDetailCollectionViewModel _items;
        private bool _hasClientDetailsRights;
        private bool _hasDetailsRights;
        private VesselManagementDetailResponseViewModel _copyOwnerDetail;
        private List<VesselManagementTypeViewModel> _managementTypes;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _countries;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _currencies;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _invoiceTypes;
        private bool _showEffectiveGroupClientLookup;
        private string _managementTypesApplicableForGeneratingCompany;
        private bool _hasProcEndDateRights;
        private bool _hasAddEditEstStartEndMgmtDateRights;
        private DocumentDetailCollectionViewModel _leavingDocumentsItems;
        private SpecialisedObservableCollection<SubModuleCategoryDetail> _documentJoiningCategoryTypes;
        private SpecialisedObservableCollection<SubModuleCategoryDetail> _documentLeavingCategoryTypes;
        /// <summary>
        /// Record id captured at Refresh and used by the document viewers; it is not updated when
        /// UploadAttachments receives a new id.
        /// </summary>
        private string _vesselManagementId;
        private bool _isJoiningDocsAttached;
        private bool _isLeavingDocsAttached;
        private bool _isVisibleAttachments;

        private RelayCommand _copyOwnerDetailCommand;
        private RelayCommand _navigateManagementDetailsCommand;
        private RelayCommand _viewJoiningDocsCommand;
        private RelayCommand _viewLeavingDocsCommand;

        #region Properties
        /// <summary>
        /// Read from the module's security keys on every get, so it reflects the current rights
        /// rather than a value cached at construction.
        /// </summary>
        public bool CanEditAttachment
        {
            get
            {
                return VMService.ModuleService.GetSecurityKey("Vessel",
                    "633F1FFD-FAA6-4163-A9F9-80043C364BA6").Permission;
            }
        }

        public bool HasElevatedAccess
        {
            get
            {
                return _hasElevatedAccess;
            }
            set
            {
                Set(() => HasElevatedAccess, ref _hasElevatedAccess, value);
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

        public bool HasClientDetailsRights
        {
            get
            {
                return _hasClientDetailsRights;
            }
            set
            {
                Set(() => HasClientDetailsRights, ref _hasClientDetailsRights, value);
            }
        }

        /// <summary>
        /// Name is used as it stands; bindings and the code below rely on this spelling.
        /// </summary>
        public bool HasDetialsRights
        {
            get
            {
                return _hasDetailsRights;
            }
            set
            {
                Set(() => HasDetialsRights, ref _hasDetailsRights, value);
            }
        }

        public VesselManagementDetailResponseViewModel CopyOwnerDetail
        {
            get
            {
                return _copyOwnerDetail;
            }
            set
            {
                Set(() => CopyOwnerDetail, ref _copyOwnerDetail, value);
            }
        }

        public List<VesselManagementTypeViewModel> ManagementTypes
        {
            get
            {
                return _managementTypes;
            }
            set
            {
                Set(() => ManagementTypes, ref _managementTypes, value);
            }
        }

        public List<Lookup> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }

        public List<Lookup> Currencies
        {
            get
            {
                return _currencies;
            }
            set
            {
                Set(() => Currencies, ref _currencies, value);
            }
        }

        public List<Lookup> InvoiceTypes
        {
            get
            {
                return _invoiceTypes;
            }
            set
            {
                Set(() => InvoiceTypes, ref _invoiceTypes, value);
            }
        }

        /// <summary>
        /// No setter: CheckSecurityControls writes the field and raises the change itself.
        /// </summary>
        public bool ShowEffectiveGroupClientLookup
        {
            get
            {
                return _showEffectiveGroupClientLookup;
            }
        }

        /// <summary>
        /// Comma-separated names of the management types flagged ApplicableForGeneratingCompany, or
        /// empty; built in GetVesselManagementTypes, which raises the change manually.
        /// </summary>
        public string ManagementTypesApplicableForGeneratingCompany
        {
            get
            {
                return _managementTypesApplicableForGeneratingCompany;
            }
        }

        public bool HasProcEndDateRights
        {
            get
            {
                return _hasProcEndDateRights;
            }
            set
            {
                Set(() => HasProcEndDateRights, ref _hasProcEndDateRights, value);
            }
        }

        public bool HasAddEditEstStartEndMgmtDateRights
        {
            get
            {
                return _hasAddEditEstStartEndMgmtDateRights;
            }
            set
            {
                Set(() => HasAddEditEstStartEndMgmtDateRights, ref _hasAddEditEstStartEndMgmtDateRights, value);
            }
        }

        public DocumentDetailCollectionViewModel LeavingDocumentsItems
        {
            get
            {
                return _leavingDocumentsItems;
            }
            set
            {
                Set(() => LeavingDocumentsItems, ref _leavingDocumentsItems, value);
            }
        }

        public SpecialisedObservableCollection<SubModuleCategoryDetail> DocumentJoiningCategoryTypes
        {
            get
            {
                return _documentJoiningCategoryTypes;
            }
            set
            {
                Set(() => DocumentJoiningCategoryTypes, ref _documentJoiningCategoryTypes, value);
            }
        }

        public SpecialisedObservableCollection<SubModuleCategoryDetail> DocumentLeavingCategoryTypes
        {
            get
            {
                return _documentLeavingCategoryTypes;
            }
            set
            {
                Set(() => DocumentLeavingCategoryTypes, ref _documentLeavingCategoryTypes, value);
            }
        }

        public bool IsJoiningDocsAttached
        {
            get
            {
                return _isJoiningDocsAttached;
            }
            set
            {
                Set(() => IsJoiningDocsAttached, ref _isJoiningDocsAttached, value);
            }
        }

        public bool IsLeavingDocsAttached
        {
            get
            {
                return _isLeavingDocsAttached;
            }
            set
            {
                Set(() => IsLeavingDocsAttached, ref _isLeavingDocsAttached, value);
            }
        }

        public bool IsVisibleAttachments
        {
            get
            {
                return _isVisibleAttachments;
            }
            set
            {
                Set(() => IsVisibleAttachments, ref _isVisibleAttachments, value);
            }
        }

        /// <summary>
        /// Created lazily on first access; CanCopy allows copying only for a record without an id,
        /// so only while adding.
        /// </summary>
        public RelayCommand CopyOwnerDetailCommand
        {
            get
            {
                return _copyOwnerDetailCommand ?? (_copyOwnerDetailCommand = new RelayCommand(CopyOwnerDetails, CanCopy));
            }
        }

        public RelayCommand NavigateManagementDetailsCommand
        {
            get
            {
                return _navigateManagementDetailsCommand ?? (_navigateManagementDetailsCommand = new RelayCommand(NavigateManagementGuidelines));
            }
        }

        /// <summary>
        /// Created lazily; Cleanup nulls the field, so a later access would build a fresh command.
        /// </summary>
        public RelayCommand ViewJoiningDocsCommand
        {
            get
            {
                return _viewJoiningDocsCommand ?? (_viewJoiningDocsCommand =
                    new RelayCommand(ViewJoiningDocs, CanViewJoiningDocs));
            }
        }

        public RelayCommand ViewLeavingDocsCommand
        {
            get
            {
                return _viewLeavingDocsCommand ?? (_viewLeavingDocsCommand =
                    new RelayCommand(ViewLeavingDocs, CanViewLeavingDocs));
            }
        }

        #endregion

        /// <summary>
        /// Reads the base rights from security keys at construction; GetVesselManagementTypes later
        /// narrows them further once the office type's elevated-access rule is known.
        /// </summary>
        public VesselManagementDetailViewModel(INavigationContext context)
            : base(context, "MANAGEMENT DETAILS", true, true)
        {
            HasClientDetailsRights = VMService.ModuleService.GetSecurityKey("Vessel",
                "980E4518-4355-4CF6-AEEB-2B8DCC556131").Permission;
            HasDetialsRights = VMService.ModuleService.GetSecurityKey("Vessel",
                "AF2768F1-F89E-4C55-8DD4-8705EE660B98").Permission;
            // Procurement end date rights need both their own key and the general details right,
            // so a user without details rights never gets them.
            HasProcEndDateRights = HasDetialsRights && VMService.ModuleService.GetSecurityKey("Vessel",
                "676B4C48-9A7B-42E0-9D2F-91FC9514EC73").Permission;
            HasAddEditEstStartEndMgmtDateRights = VMService.ModuleService.GetSecurityKey("Vessel",
                "4D0C3F4E-7B55-47D6-85D8-2688C2CF4B42").Permission;

            // registering default messages
            Messenger.Default.Register<bool>(this, ID + "CopyOwnerDetails", CopyOwnerDet);

            // Guards against a missing module service or settings; in that case the cut-off keeps
            // its default value.
            if (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null)
            {
                _validationDate = VMService.ModuleService.GlobalSettings.VesselManagementDate;
            }
        }

        /// <summary>
        /// Used only by the designer; outside design mode it builds the base tab and leaves
        /// everything else unset.
        /// </summary>
        public VesselManagementDetailViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MANAGEMENT DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                _showEffectiveGroupClientLookup = true;
                ManagementTypes = new List<VesselManagementTypeViewModel>()
                {
                    new VesselManagementTypeViewModel(new VesselManagementType()
                    {
                        ManagementTypeId = "GLAS00000001",
                        ManagementType = "Full Management",
                        ApplicableForGeneratingCompany = false
                    }, NavigationContext)
                };
                var managementDetails = new VesselManagementDetails()
                {
                    VesselManagementId = "GLAS00000001",
                    ManagementOfficeTypeId = "GLAS00000001",
                    VesselName = "SAMPLE VESSEL",
                    EstimatedStartDate = DateTime.Now.Date,
                    EstimatedEndDate = DateTime.Now.Date.AddMonths(12),
                    ProcurementStartDate = DateTime.Now.Date,
                    ProcurementEndDate = DateTime.Now.Date.AddMonths(12),
                    ManagementStartDate = DateTime.Now.Date,
                    ManagementEndDate = DateTime.Now.Date.AddMonths(12),
                    VesselOwner = new CompanySearchResponse()
                    {
                        CompanyName = "Sample Owner International",
                        CompanyId = "GLAS00063630",
                        Address = "1 Example Street, 2nd Floor  1000 Sampletown",
                        CountryId = "DNK",
                        Country = "Denmark"
                    },
                    BeneficiaryOwner = new CompanySearchResponse()
                    {
                        CompanyName = "Sample Owner Regional Ltd.",
                        CompanyId = "GLAX00058463",
                        Address = "Example House 4th Floor 20 Sample Street",
                        CountryId = "BMU",
                        Country = "Bermuda"
                    },
                    RegisteredOwner = new CompanySearchResponse()
                    {
                        CompanyName = "Sample Owner Regional Ltd.",
                        CompanyId = "GLAX00058463",
                        Address = "Example House 4th Floor 20 Sample Street",
                        CountryId = "BMU",
                        Country = "Bermuda"
                    },
                    GroupEffectiveClient = new CompanySearchResponse()
                    {
                        CompanyName = "Sample Owner International",
                        CompanyId = "GLAS00063630",
                        Address = "1 Example Street, 2nd Floor  1000 Sampletown",
                        CountryId = "DNK",
                        Country = "Denmark"
                    }
                };
                Parameter = new VesselManagementDetailsViewModel(managementDetails, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                Items = new DocumentDetailCollectionViewModel();
                LeavingDocumentsItems = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Must run after Parameter is set: it registers the validated properties, attaches
        /// handlers and callbacks, builds both attachment collections and then starts the async
        /// load without awaiting it.
        /// </summary>
        public override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            if (Parameter != null)
            {
                PropertiesToValidate.Add(ObservableObject.GetPropertyName(() => Parameter.ManagementOfficeTypeId));
                PropertiesToValidate.Add(ObservableObject.GetPropertyName(() => Parameter.VesselName));
                PropertiesToValidate.Add(ObservableObject.GetPropertyName(() => Parameter.ManagementStartDate));

                // Every change on the record re-evaluates IsTabValid; Cleanup removes these
                // handlers again.
                Parameter.PropertyChanged += Parameter_PropertyChanged;
                if (Parameter.ManagementCompanyDetail != null)
                {
                    Parameter.ManagementCompanyDetail.PropertyChanged += ManagementCompanyDetail_PropertyChanged;
                }
                // Lets the record call back here when the management end date or office type
                // changes, so procurement end date defaulting and document filtering follow user
                // edits.
                Parameter.OnManagementEndDateChangedAction = ManagementEndDateChanged;
                Parameter.OnManagementOfficeTypeIdChangedAction = OnManagementOfficeTypeIdChanged;

                _vesselManagementId = Parameter.VesselManagementId;
            }

            // Reset before loading: GetVesselManagementTypes may lower it if the office type needs
            // elevated access.
            HasElevatedAccess = true;

            IsVisibleAttachments = VMService.ModuleService.GlobalSettings.VesselManagementJoiningAndLeavingDocument;

            // Joining collection first, then leaving; each triggers its own category load when its
            // refresh completes.
            InitialiseItems();
            InitialiseLeavingDocsItems();

            CheckSecurityControls();

            // Fire and forget: the task is stored in a local only, so Refresh returns before the
            // lookups and owner details arrive.
            var task = GetInitialDetails();
        }

        /// <summary>
        /// Combines three checks into IsTabValid. Example: cut-off 1 Jan, start date 5 Mar, joining
        /// categories X and Y required but only X attached, attachments visible and the office
        /// requires documents; IsJoiningDocsAttached is false, so the tab is invalid, the
        /// start-date document area is shown and an error is raised.
        /// </summary>
        public override bool Validate()
        {
            bool isValidTab = true;

            // Documents are only demanded when the office type matches a category tag, the date is
            // set, falls on or after the cut-off and the attachment feature is switched on.
            if (Parameter != null && IsRequiredforOffice()
                && Parameter.ManagementStartDate.HasValue
                && Parameter.ManagementStartDate.Value >= _validationDate
                && !IsJoiningDocsAttached && IsVisibleAttachments)
            {
                isValidTab = false;
                Parameter.ShowStartDateDocs = true;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly attach all joining documents in order to add management start date.");
            }

            // Same rule for the end date, checked against leaving documents.
            if (Parameter != null && IsRequiredforOffice()
                && Parameter.ManagementEndDate.HasValue
                && Parameter.ManagementEndDate.Value >= _validationDate
                && !IsLeavingDocsAttached && IsVisibleAttachments)
            {
                isValidTab = false;
                Parameter.ShowEndDateDocs = true;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly attach all leaving documents in order to add management end date.");
            }

            // Without details rights the record's own field validation is skipped entirely.
            if (HasDetialsRights && Parameter != null)
            {
                // The record's check is called first so it always runs, even when a document check
                // has already failed.
                isValidTab = Parameter.IsDetailstabValid() && isValidTab;
            }

            IsTabValid = isValidTab;

            return isValidTab;
        }

        /// <summary>
        /// Counts only documents not marked deleted.
        /// </summary>
        public bool HasAttachments()
        {
            return Items != null && Items.Any(a => !a.IsDeleted);
        }

        /// <summary>
        /// Creates the joining collection only once, then refreshes it on every call; category
        /// types load when that refresh completes.
        /// </summary>
        private void InitialiseItems()
        {
            if (Items == null)
            {
                // ExternalChanges is copied into the collection here, so a handler assigned
                // afterwards is not seen by the collection itself.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentsParameters())
                {
                    OnPropertyValuesChanged = ExternalChanges,
                    OnDocumentCollectionChanged = OnJoiningCollectionChanged
                };
            }

            Items.Refresh();
            Items.OnRefreshComplete += GetJoiningAttachmentCategoryTypes;            
        }

        /// <summary>
        /// True when any joining document, deleted ones included, has unsaved changes.
        /// </summary>
        public bool AreAttachmentsDirty()
        {
            return _items != null && _items.Any(i => i.IsDirty);
        }

        /// <summary>
        /// SourceId is null for a new record; UploadAttachments fills it after the record is saved.
        /// Add, edit and delete share one security key through CanUpdate, and viewing uses a
        /// separate key through CanView.
        /// </summary>
        private AttachmentParameters GetAttachmentsParameters()
        {
            var attachmentParameters = new AttachmentParameters
            {
                IsAuditLog = true,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VesselManagementJoiningDoc,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.JoiningDocument,
                IsFinalSave = false,
                AddAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                EditAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                DeleteAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                ViewAttachmentSecurityId = "4093A581-F7BB-469F-A5CD-2A7035A6062E",
                ShowApplicableToOffice = false,
                IsInlineEditing = true,
                SourceId = Parameter != null ? Parameter.VesselManagementId : null,
                ModuleName = "Vessel",
                CanAddFunc = new Func<object, bool>(CanUpdate),
                CanEditFunc = new Func<object, bool>(CanUpdate),
                CanDeleteFunc = new Func<object, bool>(CanUpdate),
                CanViewFunc = new Func<object, bool>(CanView),
                EtxId = "GLAS00000187"
            };

            return attachmentParameters;
        }

        /// <summary>
        /// Argument is ignored; the answer depends only on the user's security key.
        /// </summary>
        private bool CanUpdate(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel",
                "633F1FFD-FAA6-4163-A9F9-80043C364BA6").Permission;
        }

        private bool CanView(object arg)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel",
                "4093A581-F7BB-469F-A5CD-2A7035A6062E").Permission;
        }

        /// <summary>
        /// Opens the guidance document link dialog in view mode, with both the category type and
        /// source id set to the guidance key.
        /// </summary>
        private void NavigateManagementGuidelines()
        {
            var parameter = new MarineDocumentMaintainerNavigationParameter
            {
                ParentId = ID,
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.MarineGuidance),
                DocumentCategoryTypeId = EnumsHelper.GetKeyValue(DocumentCategoryType.Guidance),
                SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.Guidance),
                DocumentCategory = DocumentCategory.GuidanceDocumentLink,
                EtxId = "GLAS00000129",
                IsViewMode = true
            };

            VMService.ModuleNavigationService.Common.NavigateToAddEditGuidanceDocumentLinkDialogView(NavigationContext, parameter);
        }

        /// <summary>
        /// Tab is valid when the tracked record properties are valid and the management company
        /// detail is either absent or valid as a whole.
        /// </summary>
        private void ManagementCompanyDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            IsTabValid = Parameter.IsValidPropertyGroup(PropertiesToValidate) && (Parameter.ManagementCompanyDetail == null || Parameter.ManagementCompanyDetail.IsValidPropertyGroup());
        }

        /// <summary>
        /// Same rule as for company detail changes, so edits on either object update IsTabValid.
        /// </summary>
        private void Parameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            IsTabValid = Parameter.IsValidPropertyGroup(PropertiesToValidate) && (Parameter.ManagementCompanyDetail == null || Parameter.ManagementCompanyDetail.IsValidPropertyGroup());
        }

        /// <summary>
        /// Copying is only allowed when the user has the client details key and the record has no
        /// id yet.
        /// </summary>
        private bool CanCopy()
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "980E4518-4355-4CF6-AEEB-2B8DCC556131").Permission &&
                string.IsNullOrWhiteSpace(Parameter.VesselManagementId);
        }

        /// <summary>
        /// Opens the copy-current-owner view; ParentId carries this tab's ID, the same ID that
        /// prefixes the message token registered in the constructor.
        /// </summary>
        private void CopyOwnerDetails()
        {
            var parameter = new VesselListParameter()
            {
                VesselId = Parameter != null ? Parameter.VesselId : null,
                ParentId = ID,
                HasElevatedAccess = this.HasElevatedAccess
            };
            VMService.ModuleNavigationService.Vessel.NavigateToCopyCurrentOwnerDetailView(NavigationContext, parameter);

        }

        /// <summary>
        /// Maps purchasing company details to the lookup item shape; a missing country gives a null
        /// country name instead of an exception.
        /// </summary>
        private CompanySearchResponse CopyCompanySearchResponse(CompanyDetails vesselOwner)
        {
            return new CompanySearchResponse
            {
                CompanyId = vesselOwner.CmpId,
                CompanyName = vesselOwner.CmpName,
                Address = vesselOwner.CmpAddr,
                CountryId = vesselOwner.CntId,
                Country = vesselOwner.Country?.CntDesc
            };
        }

        /// <summary>
        /// Cancels any earlier load and starts a new token so loads from an earlier Refresh cannot
        /// finish and overwrite newer data.
        /// </summary>
        private async Task GetInitialDetails()
        {
            // cancel all running token
            ReleaseCurrentCancelationToken();

            // create an initial token
            var token = CreateCurrentCancelationToken();

            // All five loads run concurrently; each swallows cancellation, so Task.WhenAll
            // completes even after a cancel.
            await Task.WhenAll(GetVesselManagementTypes(token),
                    GetCurrentOwnerDetail(token),
                    GetCurrenciesDropdown(token),
                    GetCountriesDropdown(token),
                    GetInvoiceTypes(token));

            // Runs only after every load has finished, so it follows the lookups and rights being
            // set.
            if (Parameter != null)
            {
                Parameter.SetStartMarkDirty();
                if (Parameter.ManagementCompanyDetail != null)
                {
                    Parameter.ManagementCompanyDetail.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Loads management types and, from the selected office type, decides whether elevated
        /// access is needed and narrows the rights accordingly.
        /// </summary>
        private async Task GetVesselManagementTypes(CancellationToken token)
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.Vessel.VesselManagementType> managementTypes = null;
            try
            {
                managementTypes = await VMService.DataService.VesselServiceCoreAPI.GetManagementType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty load leaves the existing types and rights untouched.
            if (managementTypes != null && managementTypes.Any())
            {
                ManagementTypes = managementTypes.Select(x => new VesselManagementTypeViewModel(x, NavigationContext)).ToList();

                // When the office type's management type needs elevated access, HasElevatedAccess
                // comes from a separate security key; otherwise it keeps the value set by Refresh.
                if (!string.IsNullOrWhiteSpace(Parameter.ManagementOfficeTypeId))
                {
                    // needed for the particular management office for which data is loaded to hide the right corner controls if it does not have permission
                    bool hasAccess = ManagementTypes.FirstOrDefault(x => x.ManagementTypeId == Parameter.ManagementOfficeTypeId)?.NeedElevatedAccess ?? false;
                    if (hasAccess) { HasElevatedAccess = VMService.ModuleService.GetSecurityKey("Vessel", "395FA9B4-197E-4A96-812C-01A375FAADE8").Permission; }
                }

                // These only ever remove rights: each is ANDed with its current value, so nothing
                // here grants a right that was false.
                HasClientDetailsRights = HasClientDetailsRights && HasElevatedAccess;
                HasDetialsRights = HasDetialsRights && HasElevatedAccess;
                HasProcEndDateRights = HasProcEndDateRights && HasDetialsRights;
            }

            // Example: types A, B and C with A and C flagged give "A, C"; no types or no flagged
            // types give an empty string.
            if (ManagementTypes != null && ManagementTypes.Any(x => x.ApplicableForGeneratingCompany))
            {
                _managementTypesApplicableForGeneratingCompany = string.Join(
                    ", ", ManagementTypes.Where(x => x.ApplicableForGeneratingCompany).Select(y => y.ManagementType));
            }
            else
            {
                _managementTypesApplicableForGeneratingCompany = string.Empty;
            }
            // The property has no setter, so the change is raised here for bindings.
            this.RaisePropertyChanged(() => ManagementTypesApplicableForGeneratingCompany);
        }

        /// <summary>
        /// Loads the vessel's current owner data that CopyOwnerDet later copies into the record's
        /// lookups.
        /// </summary>
        private async Task GetCurrentOwnerDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                CopyOwnerDetail = new VesselManagementDetailResponseViewModel(await VMService.DataService.SSMarineAPI.GetVesselCurrentOwnerDetail(Parameter.VesselId, token), NavigationContext);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Lets the copy button re-query CanCopy after the load; the null check covers a
            // command not yet created by a binding.
            _copyOwnerDetailCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Currencies are fetched only while the field is null, so repeated Refresh calls reuse the
        /// list until Cleanup clears it.
        /// </summary>
        private async Task GetCurrenciesDropdown(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (_currencies == null)
                {
                    Currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Countries are cached the same way as currencies.
        /// </summary>
        private async Task GetCountriesDropdown(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (_countries == null)
                {
                    Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Unlike currencies and countries, invoice types are fetched again on every load.
        /// </summary>
        private async Task GetInvoiceTypes(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                InvoiceTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.InvoiceType, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sets the field directly and raises the change, since the property exposes no setter.
        /// </summary>
        private void CheckSecurityControls()
        {
            _showEffectiveGroupClientLookup = VMService.ModuleService.GetSecurityKey("Vessel", "AF709949-1479-424C-85C7-3D44FD2251CA").Permission;
            this.RaisePropertyChanged(() => ShowEffectiveGroupClientLookup);
        }

        /// <summary>
        /// Defaults the procurement end date to three months after the management end date, only
        /// when the user has the right, none is set yet, the record has a CoyId and the office type
        /// is one of the two listed. Example: end date 15 Jan gives 15 Apr; 30 Nov gives the last
        /// day of February, as AddMonths clamps to the month's length.
        /// </summary>
        private void ManagementEndDateChanged()
        {
            if (HasProcEndDateRights && Parameter != null && !Parameter.ProcurementEndDate.HasValue
                && Parameter.ManagementEndDate.HasValue
                && !string.IsNullOrWhiteSpace(Parameter.CoyId)
                && (Parameter.ManagementOfficeTypeId == EnumsHelper.GetKeyValue(VesselManagementOfficeType.DirectManagement)
                || Parameter.ManagementOfficeTypeId == EnumsHelper.GetKeyValue(VesselManagementOfficeType.Marcview)))
            {
                // Reached only when the management end date is set, so .Value is safe here.
                Parameter.ProcurementEndDate = Parameter.ManagementEndDate.Value.AddMonths(3);
            }
        }

        /// <summary>
        /// Called after saving: stamps both collections' parameters with the saved ids, then
        /// uploads joining documents followed by leaving documents, one after the other.
        /// </summary>
        public async Task UploadAttachments(string vesselId, string vesselManagementId)
        {
            if (_items != null)
            {
                if (_items.Parameters != null)
                {
                    _items.Parameters.SourceId = vesselManagementId;
                    _items.Parameters.VesselId = vesselId;
                }
                await _items.UploadAttachments(vesselId, vesselManagementId, DocumentCategory.JoiningDocument);
            }

            if (_leavingDocumentsItems != null)
            {
                if (_leavingDocumentsItems.Parameters != null)
                {
                    _leavingDocumentsItems.Parameters.SourceId = vesselManagementId;
                    _leavingDocumentsItems.Parameters.VesselId = vesselId;
                }
                await _leavingDocumentsItems.UploadAttachments(vesselId, vesselManagementId, DocumentCategory.LeavingDocument);
            }
        }

        /// <summary>
        /// Messenger handler for this tab's copy token; the bool argument is not used. Each owner
        /// lookup is set only when both the lookup and the loaded source company exist.
        /// </summary>
        private void CopyOwnerDet(bool copy)
        {
            if (CopyOwnerDetail != null && Parameter != null)
            {
                if (Parameter.OwnerLookup != null && CopyOwnerDetail.VesselOwner != null)
                {
                    Parameter.OwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(CopyOwnerDetail.VesselOwner));
                }

                if (Parameter.BeneficiaryOwnerLookup != null && CopyOwnerDetail.VesselBeneficiaryOwner != null)
                {
                    Parameter.BeneficiaryOwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(CopyOwnerDetail.VesselBeneficiaryOwner));
                }

                if (Parameter.RegisteredOwnerLookup != null && CopyOwnerDetail.VesselRegisteredOwner != null)
                {
                    Parameter.RegisteredOwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(CopyOwnerDetail.VesselRegisteredOwner));
                }

                // The effective group client is set on the record by id first, then its lookup
                // gets the full company details for display.
                if (Parameter.EffectiveGroupClientLookup != null && CopyOwnerDetail.CompanyGroupEffectiveClient != null)
                {
                    Parameter.SetEffectiveGroupClient(new CompanySearchResponse() { CompanyId = CopyOwnerDetail.CompanyGroupEffectiveClient.CmpId });
                    Parameter.EffectiveGroupClientLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(CopyOwnerDetail.CompanyGroupEffectiveClient));
                }
            }
        }

        /// <summary>
        /// Counts only leaving documents not marked deleted.
        /// </summary>
        public bool HasLeavingAttachments()
        {
            return LeavingDocumentsItems != null && LeavingDocumentsItems.Any(a => !a.IsDeleted);
        }

        /// <summary>
        /// Leaving counterpart of InitialiseItems: created once, refreshed each time, with category
        /// types loaded on refresh completion.
        /// </summary>
        private void InitialiseLeavingDocsItems()
        {
            if (LeavingDocumentsItems == null)
            {
                LeavingDocumentsItems = new DocumentDetailCollectionViewModel(NavigationContext, GetLeavingAttachmentsParameters())
                {
                    OnPropertyValuesChanged = ExternalChanges,
                    OnDocumentCollectionChanged = OnLeavingCollectionChanged
                };
            }

            LeavingDocumentsItems.Refresh();
            LeavingDocumentsItems.OnRefreshComplete += GetLeavingAttachmentCategoryTypes;
        }

        /// <summary>
        /// True when any leaving document, deleted ones included, has unsaved changes.
        /// </summary>
        public bool AreLeavingAttachmentsDirty()
        {
            return _leavingDocumentsItems != null && _leavingDocumentsItems.Any(i => i.IsDirty);
        }

        /// <summary>
        /// Same settings as the joining parameters except the sub-module, the category and EtxId.
        /// </summary>
        private AttachmentParameters GetLeavingAttachmentsParameters()
        {
            var attachmentParameters = new AttachmentParameters
            {
                IsAuditLog = true,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VesselManagementLeavingDoc,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.LeavingDocument,
                IsFinalSave = false,
                AddAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                EditAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                DeleteAttachmentSecurityId = "633F1FFD-FAA6-4163-A9F9-80043C364BA6",
                ViewAttachmentSecurityId = "4093A581-F7BB-469F-A5CD-2A7035A6062E",
                ShowApplicableToOffice = false,
                IsInlineEditing = true,
                SourceId = Parameter != null ? Parameter.VesselManagementId : null,
                ModuleName = "Vessel",
                CanAddFunc = new Func<object, bool>(CanUpdate),
                CanEditFunc = new Func<object, bool>(CanUpdate),
                CanDeleteFunc = new Func<object, bool>(CanUpdate),
                CanViewFunc = new Func<object, bool>(CanView),
                EtxId = "GLAS00000191"
            };

            return attachmentParameters;
        }

        /// <summary>
        /// Uploads leaving documents only, with the same id stamping as UploadAttachments.
        /// </summary>
        public async Task UploadLeavingAttachments(string vesselId, string vesselManagementId)
        {
            if (_leavingDocumentsItems != null)
            {
                if (_leavingDocumentsItems.Parameters != null)
                {
                    _leavingDocumentsItems.Parameters.SourceId = vesselManagementId;
                    _leavingDocumentsItems.Parameters.VesselId = vesselId;
                }
                await _leavingDocumentsItems.UploadAttachments(vesselId, vesselManagementId, DocumentCategory.LeavingDocument);
            }
        }

        /// <summary>
        /// Void wrapper so the async load can be attached to the collection's OnRefreshComplete
        /// event.
        /// </summary>
        private async void GetJoiningAttachmentCategoryTypes()
        {
            await GetJoiningAttachmentCategoryTypesAsync();
        }

        /// <summary>
        /// Loads the required joining document categories, builds a detail per category bound to
        /// Items, then re-filters them by office type.
        /// </summary>
        private async Task GetJoiningAttachmentCategoryTypesAsync()
        {
            List<SubModuleCategory> categories = null;

            var request = new SubModuleCategoryRequest
            {
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.VesselManagementJoiningDoc)
            };

            // Reuses the token created by GetInitialDetails, so a new Refresh cancels this request
            // too.
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result leaves the earlier unfiltered list in place and neither
            // attached flag is recomputed.
            if (categories != null && categories.Any())
            {
                // The unfiltered copy is what OnManagementOfficeTypeIdChanged filters from, here
                // and on later office type changes.
                _documentJoiningCategoryTypesTemp = new List<SubModuleCategory>(categories);
                DocumentJoiningCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(
                    NavigationContext, categories.ToList().Select(x => new SubModuleCategoryDetail(Items, x, NavigationContext)));
                SetIsJoiningDocsAttached();
                // Replaces the collection just built with the office-filtered one, so categories
                // not tagged for the current office type drop out at once.
                OnManagementOfficeTypeIdChanged();
            }
            else
            {
                DocumentJoiningCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>();
            }
        }

        private async void GetLeavingAttachmentCategoryTypes()
        {
            await GetLeavingAttachmentCategoryTypesAsync();
        }

        /// <summary>
        /// Leaving counterpart of the joining category load, binding each category detail to
        /// LeavingDocumentsItems.
        /// </summary>
        private async Task GetLeavingAttachmentCategoryTypesAsync()
        {
            List<SubModuleCategory> categories = null;

            var request = new SubModuleCategoryRequest
            {
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.VesselManagementLeavingDoc)
            };

            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (categories != null && categories.Any())
            {
                _documentLeavingCategoryTypesTemp = new List<SubModuleCategory>(categories);
                DocumentLeavingCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(
                    NavigationContext, categories.ToList().Select(x => new SubModuleCategoryDetail(LeavingDocumentsItems, x, NavigationContext)));
                SetIsLeavingDocsAttached();
                OnManagementOfficeTypeIdChanged();
            }
            else
            {
                DocumentLeavingCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>();
            }
        }

        /// <summary>
        /// Enabled when the collection holds any item at all; Any() here also counts items marked
        /// deleted.
        /// </summary>
        private bool CanViewJoiningDocs()
        {
            return this._items != null && _items.Any();
        }

        /// <summary>
        /// Opens the shared attachments dialog on the in-memory joining collection, with preloaded
        /// attachments and a delete button, keyed by the record id cached at Refresh.
        /// </summary>
        private void ViewJoiningDocs()
        {
            var parameter = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = this._items,
                HasDeleteButton = true,
                AttachmentsParameters = GetJoiningAttachmentParameters(),
                HasPreloadedAttachments = true,
                ParentId = ID,
                SourceId = _vesselManagementId
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Reduced parameter set used only by the dialog; it carries the cached record id rather
        /// than reading Parameter.
        /// </summary>
        private AttachmentParameters GetJoiningAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VesselManagementJoiningDoc,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.JoiningDocument,
                SourceId = _vesselManagementId,
                EtxId = "GLAS00000187"
            };
        }

        private bool CanViewLeavingDocs()
        {
            return this._leavingDocumentsItems != null && _leavingDocumentsItems.Any();
        }

        /// <summary>
        /// Same dialog as ViewJoiningDocs, on the leaving collection.
        /// </summary>
        private void ViewLeavingDocs()
        {
            var parameter = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = this._leavingDocumentsItems,
                HasDeleteButton = true,
                AttachmentsParameters = GetLeavingAttachmentParameters(),
                HasPreloadedAttachments = true,
                ParentId = ID,
                SourceId = _vesselManagementId
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameter);
        }

        private AttachmentParameters GetLeavingAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VesselManagementLeavingDoc,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.LeavingDocument,
                SourceId = _vesselManagementId,
                EtxId = "GLAS00000191"
            };
        }

        /// <summary>
        /// Flag is true only when every required leaving category has a non-deleted document with
        /// its DctId. Example: required X and Y, documents X, X, Z gives false because Y is
        /// missing; no required categories gives true, since All is true on an empty set.
        /// </summary>
        private void SetIsLeavingDocsAttached()
        {
            var docs = new DocumentDetailCollectionViewModel();
            // Deleted documents are filtered out before matching, so a deleted document never
            // satisfies a category.
            docs.AddRange(_leavingDocumentsItems.Where(x => !x.IsDeleted).ToList());

            var docsIds = docs.Select(y => y.DctId);
            IsLeavingDocsAttached =  DocumentLeavingCategoryTypes.All(x => docsIds.Contains(x.DctId));
        }

        /// <summary>
        /// Joining counterpart of SetIsLeavingDocsAttached, with the same empty-category rule.
        /// </summary>
        private void SetIsJoiningDocsAttached()
        {
            var docs = new DocumentDetailCollectionViewModel();
            docs.AddRange(_items.Where(x => !x.IsDeleted).ToList());

            var docsIds = docs.Select(y => y.DctId);
            IsJoiningDocsAttached = DocumentJoiningCategoryTypes.All(x => docsIds.Contains(x.DctId));
        }

        /// <summary>
        /// Invoked by the joining collection on any change: updates each category's saved state
        /// from the non-deleted documents, recomputes the flag, refreshes the view command and
        /// notifies ExternalChanges.
        /// </summary>
        public void OnJoiningCollectionChanged()
        {
            if (DocumentJoiningCategoryTypes != null && Items != null)
            {
                var docs = new DocumentDetailCollectionViewModel();
                docs.AddRange(_items.Where(x => !x.IsDeleted).ToList());

                // ToList takes a snapshot so each category can be updated while walking the list.
                DocumentJoiningCategoryTypes.ToList().ForEach(x => x.SetIsAttachmentSaved(docs));
                SetIsJoiningDocsAttached();
            }

            // Reading the property creates the command if needed, so the button's enabled state
            // follows the new document count.
            ViewJoiningDocsCommand?.RaiseCanExecuteChanged();

            // raise values changed
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Leaving counterpart of OnJoiningCollectionChanged.
        /// </summary>
        public void OnLeavingCollectionChanged()
        {
            if (DocumentLeavingCategoryTypes != null && LeavingDocumentsItems != null)
            {
                var docs = new DocumentDetailCollectionViewModel();
                docs.AddRange(_leavingDocumentsItems.Where(x => !x.IsDeleted).ToList());

                DocumentLeavingCategoryTypes.ToList().ForEach(x => x.SetIsAttachmentSaved(docs));
                SetIsLeavingDocsAttached();
            }

            ViewLeavingDocsCommand?.RaiseCanExecuteChanged();

            // raise values changed
            ExternalChanges?.Invoke();
        }
        
        /// <summary>
        /// Decides whether documents are demanded for the current office type: true when no office
        /// type is set or no categories are loaded; otherwise a category must list the office type
        /// id in its comma-separated SearchTag. When both lists are loaded, the leaving list's
        /// answer replaces the joining list's.
        /// </summary>
        private bool IsRequiredforOffice()
        {
            bool hasAccess = true;
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.ManagementOfficeTypeId))
            {
                if (DocumentJoiningCategoryTypes != null && DocumentJoiningCategoryTypes.Any())
                {
                    // Split does not trim, so a tag "A, B" yields " B", which does not match an id
                    // "B".
                    hasAccess = DocumentJoiningCategoryTypes.ToList().Any(x => !string.IsNullOrWhiteSpace(x.SearchTag)
                     && x.SearchTag.Split(',').Contains(Parameter.ManagementOfficeTypeId));
                }
                if (DocumentLeavingCategoryTypes != null && DocumentLeavingCategoryTypes.Any())
                {
                    hasAccess = DocumentLeavingCategoryTypes.ToList().Any(x => !string.IsNullOrWhiteSpace(x.SearchTag)
                     && x.SearchTag.Split(',').Contains(Parameter.ManagementOfficeTypeId));
                }
            }

            return hasAccess;
        }

        /// <summary>
        /// Rebuilds both visible category lists from the unfiltered copies, keeping only categories
        /// whose SearchTag lists the current office type. Categories with an empty tag are always
        /// dropped, and each attached flag is recomputed on the new list.
        /// </summary>
        private void OnManagementOfficeTypeIdChanged()
        {
            if (_documentLeavingCategoryTypesTemp != null)
            {
                // Example: tags "A,B" and "C" with office type B keep only the first category.
                var documentLeavingCategoryTypesValid = _documentLeavingCategoryTypesTemp.Where
                    (x => !string.IsNullOrWhiteSpace(x.SearchTag) && x.SearchTag.Split(',').Contains(Parameter.ManagementOfficeTypeId)).ToList();

                DocumentLeavingCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(
                    NavigationContext, documentLeavingCategoryTypesValid.Select(x => new SubModuleCategoryDetail(LeavingDocumentsItems, x, NavigationContext)));
                SetIsLeavingDocsAttached();
            }

            if (_documentJoiningCategoryTypesTemp != null)
            {
                var documentJoiningCategoryTypesValid = _documentJoiningCategoryTypesTemp.Where
                    (x => !string.IsNullOrWhiteSpace(x.SearchTag) && x.SearchTag.Split(',').Contains(Parameter.ManagementOfficeTypeId)).ToList();

                DocumentJoiningCategoryTypes = new SpecialisedObservableCollection<SubModuleCategoryDetail>(
                    NavigationContext, documentJoiningCategoryTypesValid.Select(x => new SubModuleCategoryDetail(Items, x, NavigationContext)));
                SetIsJoiningDocsAttached();
            }
        }

        /// <summary>
        /// Detaches everything Refresh and the constructor attached, cleans and releases
        /// collections and cached lookups, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            // Unsubscribe events
            if (Parameter != null)
            {
                if (Parameter.ManagementCompanyDetail != null)
                {
                    Parameter.ManagementCompanyDetail.PropertyChanged -= ManagementCompanyDetail_PropertyChanged;
                }
                Parameter.PropertyChanged -= Parameter_PropertyChanged;
            }
            if (_copyOwnerDetail != null)
            {
                _copyOwnerDetail.Cleanup();
                _copyOwnerDetail = null;
            }
            if (_managementTypes != null)
            {
                _managementTypes.Clear();
                _managementTypes = null;
            }
            if (_currencies != null)
            {
                _currencies.Clear();
                _currencies = null;
            }
            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            // Nulling a command field means a later getter access would build a new command.
            if (_copyOwnerDetailCommand != null)
            {
                _copyOwnerDetailCommand = null;
            }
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
                _documentJoiningCategoryTypes.Clear();
                _documentJoiningCategoryTypes = null;
            }
            if (_documentLeavingCategoryTypes != null)
            {
                _documentLeavingCategoryTypes.Clear();
                _documentLeavingCategoryTypes = null;
            }
            if (_viewJoiningDocsCommand != null)
            {
                _viewJoiningDocsCommand = null;
            }
            if (_viewLeavingDocsCommand != null)
            {
                _viewLeavingDocsCommand = null;
            }

            if (_invoiceTypes != null)
            {
                _invoiceTypes.Clear();
                _invoiceTypes = null;
            }
            // unregistering default messages
            Messenger.Default.Unregister<bool>(this, ID + "CopyOwnerDetails", CopyOwnerDet);
            // The messenger registration is removed just before this, so no copy message reaches a
            // cleaned-up tab.
            base.Cleanup();
        }
    }
}
