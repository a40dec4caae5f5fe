/*
 * Backs a dialog that adds a new crew document type or edits an existing one, including its
 * equivalent documents, its flag coverage header with covered documents, force-expiry settings and
 * vessel-type choices. Initialise builds the collections, links the covered and available document
 * lists to each other, watches the navigation context's dirty flag and loads the drop-down data.
 * Refresh then reads a parameter dictionary: with an "Entity" it copies that document type into a
 * new CrewDocumentTypeLightViewModel and fills the equivalent, coverage and covered lists from it;
 * otherwise it creates an empty one for a document group. Refresh also loads document type groups
 * and countries in parallel, then matches the saved flag to a country. Save writes the dialog
 * lists back onto the entity's child collections and delegates persistence to
 * DocumentTypeDetails.Save. When that save succeeds, it invalidates the cached document type
 * lookup and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes;
using CrewTrainingMatrixFlagDocumentParentTypes = EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes.CrewTrainingMatrixFlagDocumentParentTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    /// <summary>
    /// Dialog view model; NavigationContext, busy counting, cancellation tokens, Close and
    /// CloseAfterSave are used unqualified here and come from BaseNavigationViewModel.
    /// </summary>
    public class AddEditDocumentDialogViewModel : BaseNavigationViewModel
    {

        #region Private Members
        /// <summary>
        /// Loaded once by GetCountries and kept until Cleanup; Refresh searches it to turn the
        /// saved flag's CountryId back into a selected Lookup.
        /// </summary>
        private List<Lookup> _countries;
        /// <summary>
        /// Selected flag country; its Identifier is mirrored into CoverageHeaderDetails.FlagId by
        /// the SelectedFlag setter.
        /// </summary>
        private Lookup _selectedFlag;
        private bool _allVesselType;

        private CrewDocumentTypeLightViewModel _documentTypeDetails;
        private List<Lookup> _documentArchiveMethodList;

        /// <summary>
        /// Document type groups used to filter DocumentNameList; filled from the same service
        /// result as _availableDocumentTypeList but with separate Lookup instances.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _documentTypeList;
        /// <summary>
        /// Document type groups whose selection loads AvailableDocumentsList through
        /// GetAvailableDocuments.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _availableDocumentTypeList;

        /// <summary>
        /// Document name picker; its SelectedItem is the document that AddEquivalentDocument adds,
        /// and it reports changes through DocumentNameChanged.
        /// </summary>
        private DocumentNameLookupControlViewModel _documentNameList;
        private BaseScrollItem<CrewDocumentTypeLookup> _selectedEquivalentDocument;
        private CoverageDocumentHeaderDetailsViewModel _coverageHeaderDetails;

        /// <summary>
        /// Equivalent document rows being edited; Save copies them into the entity's
        /// CrewTrainingMatrixDocumentEquivalent1 list.
        /// </summary>
        private SpecialisedObservableCollection<CrewDocSummaryViewModel> _equivalentDocumentsList;
        /// <summary>
        /// Documents covered by the flag coverage header; Save turns them into the first parent's
        /// CrewTrainingMatrixFlagDocumentChildren.
        /// </summary>
        private CoveredDocumentsCollectionViewModel _coveredDocumentList;        
        /// <summary>
        /// Candidate documents for coverage; Initialise sets it and _coveredDocumentList as each
        /// other's DocumentsToRemoveList.
        /// </summary>
        private CoveredDocumentsCollectionViewModel _availableDocumentsList;
        /// <summary>
        /// Vessel types not yet applicable; the add and remove commands move Lookup items between
        /// this list and _applicableVesselTypeList.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _allVesselTypeList;
        private SpecialisedObservableCollection<Lookup> _applicableVesselTypeList;
        private List<Lookup> _contractLengthUnits;

        /// <summary>
        /// Tri-state force-expiry flag, copied into DocumentTypeDetails.DocForceExpiry whenever it
        /// is set.
        /// </summary>
        private bool? _isForceExpiry;
        private Lookup _documentDetails;

        /// <summary>
        /// Commands are created lazily by their property getters and set to null in Cleanup.
        /// </summary>
        RelayCommand _saveCommand;
        RelayCommand _cancelCommand;

        RelayCommand _addEquivalentDocCommand;
        RelayCommand<IEnumerable<object>> _addApplicableVesselTypeCommand;
        RelayCommand<IEnumerable<object>> _removeApplicableVesselTypeCommand;
        RelayCommand<string> _deleteEquivalentDocumentCommand;
        #endregion


        #region Public

        /// <summary>
        /// Gets the Countries list
        /// </summary>
        public List<Lookup> Countries
        {
            get { return _countries; }
            set { Set(() => Countries, ref _countries, value); }
        }

        /// <summary>
        /// Gets or sets the Selected Flag item.
        /// </summary>
        public Lookup SelectedFlag
        {
            get
            {
                return _selectedFlag;
            }

            set
            {
                // Set returns true only when the value actually changes, so FlagId is written once
                // per change; a null flag writes a null FlagId, and nothing is written while no
                // header exists yet.
                if (Set(() => SelectedFlag, ref _selectedFlag, value))
                {
                    if (this.CoverageHeaderDetails != null)
                    {
                        this.CoverageHeaderDetails.FlagId = value?.Identifier;
                    }
                }
            }
        }

        public bool AllVesselType
        {
            get
            {
                return _allVesselType;
            }

            set
            {
                Set(() => AllVesselType, ref _allVesselType, value);
            }
        }
        
        public CrewDocumentTypeLightViewModel DocumentTypeDetails
        {
            get { return _documentTypeDetails; }
            set { Set(() => DocumentTypeDetails, ref _documentTypeDetails, value); }
        }


        public List<Lookup> DocumentArchiveMethodList
        {
            get { return _documentArchiveMethodList; }
            set { Set(() => DocumentArchiveMethodList, ref _documentArchiveMethodList, value); }
        }

        /// <summary>
        /// Gets the document type list.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> DocumentTypeList
        {
            get
            {               
                return _documentTypeList;
            }

            set
            {
                Set(() => DocumentTypeList, ref _documentTypeList, value);
            }
        }

        /// <summary>
        /// Gets the available document type list
        /// </summary>
        public SpecialisedObservableCollection<Lookup> AvailableDocumentTypeList
        {
            get
            {               
                return _availableDocumentTypeList;
            }

            set
            {
                Set(() => AvailableDocumentTypeList, ref _availableDocumentTypeList, value);
            }
        }


        /// <summary>
        /// Gets the document name list
        /// </summary>
        public DocumentNameLookupControlViewModel DocumentNameList
        {
            get
            {               
                return _documentNameList;
            }

            set
            {
                Set(() => DocumentNameList, ref _documentNameList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected equivalent document.
        /// </summary>
        public BaseScrollItem<CrewDocumentTypeLookup> SelectedEquivalentDocument
        {
            get
            {
                return _selectedEquivalentDocument;
            }

            set
            {
                // The picker's SelectedItem is assigned even when Set found no change, and command
                // states are refreshed so AddEquivalentDocCommand follows the new selection.
                Set(() => SelectedEquivalentDocument, ref _selectedEquivalentDocument, value);

                if (this.DocumentNameList != null)
                {
                    this.DocumentNameList.SelectedItem = value;
                    RaiseCommandChanges();
                }
            }
        }


        /// <summary>
        /// Gets the Coverage Header Document Details collection.
        /// </summary>
        public CoverageDocumentHeaderDetailsViewModel CoverageHeaderDetails
        {
            get
            {
                return _coverageHeaderDetails;
            }

            set
            {
                Set(() => CoverageHeaderDetails, ref _coverageHeaderDetails, value);
            }
        }


        /// <summary>
        /// Gets or sets the equivalent document list
        /// </summary>
        public SpecialisedObservableCollection<CrewDocSummaryViewModel> EquivalentDocumentList
        {
            get { return _equivalentDocumentsList; }
            set { Set(() => EquivalentDocumentList, ref _equivalentDocumentsList, value); }
        }

        public CoveredDocumentsCollectionViewModel CoveredDocumentList
        {
            get { return _coveredDocumentList; }
            set { Set(() => CoveredDocumentList, ref _coveredDocumentList, value); }
        }

        public CoveredDocumentsCollectionViewModel AvailableDocumentsList
        {
            get { return _availableDocumentsList; }
            set { Set(() => AvailableDocumentsList, ref _availableDocumentsList, value); }
        }
        
        public SpecialisedObservableCollection<Lookup> AllVesselTypeList
        {
            get { return _allVesselTypeList; }
            set { Set(() => AllVesselTypeList, ref _allVesselTypeList, value); }
        }

        public SpecialisedObservableCollection<Lookup> ApplicableVesselTypeList
        {
            get { return _applicableVesselTypeList; }
            set { Set(() => ApplicableVesselTypeList, ref _applicableVesselTypeList, value); }
        }

        /// <summary>
        /// Gets the boolean value to enable/disable the 'DtStatutory' toggle button option for Crew documents.
        /// </summary>
        public bool IsMarkDocumentAsStatutoryEnable
        {
            get
            {
                // The permission is read from the module security key on every get and is not
                // cached, so no change notification is raised for this property.
                var permission = VMService.ModuleService.GetSecurityKey(
                    "CrewMaintenance", "3F240032-EAFE-47BC-A40C-5A2CC72E282C");
                return permission.Permission;
            }
        }

        public List<Lookup> ContractLengthUnits
        {
            get { return _contractLengthUnits; }
            set { Set(() => ContractLengthUnits, ref _contractLengthUnits, value); }
        }

        public bool? IsForceExpiry
        {
            get
            {
                return _isForceExpiry;
            }
            set
            {
                // UpdateDocumentForceExpiryFieldValues runs on every assignment, including one
                // that does not change the value, so clearing the expiry fields happens on each
                // set to false or null.
                Set(() => IsForceExpiry, ref _isForceExpiry, value);

                UpdateDocumentForceExpiryFieldValues();
            }
        }

        #endregion
        

        /// <summary>
        /// Gets the Document Name details collection.
        /// </summary>
        public Lookup DocumentDetails
        {
            get { return _documentDetails; }
            set { Set(() => DocumentDetails, ref _documentDetails, value); }
        }


        public bool IsDeleteColumnVisible
        {
            get
            {
                // True when any row has a blank EquivalentId. Rows loaded in Refresh carry the
                // stored Id, while rows added by AddEquivalentDocument have none; for example two
                // loaded rows plus one newly added row give true, two loaded rows alone give
                // false.
                return EquivalentDocumentList != null && EquivalentDocumentList.Any(x => string.IsNullOrWhiteSpace(x.EquivalentId));
            }
        }


        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public AddEditDocumentDialogViewModel() : base("Add Document", "Add Document", new ResourceIcon("DocumentGeometry"))
        {
            // Sample values are only created for the designer; at run time DocumentTypeDetails is
            // set by Refresh.
            if (this.IsInDesignMode)
            {
                DocumentTypeDetails = new CrewDocumentTypeLightViewModel()
                {
                    Entity = new CrewDocumentTypeLight()
                    {
                        Description = "Passport",
                        ShortName = "PPort",
                        CrewDocumentTypeGroupId = "PP",
                        Reference = "Ver 1.0",
                        SequenceNumber = 910110,
                        IsMultipleAllowed = true,
                        IsMultipleCountry = true,
                        CheckUniqueNumber = true,
                        IsActive = true,
                        IsPrimaryDocument = true,
                    }
                };
            }
        }

        #endregion

        #region Impelementations

        /// <summary>
        /// The dictionary must contain an "Entity" key, since the indexer throws
        /// KeyNotFoundException otherwise; when that value is null or not a
        /// CrewDocumentTypeLightViewModel, the add path reads "DocumentGroupId", which must then be
        /// present as well.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            CrewTrainingMatrixFlagDocumentParent headerDetails = null;
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                var entity = parameters["Entity"] as CrewDocumentTypeLightViewModel;
                if (entity != null)
                {
                    // Fields are copied into a fresh entity rather than editing the passed one;
                    // most come from entity.Entity, but the statutory, centralised-request,
                    // expiry-unit, force-expiry and valid-months values are read from the
                    // wrapper's own properties. The two child collections are taken from
                    // entity.Entity's properties and not rebuilt.
                    var vm = new CrewDocumentTypeLightViewModel(new CrewDocumentTypeLight
                    {
                        DocId = entity.Entity.DocId,
                        CheckUniqueNumber = entity.Entity.CheckUniqueNumber,
                        CrewDocumentTypeGroupId = entity.Entity.CrewDocumentTypeGroupId,
                        Description = entity.Entity.Description,
                        DocDefaultLeadTimeDays = entity.Entity.DocDefaultLeadTimeDays,
                        GroupDescription = entity.Entity.GroupDescription,
                        IsActive = entity.Entity.IsActive,
                        IsMultipleAllowed = entity.Entity.IsMultipleAllowed,
                        IsPrimaryDocument = entity.Entity.IsPrimaryDocument,
                        IsMultipleCountry = entity.Entity.IsMultipleCountry,
                        Reference = entity.Entity.Reference,
                        SequenceNumber = entity.Entity.SequenceNumber,
                        ShortName = entity.Entity.ShortName,
                        DocAllowFutureIssueDate = entity.Entity.DocAllowFutureIssueDate,
                        DocArchivedMethod = entity.Entity.DocArchivedMethod,
                        DocMobileFiltered = entity.Entity.DocMobileFiltered,
                        DocMissingScanAllowed = entity.Entity.DocMissingScanAllowed,
                        DocIsValidForCentralisedRequest = entity.DocIsValidForCentralisedRequest,
                        DocStatutory = entity.DocStatutory,
                        DocExpiryUnit = entity.DocExpiryUnit,
                        DocForceExpiry = entity.DocForceExpiry,                        
                        DocStdValidMonths = entity.DocStdValidMonths,
                        CrewTrainingMatrixDocumentEquivalent1 = entity.Entity.CrewTrainingMatrixDocumentEquivalent1,
                        CrewTrainingMatrixFlagDocumentParent = entity.Entity.CrewTrainingMatrixFlagDocumentParent,
                        DocValidDataConsent = entity.Entity.DocValidDataConsent,
                        DocWarningDaysInNumbers = entity.Entity.DocWarningDaysInNumbers,
                        DocShowOnCrewList = entity.Entity.DocShowOnCrewList,
                        DocShortCode = entity.Entity.DocShortCode,
                        DocAllowWaiver = entity.Entity.DocAllowWaiver
                    }, NavigationContext, false)
                    {
                        // Records the primary-document flag as it was at load time alongside the
                        // editable copy.
                        InitialPrimaryValue = entity.Entity.IsPrimaryDocument
                    };
                    DocumentTypeDetails = vm;
                    // Assigned after DocumentTypeDetails so the setter's
                    // UpdateDocumentForceExpiryFieldValues writes to the new view model; for
                    // example a null or false DocForceExpiry sets DocStdValidMonths and
                    // DocExpiryUnit to null on it.
                    this.IsForceExpiry = entity.DocForceExpiry;
                    Title = "Edit Document Details";                    
                    
                    // Fills the equivalent rows only when the list already exists and the entity
                    // has at least one equivalent; otherwise the list keeps whatever it held.
                    if (this.EquivalentDocumentList != null && this.DocumentTypeDetails != null && this.DocumentTypeDetails.Entity != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1 != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1.Any())
                    {                        
                        // Each stored equivalent becomes a row with EquivalentId = Id, which Save
                        // later writes back so existing records keep their identity.
                        this.EquivalentDocumentList.Clear();
                        this.EquivalentDocumentList.AddRange(this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1.Select(x => new CrewDocSummaryViewModel(new CrewDocSummary
                        {EquivalentId = x.Id, DocumentId = x.DocumentIdEquivalent2, DocumentName = x.Equivalent2DocDesc, IsActive = x.Active}, this.NavigationContext, true)).ToList());
                    }           
                    if (this.DocumentTypeDetails != null && this.DocumentTypeDetails.Entity != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault() != null)
                    {
                        // Only the first flag parent is read; its CountryId, AllFlags and Active
                        // form the coverage header shown in the dialog.
                        headerDetails = this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.First();
                        this.CoverageHeaderDetails = new CoverageDocumentHeaderDetailsViewModel(new CoverageDocumentHeaderDetails
                        {
                            FlagId = headerDetails.CountryId,
                            IsAllFlags = headerDetails.AllFlags,
                            IsActive = headerDetails.Active
                        }, NavigationContext, true);
                    }
                    if (this.CoveredDocumentList != null && this.DocumentTypeDetails != null && this.DocumentTypeDetails.Entity != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault() != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault().CrewTrainingMatrixFlagDocumentChildren != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault().CrewTrainingMatrixFlagDocumentChildren.Any())
                    {                        
                        // Covered rows come from the first parent's children, keep their
                        // CoverageId for Save and receive the covered list's
                        // SelectionChangeAction.
                        this.CoveredDocumentList.Clear();
                        this.CoveredDocumentList.AddRange(this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault().CrewTrainingMatrixFlagDocumentChildren.Select(x => new CrewDocSummaryViewModel(new CrewDocSummary
                        {
                            CoverageId = x.Id,
                            DocumentId = x.DocumentId,
                            DocumentName = x.CoverageDocDesc,
                            IsActive = x.Active
                        }, NavigationContext, true, this.CoveredDocumentList.SelectionChangeAction)).ToList());
                    }
                }
                else
                {
                    // Add mode: a new document type view model is created for the group passed by
                    // the caller.
                    var documentGroupId = parameters["DocumentGroupId"] as String;
                    Title = "Add Document Details";                    
                    DocumentTypeDetails = new CrewDocumentTypeLightViewModel(NavigationContext, documentGroupId);
                }             
            }

            // This is the token created by GetAllDropDownData through
            // CreateCurrentCancelationToken.
            CancellationToken cancelToken = GetCurrentCancellationToken();//gets token
            // Both loads run concurrently and are awaited together, so Countries is available
            // before the saved flag is matched below.
            await Task.WhenAll(this.GetDocumentTypeList(cancelToken), this.GetCountries(cancelToken));

            if (this.Countries != null && this.Countries.Any() && headerDetails != null && !string.IsNullOrWhiteSpace(headerDetails.CountryId))
            {
                // Matched by Identifier; when no country matches, SelectedFlag becomes null and,
                // if that is a change, the setter writes null into CoverageHeaderDetails.FlagId.
                this.SelectedFlag = this.Countries.FirstOrDefault(x => x.Identifier == headerDetails.CountryId);
            }

            // Subscribed only after all loading above, so setting the values during Refresh does
            // not go through OnDocumentTypeDetailsPropertyChanged.
            this.DocumentTypeDetails.PropertyChanged += OnDocumentTypeDetailsPropertyChanged;
            this.DocumentTypeDetails.SetStartMarkDirty();
        }

        /// <summary>
        /// Creates every collection and child view model that Refresh and the commands use, then
        /// loads the drop-down lists.
        /// </summary>
        protected override async void Initialise()
        {
            DocumentTypeList = new SpecialisedObservableCollection<Lookup>();
            AvailableDocumentTypeList = new SpecialisedObservableCollection<Lookup>();

            // Selecting a group in DocumentTypeList filters the name picker, while selecting one
            // in AvailableDocumentTypeList loads candidate coverage documents.
            DocumentTypeList.OnSelectedItemChanged = OnDocumentTypeListSelectionChanged;
            AvailableDocumentTypeList.OnSelectedItemChanged = AvailableDocumentsSelectionChanged;
            
            DocumentNameList = new DocumentNameLookupControlViewModel(null, DocumentNameChanged)
            {
                AllowSearch = true,
                AllowLookup = true,
                UsePersistantCacheMode = false,
            };

            EquivalentDocumentList = new SpecialisedObservableCollection<CrewDocSummaryViewModel>();
            CoveredDocumentList = new CoveredDocumentsCollectionViewModel(this.NavigationContext, false);
            AvailableDocumentsList = new CoveredDocumentsCollectionViewModel(this.NavigationContext, true);

            // Each document list is told the other is its counterpart, so the two collection view
            // models can move documents between covered and available.
            CoveredDocumentList.DocumentsToRemoveList = AvailableDocumentsList;
            AvailableDocumentsList.DocumentsToRemoveList = CoveredDocumentList;

            // An empty header exists from the start so SelectedFlag can write FlagId even in add
            // mode; Refresh replaces it when the edited entity has a flag parent.
            CoverageHeaderDetails = new CoverageDocumentHeaderDetailsViewModel(this.NavigationContext, true);

            if (this.NavigationContext != null)
            {
                // Dirty changes refresh command states, which is how SaveCommand becomes enabled
                // once anything is edited; Cleanup removes this handler.
                this.NavigationContext.IsDirtyChanged += this.OnNavigationContextIsDirtyChanged;
            }

            await GetAllDropDownData();
        }

        #region Commands

        /// <summary>
        /// Enabled only while the navigation context reports IsDirty.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Enabled only while the name picker has a selected item with an entity.
        /// </summary>
        public RelayCommand AddEquivalentDocCommand
        {
            get { return _addEquivalentDocCommand ?? (_addEquivalentDocCommand = new RelayCommand(AddEquivalentDocument, CanAddEquivalentDocument)); }
        }

        /// <summary>
        /// Both vessel-type commands take the selected items from the view as a sequence of
        /// objects.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddApplicableVesselTypeCommand
        {
            get { return _addApplicableVesselTypeCommand ?? (_addApplicableVesselTypeCommand = new RelayCommand<IEnumerable<object>>(AddApplicableVessels, CanAddApplicableVessels)); }
        }

        public RelayCommand<IEnumerable<object>> RemoveApplicableVesselTypeCommand
        {
            get { return _removeApplicableVesselTypeCommand ?? (_removeApplicableVesselTypeCommand = new RelayCommand<IEnumerable<object>>(RemoveApplicableVesselTypes, CanRemoveApplicableVesseTypes)); }
        }

        /// <summary>
        /// Has no can-execute check; the parameter is the DocumentId of the row to delete.
        /// </summary>
        public RelayCommand<string> DeleteEquivalentDocumentCommand
        {
            get { return _deleteEquivalentDocumentCommand ?? (_deleteEquivalentDocumentCommand = new RelayCommand<string>(DeleteEquivalentDocument)); }
        }
        #endregion

        #region Command Implementations

        /// <summary>
        /// Builds the list of available groups whose Identifier equals the selected one and starts
        /// GetAvailableDocuments with it; the handler returns before that load completes.
        /// </summary>
        private void AvailableDocumentsSelectionChanged(Lookup selectedItem)
        {
            if (this.AvailableDocumentTypeList != null && this.AvailableDocumentTypeList.Any() && selectedItem != null)
            {
                var selectedDocTypeId = this.AvailableDocumentTypeList.Where(x => x.Identifier == selectedItem.Identifier).Select(x => x.Identifier).ToList();

                var result = GetAvailableDocuments(selectedDocTypeId);
            }
        }

        /// <summary>
        /// Only the save and add-equivalent commands are refreshed here; other command states are
        /// left to the base implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._addEquivalentDocCommand != null)
            {
                this._addEquivalentDocCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog cannot close without a navigation context or while any load or save keeps the
        /// context busy.
        /// </summary>
        public override bool CanClose()
        {
            return this.NavigationContext != null && !this.NavigationContext.IsBusy;
        }
        
        /// <summary>
        /// Clears the candidate list, asks the service for document types in the given groups with
        /// IsCertificateOfCompetency false, and adds each as an inactive row. On cancellation data
        /// stays an empty list, so the list is left cleared; other exceptions propagate after
        /// RemoveIsBusy has run.
        /// </summary>
        private async Task GetAvailableDocuments(List<string> docTypeIds)
        {
            if (this.AvailableDocumentsList != null && this.AvailableDocumentsList.Any())
            {
                this.AvailableDocumentsList.Reset();
            }

            List<CrewDocumentTypeLookup> data = new List<CrewDocumentTypeLookup>();
            AddIsBusy();
            try
            {
                data = await VMService.DataService.SSCrewingAPI.GetCrewDocumentType(new CrewDocumentTypeRequest
                {
                    CdtIds = docTypeIds,
                    IsCertificateOfCompetency = false
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any() && this.AvailableDocumentsList != null)
            {
                // Rows get the available list's SelectionChangeAction so selecting them is
                // reported to that collection.
                AvailableDocumentsList.AddRange(data.Select(x => new CrewDocSummaryViewModel(new CrewDocSummary
                {
                    DocumentName = x.Description,
                    DocumentId = x.Identifier,
                    IsActive = false
                }, this.NavigationContext, false, this.AvailableDocumentsList.SelectionChangeAction)).ToList());
            }
        }

        /// <summary>
        /// Copies the picked identifier and description into the existing DocumentDetails object
        /// only when DocumentDetails is already set; it updates that object in place, so no change
        /// notification is raised for DocumentDetails itself.
        /// </summary>
        private async void DocumentNameChanged(BaseScrollItem<CrewDocumentTypeLookup> selectedDocumentName)
        {
            if (this.DocumentDetails != null && selectedDocumentName != null && selectedDocumentName.Entity != null)
            {
                this.DocumentDetails.Identifier = selectedDocumentName.Entity.Identifier;
                this.DocumentDetails.Description = selectedDocumentName.Entity.Description;                
            }
        }

        /// <summary>
        /// Any edit on the document type view model re-evaluates SaveCommand and
        /// AddEquivalentDocCommand.
        /// </summary>
        private void OnDocumentTypeDetailsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }


        /// <summary>
        /// Adds the picker's selection as a new active equivalent row without an EquivalentId.
        /// Reads DocumentNameList.SelectedItem.Entity without a null check, which the command's
        /// CanAddEquivalentDocument guarantees. Example: if a row with DocumentId "A" exists,
        /// picking "A" again shows the alert and adds nothing.
        /// </summary>
        private void AddEquivalentDocument()
        {
            if (this.DocumentTypeDetails != null && this.DocumentTypeDetails.Entity != null)
            {
                if (EquivalentDocumentList == null)
                {
                    EquivalentDocumentList = new SpecialisedObservableCollection<CrewDocSummaryViewModel>();
                }

                if (this.EquivalentDocumentList.Any(x => x.DocumentId == this.DocumentNameList.SelectedItem.Entity.Identifier))
                {
                    VMService.DialogService.Alert(new DialogParameters
                    {
                        Content = "The selected document is already defined as a document equivalent.",
                        OkButtonContent = "Ok",
                        Header = "Error"
                    });
                }
                else
                {
                    EquivalentDocumentList.Add(new CrewDocSummaryViewModel(this.NavigationContext, true)
                    {
                        IsActive = true,
                        DocumentId = this.DocumentNameList.SelectedItem.Entity.Identifier,
                        DocumentName = this.DocumentNameList.SelectedItem.Entity.Description
                    });
                }
            }            
            // Raised because a newly added row has no EquivalentId and can turn the delete column
            // on.
            RaisePropertyChanged(() => this.IsDeleteColumnVisible);
        }

       

        private bool CanAddEquivalentDocument()
        {
            return this.DocumentNameList != null && this.DocumentNameList.SelectedItem != null && this.DocumentNameList.SelectedItem.Entity != null;
        }

        
        private void Cancel()
        {
            Close();
        }

        private bool CanSave()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Copies dialog state onto DocumentTypeDetails.Entity, then saves. Equivalents are rebuilt
        /// only when the dialog list has rows; with an empty dialog list the entity's equivalents
        /// are left as they were.
        /// </summary>
        private async void Save()
        {
            if (this.DocumentTypeDetails != null && this.DocumentTypeDetails.Entity != null)
            {
                if (this.EquivalentDocumentList != null && this.EquivalentDocumentList.Any())
                {
                    if (this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1 == null)
                    {
                        this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1 = new List<CrewTrainingMatrixDocumentEquivalent1>();
                    }
                    this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1.Clear();
                    // Each row maps back with its EquivalentId, which is null for rows added in
                    // this dialog.
                    this.DocumentTypeDetails.Entity.CrewTrainingMatrixDocumentEquivalent1.AddRange(this.EquivalentDocumentList.Select(x => new CrewTrainingMatrixDocumentEquivalent1
                    {
                        Id = x.EquivalentId,
                        Active = x.IsActive,
                        DocumentIdEquivalent2 = x.DocumentId
                    }).ToList());
                }

                // First branch: the entity already has a flag parent and no documents are covered;
                // the header values are copied onto it and its children are replaced by an empty
                // list.
                if (this.CoverageHeaderDetails != null && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent != null
                    && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault() != null
                    && this.CoveredDocumentList != null && !this.CoveredDocumentList.Any())
                {
                    var parent = this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.First();
                    parent.CountryId = this.CoverageHeaderDetails.FlagId;
                    parent.AllFlags = this.CoverageHeaderDetails.IsAllFlags;
                    parent.Active = this.CoverageHeaderDetails.IsActive;                    
                    parent.CrewTrainingMatrixFlagDocumentChildren = new List<CrewTrainingMatrixFlagDocumentParentTypes.CrewTrainingMatrixFlagDocumentChild>();
                }
                else if (this.CoverageHeaderDetails != null && (this.CoverageHeaderDetails.IsDirty 
                    || (this.CoveredDocumentList != null && this.CoveredDocumentList.Any())))
                {
                    if (this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent == null)
                    {
                        this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent = new List<CrewTrainingMatrixFlagDocumentParent>();
                    }

                    if (!this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.Any())
                    {
                        this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.Add(new CrewTrainingMatrixFlagDocumentParent());
                    }

                    var parent = this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.First();                    
                    parent.CountryId = this.CoverageHeaderDetails.FlagId;
                    parent.AllFlags = this.CoverageHeaderDetails.IsAllFlags;
                    parent.Active = this.CoverageHeaderDetails.IsActive;

                    // Children are rebuilt from the covered rows, each keeping its CoverageId,
                    // Active flag and DocumentId.
                    if (this.CoveredDocumentList != null && this.CoveredDocumentList.Any() && this.DocumentTypeDetails.Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault() != null)
                    {
                        if (parent.CrewTrainingMatrixFlagDocumentChildren == null)
                        {
                            parent.CrewTrainingMatrixFlagDocumentChildren = new List<CrewTrainingMatrixFlagDocumentParentTypes.CrewTrainingMatrixFlagDocumentChild>();
                        }

                        if (!parent.CrewTrainingMatrixFlagDocumentChildren.Any())
                        {
                            parent.CrewTrainingMatrixFlagDocumentChildren.Add(new CrewTrainingMatrixFlagDocumentParentTypes.CrewTrainingMatrixFlagDocumentChild());
                        }
                        parent.CrewTrainingMatrixFlagDocumentChildren.Clear();
                        parent.CrewTrainingMatrixFlagDocumentChildren.AddRange(this.CoveredDocumentList.Select(x => new CrewTrainingMatrixFlagDocumentParentTypes.CrewTrainingMatrixFlagDocumentChild()
                        {
                            Id = x.CoverageId,
                            Active = x.IsActive,
                            DocumentId = x.DocumentId
                        }).ToList());
                    }
                }
            }

            // The dialog closes only when the save reports success through e.Data; on failure it
            // stays open for further edits.
            this.DocumentTypeDetails.SaveExecuted += (sender, e) =>
            {
                if (e.Data)
                {
                    //Invalidate lookup                    
                    ApiLookupCache.Instance.SSCrewing.CrewDocumentType.Invalidate();
                    CloseAfterSave();
                }
            };
            // Persistence itself is done by the document type view model; this method only
            // prepares its entity.
            await this.DocumentTypeDetails.Save();
        }

        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Replaces the current cancellation token before loading, so the token Refresh later
        /// obtains with GetCurrentCancellationToken belongs to this load.
        /// </summary>
        private async Task GetAllDropDownData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            // The archive-method list is the only asynchronous source; the vessel-type and unit
            // lists below are built synchronously once it finishes.
            await Task.WhenAll(this.SetDocumentArchiveMethodListAsync(cancelToken));
            GetAllVesselTypesList();
            GetApplicableVesselTypesList();
            GetContractLengthUnitsList();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads archive methods as key/value lookups for the CrewDocArchivedMethod attribute
        /// definition; a cancelled request leaves the previous list in place.
        /// </summary>
        private async Task SetDocumentArchiveMethodListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                this.DocumentArchiveMethodList = await VMService.DataService.SSSharedAPI.GetAttributeDefKeyValue(AttributeDefKeyName.CrewDocArchivedMethod.GetCachedKey(), token);
            }
            catch (OperationCanceledException)
            {
                //Ignore if request has been cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The vessel types are fixed in code and a new collection is created on each call,
        /// discarding any items moved by the add and remove commands.
        /// </summary>
        private void GetAllVesselTypesList()
        {
            this.AllVesselTypeList = new SpecialisedObservableCollection<Lookup>
            {
                new Lookup() { Description = "Accommodation Barge", Identifier="1"},
                new Lookup() { Description = "Bulk/Container Carrier", Identifier="2"},
                new Lookup() { Description = "Chemical Tanker (IMO I)", Identifier="3"},
                new Lookup() { Description = "Livestock Carrier", Identifier="4"},
                new Lookup() { Description = "Oil/Bulk/Ore Carrier", Identifier="5"},
                new Lookup() { Description = "Tanker-Crude", Identifier="6"}
            };
        }

        /// <summary>
        /// Starts the applicable list with two fixed entries, again as a new collection each call.
        /// </summary>
        private void GetApplicableVesselTypesList()
        {
            this.ApplicableVesselTypeList = new SpecialisedObservableCollection<Lookup>
            {
                new Lookup() { Description = "Tanker", Identifier="1"},
                new Lookup() { Description = "Offshore Support Vessel", Identifier="2"}
            };
        }

        /// <summary>
        /// One Lookup per ContractLengthUnit value, using the cached key as Identifier and the
        /// cached description as text.
        /// </summary>
        private void GetContractLengthUnitsList()
        {
            this.ContractLengthUnits = EnumsHelper.GetValues<ContractLengthUnit>().Select(unitItem =>
                     new Lookup()
                     {
                         Identifier = unitItem.GetCachedKey(),
                         Description = unitItem.GetCachedDescription()
                     }).ToList();
        }

        private bool CanAddApplicableVessels(IEnumerable<object> selectedItems)
        {
            return true;
        }

        /// <summary>
        /// Moves the selected Lookup items from AllVesselTypeList to ApplicableVesselTypeList. The
        /// selection is copied into itemsToRemove before any Remove, so removing from the source
        /// list does not alter the sequence being enumerated if selectedItems is tied to that
        /// list's selection.
        /// </summary>
        private void AddApplicableVessels(IEnumerable<object> selectedItems)
        {
            if (selectedItems != null)
            {
                var addedItems = selectedItems.OfType<Lookup>().ToList();

                this.ApplicableVesselTypeList.AddRange(addedItems);
                var itemsToRemove = new List<Lookup>();
                foreach (var item in selectedItems)
                {
                    var selectedItem = item as Lookup;
                    itemsToRemove.Add(selectedItem);
                }

                foreach (var selectedItem in itemsToRemove)
                {
                    this.AllVesselTypeList.Remove(selectedItem);
                }
            }
        }

        private bool CanRemoveApplicableVesseTypes(IEnumerable<object> selectedItems)
        {
            return true;
        }

        /// <summary>
        /// Mirror of AddApplicableVessels: moves the selected Lookup items back from
        /// ApplicableVesselTypeList to AllVesselTypeList, copying the selection first for the same
        /// reason.
        /// </summary>
        private void RemoveApplicableVesselTypes(IEnumerable<object> selectedItems)
        {
            if (selectedItems != null)
            {
                var removedItems = selectedItems.OfType<Lookup>().ToList();
                this.AllVesselTypeList.AddRange(removedItems);
                var itemsToRemove = new List<Lookup>();
                foreach (var item in selectedItems)
                {
                    var selectedItem = item as Lookup;
                    itemsToRemove.Add(selectedItem);
                }

                foreach (var selectedItem in itemsToRemove)
                {
                    this.ApplicableVesselTypeList.Remove(selectedItem);
                }
            }
        }

        /// <summary>
        /// Removes the first row with the given DocumentId, if any. AddEquivalentDocument rejects
        /// duplicate DocumentIds, so for rows added in the dialog at most one can match; for
        /// example "B" removes the row for "B" and leaves others untouched.
        /// </summary>
        private void DeleteEquivalentDocument(string documentId)
        {
            if (this.EquivalentDocumentList != null && this.EquivalentDocumentList.Any(x => x.DocumentId == documentId))
            {                
                this.EquivalentDocumentList.Remove(this.EquivalentDocumentList.First(x => x.DocumentId == documentId));

            }
            // Raised even when nothing was removed, so the column visibility is always recomputed
            // after a delete request.
            RaisePropertyChanged(() => this.IsDeleteColumnVisible);
        }

        /// <summary>
        /// Keeps DocForceExpiry in step with IsForceExpiry. When the flag is null or false the
        /// standard valid months and expiry unit are cleared, since they only apply to forced
        /// expiry; for example true keeps both values, false sets both to null.
        /// </summary>
        private void UpdateDocumentForceExpiryFieldValues()
        {
            if (DocumentTypeDetails != null)
            {
                DocumentTypeDetails.DocForceExpiry = IsForceExpiry;
            }
            
            if (DocumentTypeDetails != null && (!IsForceExpiry.HasValue || (IsForceExpiry.HasValue && !IsForceExpiry.Value)))
            {
                DocumentTypeDetails.DocStdValidMonths = null;
                DocumentTypeDetails.DocExpiryUnit = null;
            }
        }

        /// <summary>
        /// Clears both group lists, loads the group details once, and fills each list with its own
        /// new Lookup copies, skipping entries with a null Identifier or Description. On
        /// cancellation resultList stays empty, so both lists are left cleared.
        /// </summary>
        private async Task GetDocumentTypeList(CancellationToken token)
        {
            if (this.DocumentTypeList != null && this.DocumentTypeList.Any())
            {
                this.DocumentTypeList.Reset();
            }

            if (this.AvailableDocumentTypeList != null && this.AvailableDocumentTypeList.Any())
            {
                this.AvailableDocumentTypeList.Reset();
            }

            var resultList = new List<Lookup>();
            AddIsBusy();
            try
            {
                resultList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewDocTypeGroupDetails(false, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore if request has been cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (resultList != null && resultList.Any())
            {
                this.DocumentTypeList.AddRange(resultList.Where(x => x.Identifier != null && x.Description != null).Select(x => new Lookup()
                {
                    Identifier = x.Identifier,
                    Description = x.Description
                }).ToList());

                this.AvailableDocumentTypeList.AddRange(resultList.Where(x => x.Identifier != null && x.Description != null).Select(x => new Lookup()
                {
                    Identifier = x.Identifier,
                    Description = x.Description
                }).ToList());
            }
        }


        /// <summary>
        /// Only loads when Countries is null, so repeated Refresh calls reuse the first result
        /// until Cleanup discards it.
        /// </summary>
        private async Task GetCountries(CancellationToken cancelToken)
        {           
            if (this.Countries == null)
            {                
                AddIsBusy();
                try
                {
                    this.Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //Ignore if request has been cancelled
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Sets the picker's DocumentTypeIdList to the identifiers matching the selection, or null
        /// when nothing is selected or the selection is not in the list. Example: selecting group
        /// "PP" gives ["PP"]; clearing the selection gives null.
        /// </summary>
        private void OnDocumentTypeListSelectionChanged(Lookup selectedItem)
        {
            if (this.DocumentTypeList != null && this.DocumentTypeList.Any() && this.DocumentNameList != null)
            {
                this.DocumentNameList.DocumentTypeIdList = selectedItem != null && this.DocumentTypeList.Any(x => x.Identifier == selectedItem.Identifier) ?
                  this.DocumentTypeList.Where(x => x.Identifier == selectedItem.Identifier).Select(x => x.Identifier).ToList() : null;
            }
        }

        /// <summary>
        /// Keeps SaveCommand's enabled state in step with the context's IsDirty.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }


        #endregion

        #region Cleanup

        /// <summary>
        /// Detaches the dirty handler first, then cleans up and releases every collection, child
        /// view model and command.
        /// </summary>
        public override void Cleanup()
        {
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= this.OnNavigationContextIsDirtyChanged;
            }

            if(this.DocumentTypeList != null)
            {
                this.DocumentTypeList.CleanupItems();
                this.DocumentTypeList = null;
            }

            if (this.AvailableDocumentTypeList != null)
            {
                this.AvailableDocumentTypeList.Clear();
                this.AvailableDocumentTypeList = null;
            }
            
            if (this.DocumentNameList != null)
            {
                this.DocumentNameList.Cleanup();
                this.DocumentNameList = null;
            }

            // Fields are used directly here, so no property-changed notification is raised for
            // these members while tearing down.
            if (this._documentTypeDetails != null)
            {
                this._documentTypeDetails.Cleanup();
                this._documentTypeDetails = null;
            }

            if (this._equivalentDocumentsList != null)
            {
                this._equivalentDocumentsList.CleanupItems();
                this._equivalentDocumentsList.Clear();
                this._equivalentDocumentsList = null;
            }

            if (this.CoverageHeaderDetails != null)
            {
                this.CoverageHeaderDetails.Cleanup();
                this.CoverageHeaderDetails = null;
            }

            if (this.CoveredDocumentList != null)
            {
                this.CoveredDocumentList.Cleanup();
                this.CoveredDocumentList.Clear();
                this.CoveredDocumentList = null;
            }

            if (this._availableDocumentsList != null)
            {
                this._availableDocumentsList.CleanupItems();
                this._availableDocumentsList.Clear();
                this._availableDocumentsList = null;
            }
         

            if (this._allVesselTypeList != null)
            {
                this._allVesselTypeList.CleanupItems();
                this._allVesselTypeList.Clear();
                this._allVesselTypeList = null;
            }

            if (this._applicableVesselTypeList != null)
            {
                this._applicableVesselTypeList.CleanupItems();
                this._applicableVesselTypeList.Clear();
                this._applicableVesselTypeList = null;
            }

            if (this._contractLengthUnits != null)
            {
                this._contractLengthUnits.Clear();
                this._contractLengthUnits = null;
            }
       
            if (this._saveCommand != null)
            {
                this._saveCommand = null;
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand = null;
            }

            

            if (this._addApplicableVesselTypeCommand != null)
            {
                this._addApplicableVesselTypeCommand = null;
            }

            if (this._removeApplicableVesselTypeCommand != null)
            {
                this._removeApplicableVesselTypeCommand = null;
            }

            if (this.SelectedEquivalentDocument != null)
            {
                this.SelectedEquivalentDocument.Cleanup();
                this.SelectedEquivalentDocument = null;
            }

            if (this.Countries != null)
            {
                this.Countries.Clear();
                this.Countries = null;
            }

            // CoverageHeaderDetails is already null at this point, so the SelectedFlag setter
            // writes no FlagId.
            this.SelectedFlag = null;
            this._addEquivalentDocCommand = null;
            this._deleteEquivalentDocumentCommand = null;

            // Base cleanup runs last, after this view model has released its own members.
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
