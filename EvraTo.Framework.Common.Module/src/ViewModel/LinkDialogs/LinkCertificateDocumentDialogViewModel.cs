/*
 * Drives a dialog where the user picks certificates or documents from a searchable list of
 * available ones and moves them into a mapped list for one job, then hands the changed mappings
 * back to whoever opened it. RefreshAsync reads a CertificateDocumentNavigationParameter into
 * fields, then loads the vessel header, the system-area path and the document-type groups. After
 * that it seeds the mapped list with the items passed in and hides their document IDs from the
 * available list. The add and remove commands move the selected items between the two collections
 * and mark the dialog dirty, and search reloads the available list while excluding mapped
 * documents. Linking validates every mapped item, sends the dirty or deleted ones through the
 * default Messenger under the parent ID token, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    /// <summary>
    /// Represents View Model for LinkCertificateDocumentDialogPage
    /// This class is used to link Certificate/Document against the provided Job
    /// </summary>
    public class LinkCertificateDocumentDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Filled by ExtractNavigationParameter; a parameter of another type leaves these fields
        /// with the values they already had.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// When empty or whitespace, GetSystemAreaPath skips the hierarchy lookup and
        /// SystemAreaHierarchyList ends up null.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _vesselId;
        private string _jobType;
        /// <summary>
        /// Items already linked to the job when the dialog opened. This is null when the
        /// parameter's collection is not a List of this type, because it is read with an as cast.
        /// It supplies both the exclusion IDs and the seed for the editable mapped collection.
        /// </summary>
        private List<CertificateDocumentForMappingResponseViewModel> _alreadyMappedCertificatesList;
        /// <summary>
        /// Used as the Messenger token when the linked items are sent, so only recipients
        /// registered under the same token receive them.
        /// </summary>
        private string _parentId;
        private string _searchText;
        private Lookup _selectedGroupType;
        private SpecialisedObservableCollection<Lookup> _documentTypeList;
        private CertificationAndTrainingCollectionViewModel _certificateDocumentsList;
        private CertificationAndTrainingEditableCollectionViewModel _mappedCertificateDocumentList;
        private CertificateDocumentForMappingRequest _request;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isEnableGroupType;
        private string _jobName;
        private string _jobTypeName;
        private string _jobSubTypeName;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets SearchText
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }

            set
            {
                // Set returns true only when the value really changed, so the command states are
                // re-evaluated once per actual edit.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets SelectedGroupType
        /// </summary>
        public Lookup SelectedGroupType
        {
            get { return _selectedGroupType; }
            set
            {
                // A newly chosen group can enable search on its own, even while the search text is
                // empty.
                if (Set(() => SelectedGroupType, ref _selectedGroupType, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets DocumentTypeList
        /// </summary>
        public SpecialisedObservableCollection<Lookup> DocumentTypeList
        {
            get { return _documentTypeList; }
            set
            {
                base.Set(() => DocumentTypeList, ref _documentTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets CertificateDocumentsList
        /// </summary>
        public CertificationAndTrainingCollectionViewModel CertificateDocumentsList
        {
            get { return _certificateDocumentsList; }
            set
            {
                base.Set(() => CertificateDocumentsList, ref _certificateDocumentsList, value);
            }
        }

        /// <summary>
        /// Gets or sets MappedCertificateDocumentList
        /// </summary>
        public CertificationAndTrainingEditableCollectionViewModel MappedCertificateDocumentList
        {
            get { return _mappedCertificateDocumentList; }
            set
            {
                base.Set(() => MappedCertificateDocumentList, ref _mappedCertificateDocumentList, value);
            }
        }

        /// <summary>
        /// Gets or sets Request
        /// </summary>
        public CertificateDocumentForMappingRequest Request
        {
            get { return _request; }
            set
            {
                base.Set(() => Request, ref _request, value);
            }
        }

        /// <summary>
        /// Gets or sets SystemAreaHierarchyList
        /// </summary>
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                base.Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Gets or sets VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                base.Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets IsEnableGroupType
        /// </summary>
        public bool IsEnableGroupType
        {
            get { return _isEnableGroupType; }
            set
            {
                base.Set(() => IsEnableGroupType, ref _isEnableGroupType, value);
            }
        }

        /// <summary>
        /// Gets JobName
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
        }

        /// <summary>
        /// Gets JobTypeName
        /// </summary>
        public string JobTypeName
        {
            get { return _jobTypeName; }
        }

        /// <summary>
        /// Gets JobSubTypeName
        /// </summary>
        public string JobSubTypeName
        {
            get { return _jobSubTypeName; }
        }
        #endregion

        #region Private Commands

        /// <summary>
        /// These backing fields stay null until the matching command property is first read;
        /// RaiseCommandChanges checks them so it never creates a command just to notify it.
        /// </summary>
        private RelayCommand<IEnumerable> _addCertificateDocumentCommand;
        private RelayCommand<IEnumerable> _removeCertificateDocumentCommand;
        private RelayCommand _linkCertificateDocumentCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Public Commands

        /// <summary>
        /// Gets AddCertificateDocumentCommand
        /// </summary>
        public RelayCommand<IEnumerable> AddCertificateDocumentCommand
        {
            get
            {
                // The parameter the view passes is not used by CanAddCertificateDocument, which
                // reads the available list's own SelectedItems instead.
                return _addCertificateDocumentCommand
                    ?? (_addCertificateDocumentCommand = new RelayCommand<IEnumerable>(
                    AddCertificateDocument,
                    CanAddCertificateDocument));
            }
        }

        /// <summary>
        /// Gets RemoveCertificateDocumentCommand
        /// </summary>
        public RelayCommand<IEnumerable> RemoveCertificateDocumentCommand
        {
            get
            {
                return _removeCertificateDocumentCommand
                    ?? (_removeCertificateDocumentCommand = new RelayCommand<IEnumerable>(
                    RemoveCertificateDocument,
                    CanRemoveCertificateDocument));
            }
        }

        /// <summary>
        /// Gets LinkCertificateDocumentCommand
        /// </summary>
        public RelayCommand LinkCertificateDocumentCommand
        {
            get
            {
                return _linkCertificateDocumentCommand
                    ?? (_linkCertificateDocumentCommand = new RelayCommand(
                    LinkCertificateDocument,
                    CanLinkCertificateDocument));
            }
        }

        /// <summary>
        /// Gets SearchCommand
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(
                    Search,
                    CanSearch));
            }
        }

        /// <summary>
        /// Gets ClearCommand
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // No can-execute predicate is given, so Clear is always enabled.
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(
                    Clear));
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Executes Refresh
        /// </summary>
        /// <param name="parameter">Navigation Parameter</param>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Order matters here. The parameter must be read first because the vessel, system-area
            // and mapping steps use the fields it fills. The exclusion IDs are then built before
            // the mapped list is seeded and counted.
            ExtractNavigationParameter(parameter);
            // Cancelling the dialog token also cancels any load running in the available documents
            // list.
            Token.Register(() => CertificateDocumentsList.Cancel());
            RegisterNotification();
            await GetVesselHeaderDetail();
            await GetSystemAreaPath(Token);
            await GetDocumentTypeList(Token);
            RemoveAlreadyAddedCertificates();
            SetAlreadyMappedCertificates();
            SetMappedItemsCount();
        }

        /// <summary>
        /// Gets the dialog's current cancellation token; cancelling it stops the loads made with it.
        /// </summary>
        private CancellationToken Token
        {
            // Fetched anew on every access, so each step in RefreshAsync gets whichever token is
            // current at that moment.
            get { return GetCurrentCancellationToken(); }
        }

        /// <summary>
        /// Re-evaluates the map command whenever the selection in the available documents changes.
        /// </summary>
        private void RegisterNotification()
        {
            if (CertificateDocumentsList != null)
            {
                // Plain assignment replaces any earlier handler, so running this on every refresh
                // does not stack callbacks.
                CertificateDocumentsList.OnSelectedItemsChanged = RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Executes Initialise
        /// </summary>
        protected override void Initialise()
        {
            // The collections are created here so RegisterNotification, Search and
            // GetDocumentTypeList can use them; GetDocumentTypeList adds to DocumentTypeList
            // without checking it for null.
            DocumentTypeList = new SpecialisedObservableCollection<Lookup>();
            CertificateDocumentsList = new CertificationAndTrainingCollectionViewModel(NavigationContext);
            MappedCertificateDocumentList = new CertificationAndTrainingEditableCollectionViewModel(NavigationContext);
            base.Initialise();
        }

        /// <summary>
        /// Raise Command Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Each notification is guarded by its backing field, since a command that has never
            // been read has no can-execute state to refresh.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_addCertificateDocumentCommand != null)
            {
                AddCertificateDocumentCommand.RaiseCanExecuteChanged();
            }

            if (_removeCertificateDocumentCommand != null)
            {
                RemoveCertificateDocumentCommand.RaiseCanExecuteChanged();
            }

            if (_linkCertificateDocumentCommand != null)
            {
                LinkCertificateDocumentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Executes Validate
        /// </summary>
        /// <returns>bool</returns>
        public override bool Validate()
        {
            // The non-short-circuit & makes every mapped item run its own Validate, even after one
            // has failed. For items that are valid, invalid and valid, the flag ends false and all
            // three are still checked.
            bool IsValid = true;
            if (MappedCertificateDocumentList != null && MappedCertificateDocumentList.Any())
            {
                MappedCertificateDocumentList.ForEach(x =>
                {
                    IsValid = x.Validate() & IsValid;
                });
            }

            if (!IsValid)
            {
                // Only one warning is shown, however many items failed.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select at least one required by.");
            }

            // Both the base rules and the item rules must pass, and & still evaluates
            // base.Validate when the items have already failed.
            return base.Validate() & IsValid;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets Vessel Header Details
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is kept across refreshes; only its vessel ID is updated before
            // it reloads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy marker is released in finally, so a failing header refresh does not leave
            // the dialog marked busy.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets System Area Path
        /// </summary>
        /// <param name="cancelToken">cancelToken</param>
        /// <returns>Task</returns>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            // This stays null when the area ID is blank or the call is cancelled. In both cases
            // the else branch below sets the hierarchy to null instead of keeping the earlier
            // value.
            List<SystemAreaHierarchyResponse> areaPathList = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // If OperationCanceledException is raised, leave the value as is
            }

            if (areaPathList != null && areaPathList.Any())
            {
                // Sorted by Index from high to low, so indexes 0, 1, 2 come out as 2, 1, 0.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Searches certificates based on Search Text and Document Type
        /// </summary>
        private void Search()
        {
            // With no group selected, CdtId is null and the search runs on the text alone.
            CertificateDocumentForMappingRequest request = new CertificateDocumentForMappingRequest
            {
                DocDesc = _searchText,
                CdtId = SelectedGroupType?.Identifier
            };

            CertificateDocumentsList.SearchRequest = request;

            // The exclusion IDs are rebuilt from mapped items not flagged IsDeleted, so a deleted
            // mapping is no longer hidden from the results. When the mapped list is empty, the
            // current IDs are kept as they are.
            if (CertificateDocumentsList.LinkedDocsIds != null)
            {
                if (MappedCertificateDocumentList != null && MappedCertificateDocumentList.Any())
                {
                    CertificateDocumentsList.LinkedDocsIds.Clear();
                    CertificateDocumentsList.LinkedDocsIds.AddRange(MappedCertificateDocumentList.Where(x => x.IsDeleted == false).Select(x => x.DocId));
                }
            }

            // Existing results are emptied so that Refresh reloads the list using the new request.
            if (CertificateDocumentsList != null && CertificateDocumentsList.Any())
            {
                CertificateDocumentsList.Clear();
            }

            CertificateDocumentsList.Refresh();
        }

        /// <summary>
        /// Determines whether Search can be performed
        /// </summary>
        /// <returns>true or false</returns>
        private bool CanSearch()
        {
            // Search needs non-blank text or a chosen group; with only spaces typed and no group,
            // it stays disabled.
            return !string.IsNullOrWhiteSpace(_searchText) || SelectedGroupType != null;
        }

        /// <summary>
        /// Clears the Search fields
        /// </summary>
        private void Clear()
        {
            // When IsEnableGroupType is false, the selected group is kept, so it can still enable
            // search after the text is cleared.
            if (IsEnableGroupType)
            {
                SelectedGroupType = null;
            }

            // Assigning through the property raises the change notification and re-evaluates the
            // commands.
            SearchText = null;
        }

        /// <summary>
        /// Extracts the params required on initial load
        /// </summary>
        /// <param name="parameter">object</param>
        private void ExtractNavigationParameter(object parameter)
        {
            // Any other parameter type returns silently and leaves the fields from an earlier load
            // in place.
            if (parameter == null || !(parameter is CertificateDocumentNavigationParameter))
            {
                return;
            }

            CertificateDocumentNavigationParameter navigationParameter = parameter as CertificateDocumentNavigationParameter;
            _jobId = navigationParameter.JobId;
            _selectedSystemAreaId = navigationParameter.SystemAreaId;
            _vesselId = navigationParameter.VesselId;
            _jobType = navigationParameter.JobType;
            // The as cast yields null when the passed collection is not a List of this type. In
            // that case the exclusion and edit-seeding steps are skipped.
            _alreadyMappedCertificatesList = navigationParameter.MappedCertificateDocumentsList as List<CertificateDocumentForMappingResponseViewModel>;
            IsEnableGroupType = navigationParameter.IsEnableGroupType;
            _parentId = navigationParameter.ParentId;
            _jobName = navigationParameter.JobName;
            // The job name properties have no setters, so a change notification is raised by hand
            // after each backing field is written.
            RaisePropertyChanged(() => JobName);
            // The type name is taken from the same JobType value that fills _jobType.
            _jobTypeName = navigationParameter.JobType;
            RaisePropertyChanged(() => JobTypeName);
            _jobSubTypeName = navigationParameter.JobSubTypeName;
            RaisePropertyChanged(() => JobSubTypeName);
        }

        /// <summary>
        /// Sets Count of Mapped Items which is diaplyed in the UI
        /// </summary>
        private void SetMappedItemsCount()
        {
            if (MappedCertificateDocumentList != null)
            {
                // Counts only the items not flagged as deleted; three mapped items with one
                // deleted give 2.
                MappedCertificateDocumentList.MappedCertCount = MappedCertificateDocumentList.Where(x => x.IsDeleted == false).Count();
            }
        }

        /// <summary>
        /// Determines whether Certificates can be added
        /// </summary>
        /// <param name="selectedCertificates">IEnumerable</param>
        /// <returns>true or false</returns>
        private bool CanAddCertificateDocument(IEnumerable selectedCertificates)
        {
            // The command parameter is not consulted. The command is enabled when the available
            // list is not busy and holds at least one selected item of the mapping type.
            return CertificateDocumentsList != null &&
                !(CertificateDocumentsList.IsBusy) &&
                CertificateDocumentsList.SelectedItems != null &&
                CertificateDocumentsList.SelectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().Any();
        }

        /// <summary>
        /// Adds Documents against the current Job from All Documents Section
        /// </summary>
        /// <param name="selectedCertificates">IEnumerable</param>
        private void AddCertificateDocument(IEnumerable selectedCertificates)
        {
            if (MappedCertificateDocumentList != null)
            {
                // MapItems receives the selection the view passed in. AddIsDirty then marks the
                // dialog as having unsaved changes.
                MappedCertificateDocumentList.MapItems(selectedCertificates);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Determines whether Certificates can be removed
        /// </summary>
        /// <param name="selectedCertificates">IEnumerable</param>
        /// <returns>true or false</returns>
        private bool CanRemoveCertificateDocument(IEnumerable selectedCertificates)
        {
            return MappedCertificateDocumentList != null &&
                !(MappedCertificateDocumentList.IsBusy) &&
                MappedCertificateDocumentList.SelectedItems != null &&
                MappedCertificateDocumentList.SelectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().Any();
        }

        /// <summary>
        /// Removes Documents added to the Mapped Collection
        /// </summary>
        /// <param name="selectedCertificates">IEnumerable</param>
        private void RemoveCertificateDocument(IEnumerable selectedCertificates)
        {
            if (MappedCertificateDocumentList != null && CertificateDocumentsList != null)
            {
                // Items are moved back only when the available list has a transfer action. The
                // dialog is marked dirty in either case.
                if (CertificateDocumentsList.TransferItemsAction != null)
                {
                    CertificateDocumentsList.MapItems(selectedCertificates);
                    CertificateDocumentsList.TransferItemsAction(selectedCertificates);
                }

                AddIsDirty();
            }
        }

        /// <summary>
        /// Determines whether Certificates can be linked to the current Job
        /// </summary>
        /// <returns>true or false</returns>
        private bool CanLinkCertificateDocument()
        {
            // Enabled only while at least one mapped item is dirty; a list of unchanged items
            // keeps Link disabled.
            return MappedCertificateDocumentList != null &&
                MappedCertificateDocumentList.Any() &&
                MappedCertificateDocumentList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Links Certificates to the current Job
        /// </summary>
        private void LinkCertificateDocument()
        {
            // Validation runs first, so a failing item shows the warning and the dialog stays
            // open.
            if (Validate())
            {
                if (MappedCertificateDocumentList != null &&
                MappedCertificateDocumentList.Any() &&
                MappedCertificateDocumentList.Any(x => x.IsDirty))
                {
                    List<CertificateDocumentForMappingResponseViewModel> mappedItems = new List<CertificateDocumentForMappingResponseViewModel>();
                    // Deleted items are sent along with dirty ones, so removals are included as
                    // well as changes. Items that are neither dirty nor deleted are left out.
                    mappedItems.AddRange(MappedCertificateDocumentList.Where(x => x.IsDirty || x.IsDeleted));

                    // The MvvmLight Messenger delivers this only to recipients registered for this
                    // list type under the _parentId token.
                    Messenger.Default.Send(mappedItems, _parentId);

                    // The dialog closes only after a send, which needs both a passing validation
                    // and at least one dirty item.
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Excludes Items which are already present in Mapped Certificates Collection
        /// </summary>
        private void RemoveAlreadyAddedCertificates()
        {
            if (CertificateDocumentsList != null)
            {
                // Created on first use, so the add below and the rebuild in Search always have a
                // list to fill.
                if (CertificateDocumentsList.LinkedDocsIds == null)
                {
                    CertificateDocumentsList.LinkedDocsIds = new List<string>();
                }

                if (_alreadyMappedCertificatesList != null && _alreadyMappedCertificatesList.Any())
                {
                    // Every incoming mapped ID is excluded, whether deleted or not, so documents
                    // already on the job do not show up as available.
                    CertificateDocumentsList.LinkedDocsIds.AddRange(_alreadyMappedCertificatesList.Select(x => x.DocId).ToList());
                }
            }
        }

        /// <summary>
        /// Set Mapped Certificates to Editable Collection
        /// </summary>
        private void SetAlreadyMappedCertificates()
        {
            if (MappedCertificateDocumentList != null && _alreadyMappedCertificatesList != null)
            {
                // Seeds the editable list with the items passed in, so they appear as mapped
                // before the user changes anything.
                MappedCertificateDocumentList.SetItemsForEdit(_alreadyMappedCertificatesList);
            }
        }

        /// <summary>
        /// Gets Document Type List
        /// </summary>
        /// <param name="token">token</param>
        /// <returns>Task</returns>
        private async Task GetDocumentTypeList(CancellationToken token)
        {
            // Emptied first, so a repeated refresh does not duplicate the groups.
            if (DocumentTypeList != null && DocumentTypeList.Any())
            {
                DocumentTypeList.Clear();
            }

            // Starts as an empty list, so a cancelled call adds nothing. The emptied collection
            // then skips the preselection, and SelectedGroupType keeps its value.
            List<Lookup> resultList = new List<Lookup>();

            try
            {
                resultList = await VMService.DataService.CrewingDataserviceAPI.GetCrewDocTypeGroupDetails(false, token);
            }
            catch (OperationCanceledException)
            {
                // If OperationCanceledException is raised, leave the value as is
            }

            if (resultList != null && resultList.Any())
            {
                // Entries missing an identifier or a description are dropped. The remaining ones
                // are copied into new Lookup objects that hold only those two values.
                DocumentTypeList.AddRange(resultList.Where(x => x.Identifier != null && x.Description != null).Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }).ToList());
            }

            if (DocumentTypeList != null && DocumentTypeList.Any())
            {
                // Preselects the group with this fixed identifier; if no entry matches,
                // FirstOrDefault sets the selection to null. Through the property setter, this
                // also re-evaluates whether search is enabled.
                SelectedGroupType = DocumentTypeList.FirstOrDefault(x => x.Identifier == "MRCA00000001");
            }
        }
        #endregion
    }
}
