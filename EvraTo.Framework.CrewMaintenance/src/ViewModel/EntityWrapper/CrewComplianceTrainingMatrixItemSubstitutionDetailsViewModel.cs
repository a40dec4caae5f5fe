/*
 * Wraps a crew training-matrix substitution record so a view can edit it through template,
 * document, rank, substitution and nationality dropdowns, and writes each choice's id and
 * description back onto the entity. Choosing a template loads that template's matrix items and
 * limits the document list to their documents. Choosing a document reloads the items for that
 * template and document and limits the rank list to their ranks. Each change re-derives TmiId from
 * the loaded items. Four static lists act as a shared cache that LoadSubstituitionCachedData fills
 * and the per-instance loaders read before falling back to the services. Validation rules decide
 * which selections are required from the combination of ids currently set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Substitution;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
	/// <summary>
	/// Entity wrapper whose bound properties pass straight through to the wrapped response, so
	/// every selection handler changes the entity directly and marks it dirty.
	/// </summary>
	public class CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel : BaseEntityWrapper<CrewTrainingMatrixItemSubstitutionDetailsResponse>
	{
        #region Variable

        /// <summary>
        /// Matrix items last fetched for the current template, and after a document fetch for that
        /// template and document; IsAnyOrAllRank and UpdateTmiID read them, and a cancelled fetch
        /// leaves the previous items in place.
        /// </summary>
        List<CrewTrainingMatrixItemDetailsResponse> _crewTrainingMatrixItemDetails;

        /// <summary>
        /// Static, so one copy is shared by every instance; null means not yet loaded, and the Get
        /// methods below call the services whenever a list is null or empty.
        /// </summary>
        static List<CrewMasterDocumentDetailResponse> _persistentDocumentList;
        static List<CrewRanksDetailsResponse> _persistentRankList;
        static List<Lookup> _persistentNationalityList;
        static List<CrewTrainingMatrixComplianceDetailsResponse> _persistentSubstitutionList;

        /// <summary>
        /// Dropdown sources bound by the view; the loaders refill these same instances with
        /// AddRange after Cleanup instead of replacing them.
        /// </summary>
        SpecialisedObservableCollection<CrewMasterDocumentDetailResponse> _documentDetailsList;
        SpecialisedObservableCollection<CrewRanksDetailsResponse> _rankDetailsList;
        SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse> _substitutionDetailsList;
        /// <summary>
        /// Template dropdown source; UpdateSelectedItemDetails refreshes it with IsFetchAllData set
        /// and then looks up the entity's template in it.
        /// </summary>
        NewCrewTrainingMatrixLookupControlViewModel _templateLookup;
        SpecialisedObservableCollection<Lookup> _nationalityList;

        /// <summary>
        /// Backing fields for the selections; some code assigns these directly and raises
        /// PropertyChanged itself, so the setter's change handlers do not run.
        /// </summary>
        CrewTrainingMatrixTemplateDetailsResponseViewModel _selectedTemplate;
        CrewMasterDocumentDetailResponse _selectedDocument;
        CrewRanksDetailsResponse _selectedRank;
        CrewTrainingMatrixComplianceDetailsResponse _selectedSubstitution;
        Lookup _selectedNationality;

        #endregion
        #region Property

        #region Collection

        public SpecialisedObservableCollection<CrewMasterDocumentDetailResponse> DocumentDetailsList
        {
            get { return _documentDetailsList; }
            set { Set(() => DocumentDetailsList, ref _documentDetailsList, value); }
        }
        public SpecialisedObservableCollection<CrewRanksDetailsResponse> RankDetailsList
        {
            get { return _rankDetailsList; }
            set { Set(() => RankDetailsList, ref _rankDetailsList, value); }
        }
        public SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse> SubstitutionDetailsList
        {
            get { return _substitutionDetailsList; }
            set { Set(() => SubstitutionDetailsList, ref _substitutionDetailsList, value); }
        }
        public NewCrewTrainingMatrixLookupControlViewModel TemplateLookup
        {
            get { return _templateLookup; }
            set { Set(() => TemplateLookup, ref _templateLookup, value); }
        }
        public SpecialisedObservableCollection<Lookup> NationalityList
        {
            get { return _nationalityList; }
            set { Set(() => NationalityList, ref _nationalityList, value); }
        }

        #endregion
        #region Selected Item

        public CrewTrainingMatrixTemplateDetailsResponseViewModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            // Set returns true only when the value actually changes, so reselecting the same
            // template does not reload documents.
            set { if (Set(() => SelectedTemplate, ref _selectedTemplate, value)) { TemplateLookupSelectionChanged(value); } }
        }
        public CrewMasterDocumentDetailResponse SelectedDocument
        {
            get { return _selectedDocument; }
            // A new document clears RankId and RankDescription on the entity, because ranks are
            // loaded per document and an earlier rank may no longer apply; the _selectedRank field
            // itself is not reset here.
            set { if (Set(() => SelectedDocument, ref _selectedDocument, value)) { SelectedDocumentChange(value); SelectedRankChange(null); } }
        }
        public CrewRanksDetailsResponse SelectedRank
        {
            get { return _selectedRank; }
            // Nationality notification is raised too because the nationality rule reads RankId, so
            // the view can query it again.
            set { if (Set(() => SelectedRank, ref _selectedRank, value)) { SelectedRankChange(value); RaisePropertyChanged(() => this.SelectedNationality); } }
        }
        public CrewTrainingMatrixComplianceDetailsResponse SelectedSubstitution
        {
            get { return _selectedSubstitution; }
            // Copies the chosen rule's id and description onto the entity; no list depends on it.
            set { if (Set(() => SelectedSubstitution, ref _selectedSubstitution, value)) {SelectedSubstitutionChange(value);} }
        }
        public Lookup SelectedNationality
        {
            get { return _selectedNationality; }
            // Rank notification is raised too because the rank rule reads NationalityId when no
            // template is set.
            set { if (Set(() => SelectedNationality, ref _selectedNationality, value)) {NationalitySelectionChanged(value); RaisePropertyChanged(() => this.SelectedRank);} }
        }

        #endregion

        #region Is Any Or All Rank

        /// <summary>
        /// True when the loaded items hold an entry for the selected document with a blank RankId,
        /// meaning the item applies to every rank; the rank rule then does not require a rank.
        /// Example: items {D1, ""} and {D1, R1} with D1 selected give true.
        /// </summary>
        bool IsAnyOrAllRank
        {
            get { return SelectedTemplate != null && SelectedDocument != null && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => x.DocumentId == SelectedDocument.DocId && string.IsNullOrWhiteSpace(x.RankId)); }
        }

        #endregion

        #endregion
        #region Asynchronous Method
        /// <summary>
        /// Syncs the dropdowns and selections with the entity's stored ids. On initial load the
        /// lists come from the arguments and the entity's DocumentDetails; otherwise they come from
        /// the cache or services and are resolved through the selection helpers.
        /// </summary>
        public async Task UpdateSelectedItemDetails(bool isInitialLoad, List<CrewTrainingMatrixComplianceDetailsResponse> substitutionDetailsList = null, List<Lookup> nationalityList = null)
        {
            var token = GetCurrentCancellationToken();
            // IsFetchAllData is set only for this refresh and then reset, so later lookups run
            // with it off.
            _templateLookup.IsFetchAllData = true;
            await _templateLookup.RefreshAsync();
            _templateLookup.IsFetchAllData = false;

            // Assigns the backing field rather than SelectedTemplate so
            // TemplateLookupSelectionChanged does not run and does not clear the stored document
            // and rank.
            _selectedTemplate = _templateLookup != null && _templateLookup.Any() ? _templateLookup.FirstOrDefault(x => x.TemplateId == TemplateId) : null;
            RaisePropertyChanged(() => this.SelectedTemplate);

            // Initial load builds new collections holding only id and description; an empty or
            // null argument sets that collection to null, replacing the one made in OnInitialised.
            if (isInitialLoad)
            {
                // Each collection gets new objects built from the id and description of the passed
                // items, not the passed objects themselves.
                SubstitutionDetailsList = substitutionDetailsList != null && substitutionDetailsList.Any() ? new SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse>(substitutionDetailsList.Select(x => new CrewTrainingMatrixComplianceDetailsResponse() { TmcId = x.TmcId, TmcDescription = x.TmcDescription })) : null;
                NationalityList = nationalityList != null && nationalityList.Any() ? new SpecialisedObservableCollection<Lookup>(nationalityList.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description })) : null;

                /// Document list
                DocumentDetailsList = Entity != null && Entity.DocumentDetails != null ? new SpecialisedObservableCollection<CrewMasterDocumentDetailResponse>(Entity.DocumentDetails.Select(x => new CrewMasterDocumentDetailResponse() { DocId = x.DocumentId, DocDescription = x.Document })) : null;

                /// Rank list
                RankDetailsList = Entity != null && Entity.DocumentDetails != null && Entity.DocumentDetails.Any(x => x.DocumentId == DocumentId) ? new SpecialisedObservableCollection<CrewRanksDetailsResponse>(Entity.DocumentDetails.Where(x => x.DocumentId == DocumentId).SelectMany(x => x.RankDetails).Select(r => new CrewRanksDetailsResponse() { RankId = r.RankId, Description = r.RankName})) : null;

                // Backing fields again, so the loaded ids stay on the entity untouched and no
                // matrix-item or rank fetch is started; a stored id missing from a list leaves
                // that selection null.
                _selectedSubstitution = SubstitutionDetailsList != null && SubstitutionDetailsList.Any() ? SubstitutionDetailsList.FirstOrDefault(x => x.TmcId == TmcId) : null;
                _selectedNationality = NationalityList != null && NationalityList.Any() ? NationalityList.FirstOrDefault(x => x.Identifier == NationalityId) : null;
                _selectedDocument = DocumentDetailsList != null && DocumentDetailsList.Any(x => x.DocId == DocumentId) ? DocumentDetailsList.FirstOrDefault(x => x.DocId == DocumentId) : null;
                _selectedRank = RankDetailsList != null && RankDetailsList.Any() ? RankDetailsList.FirstOrDefault(x => x.RankId == RankId) : null;

                RaisePropertyChanged(() => this.SelectedNationality);
                RaisePropertyChanged(() => this.SelectedSubstitution);
                RaisePropertyChanged(() => this.SelectedRank);
                RaisePropertyChanged(() => this.SelectedDocument);
            }
            else
            {
                // Data loading for these event is there in control level which is not the case here
                if (!IsNew)
                {
                    // The four loads run concurrently; for new items OnInitialised has already
                    // started them, so this is skipped.
                    await Task.WhenAll(
                        GetCrewMasterDocumentDetailAsync(null, token),
                        GetCrewRanksAsync(null, token),
                        GetCRWTrainingMatrixComplianceDetailsAsync(token),
                        GetNationality(token)
                    );
                }

                // After the lists reload, the substitution and nationality are found by their
                // stored ids; a missing id gives a null selection and leaves the entity's id
                // unchanged.
                _selectedSubstitution = SubstitutionDetailsList != null && SubstitutionDetailsList.Any() ? SubstitutionDetailsList.FirstOrDefault(x => x.TmcId == TmcId) : null;
                RaisePropertyChanged(() => this.SelectedSubstitution);

                _selectedNationality = NationalityList != null && NationalityList.Any() ? NationalityList.FirstOrDefault(x => x.Identifier == NationalityId) : null;
                RaisePropertyChanged(() => this.SelectedNationality);

                // Documents go before ranks because UpdateDocumentSelection calls
                // SelectedDocumentChange, which can start the rank fetch for the chosen document.
                UpdateDocumentSelection();
                UpdateRankSelection();
            }
        }
        /// <summary>
        /// Finds the stored DocumentId in the current list and sends the result through
        /// SelectedDocumentChange. If the id is no longer listed, the selection becomes null and
        /// the entity's DocumentId and DocumentDescription are cleared.
        /// </summary>
        void UpdateDocumentSelection()
        {
            _selectedDocument = DocumentDetailsList != null && DocumentDetailsList.Any() ? DocumentDetailsList.FirstOrDefault(x => x.DocId == DocumentId) : null;
            RaisePropertyChanged(() => this.SelectedDocument);
            SelectedDocumentChange(_selectedDocument);
        }
        /// <summary>
        /// Finds the stored RankId in the current list and raises the notification; unlike the
        /// document path, it does not write to the entity, so an unlisted RankId stays on the
        /// entity.
        /// </summary>
        void UpdateRankSelection()
        {
            _selectedRank = RankDetailsList != null && RankDetailsList.Any() ? RankDetailsList.FirstOrDefault(x => x.RankId == RankId) : null;
            RaisePropertyChanged(() => this.SelectedRank);
        }
        /// <summary>
        /// This will load the TrainingMatrixItem Details based on template and document Id
        /// </summary>
        /// <param name="token"></param>
        /// <param name="isFirstTimeLoad"></param>
        /// <returns></returns>
        async Task GetCrewTrainingMatrixItemDetailsForDocumentIdAsync(System.Threading.CancellationToken token, bool isFirstTimeLoad = false)
        {
            // A blank template means no matrix items apply, so the else branch loads the full
            // document and rank lists instead.
            if (!string.IsNullOrWhiteSpace(TemplateId))
            {
                // The request carries only the template, so the result holds every item of that
                // template across all documents.
                CrewTemplateMatrixItemDetailsRequest request = new CrewTemplateMatrixItemDetailsRequest() { TemplateIds = new List<string>() { TemplateId } };
                AddIsBusy();
                // The finally keeps AddIsBusy and RemoveIsBusy paired even when the call throws; a
                // cancellation is swallowed and the previous items remain.
                try { _crewTrainingMatrixItemDetails = await VMService.DataService.ComplianceAPI.TemplateRuleMappingDetails(request, token); } catch (OperationCanceledException) { } finally { RemoveIsBusy(); }

                // Getting document list based on template
                if (_crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId)))
                {
                    // On a template change the stored document and rank are cleared first, so the
                    // selection found after the document reload will not match an id from the old
                    // template.
                    if (!isFirstTimeLoad)
                    {
                        SelectedDocumentChange(null);
                        SelectedRankChange(null);
                    }

                    // Both dropdowns are cleared before the document load; ranks stay empty until
                    // a document is chosen and its rank fetch finishes.
                    ClearDropdown();
                    // Only distinct, non-blank document ids from the template's items are
                    // requested, so the dropdown offers just the documents this template covers.
                    await GetCrewMasterDocumentDetailAsync(_crewTrainingMatrixItemDetails.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId)).Select(x => x.DocumentId).Distinct().ToList(), token);
                }
                else
                {
                    // No item has a document, so both dropdowns are cleared and the user is told
                    // that the template has no usable document.
                    ClearDropdown();
                    VMService.DialogService.AlertOnUI(MessageType.Validation, string.Format("No valid document present for {0}.", TemplateDescription));
                }
            }
            else
            {
                // These loads run one after the other, documents first, each with the same token.
                await GetCrewMasterDocumentDetailAsync(null, token);
                await GetCrewRanksAsync(null, token);
            }
        }
        /// <summary>
        /// This will load the TrainingMatrixItem Details for Conditionally Mandatory Columns
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        async Task GetCrewTrainingMatrixItemDetailsForRankIdAsync(System.Threading.CancellationToken token)
        {
            // Adds DocId to the request so the items fetched are narrowed to the selected document
            // within the template.
            CrewTemplateMatrixItemDetailsRequest request = new CrewTemplateMatrixItemDetailsRequest() { TemplateIds = new List<string>() { TemplateId }, DocId = DocumentId };
            AddIsBusy();
            try { _crewTrainingMatrixItemDetails = await VMService.DataService.ComplianceAPI.TemplateRuleMappingDetails(request, token); } catch (OperationCanceledException) { } finally { RemoveIsBusy(); }
            // TmiId is re-derived as soon as the new items arrive, before the rank list is
            // rebuilt.
            UpdateTmiID();

            // The rank list is cleared even when no item has a rank; in that case it stays empty
            // and IsAnyOrAllRank covers the all-rank case.
            if (_rankDetailsList != null) { _rankDetailsList.Cleanup(); }

            // Getting Rank list based on document and Template
            if (_crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => !string.IsNullOrWhiteSpace(x.RankId)))
            { await GetCrewRanksAsync(_crewTrainingMatrixItemDetails.Where(x => !string.IsNullOrWhiteSpace(x.RankId)).Select(x => x.RankId).Distinct().ToList(), token); }
        }

        /// <summary>
        /// This will load the Document List on Training Matrix
        /// </summary>
        /// <param name="vmService"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        static async Task LoadDocumentList(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            // Loads only when the cache is null; a cancellation leaves it null so the next call
            // tries again.
            if (_persistentDocumentList == null)
            {
                try
                {
                    // Loading all records and providing validation support based on isActive field
                    _persistentDocumentList = await vmService.DataService.CrewAPI.GetCrewMasterDocumentDetail(new CrewMasterDocumentDetailsRequest(), token);
                }
                catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// This will load the Rank List on Training Matrix
        /// </summary>
        /// <param name="vmService"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        static async Task LoadRankList(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            // Same pattern as the document cache: an unfiltered request, loaded once while null.
            if (_persistentRankList == null)
            {
                try { _persistentRankList = await vmService.DataService.CrewAPI.GetCrewRanks(new CrewRanksDetailsRequest(), token); } catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// This will load the Rule List
        /// </summary>
        /// <param name="vmService"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        static async Task LoadSubstitutionList(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            // An empty or null service response leaves the cache null, so the next call retries;
            // each rule is converted to the compliance-details type used by the dropdown.
            if (_persistentSubstitutionList == null)
            {
                try 
                {
                    var response = await vmService.DataService.ComplianceAPI.GetActiveRules(isGrouped: false, token: token);
                    if (response != null && response.Any()) { _persistentSubstitutionList = response.Select(x => x.ConvertToCrewTrainingMatrixComplianceDetailsResponse()).ToList(); }
                }
                catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// This will load the Nationality List on Training Matrix
        /// </summary>
        /// <param name="vmService"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        static async Task LoadNationalityList(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            // Nationalities come from a separate crewing data service rather than the crew API
            // used for documents and ranks.
            if (_persistentNationalityList == null)
            {
                try { _persistentNationalityList = await vmService.DataService.CrewingDataserviceAPI.GetNationalities(token); } catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// This will load the All Cached Data
        /// </summary>
        /// <param name="vmService"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static async Task LoadSubstituitionCachedData(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            // Clears all four static lists first so the following loads, which run only when a
            // list is null, always fetch fresh data.
            CrewTrainingMatrixItemSubstitutionDetailsViewModel.CleanupPersitentCache();
            CleanupPersitentCache();
            // The four cache loads run concurrently; each one swallows its own cancellation, so a
            // cancelled load leaves only that list null.
            await Task.WhenAll(
                LoadDocumentList(vmService, token),
                LoadRankList(vmService, token),
                LoadSubstitutionList(vmService, token),
                LoadNationalityList(vmService, token)
            );
        }

        /// <summary>
        /// This will load the Document List
        /// </summary>
        async Task GetCrewMasterDocumentDetailAsync(List<string> documentIdList, System.Threading.CancellationToken token)
        {
            // With no ids the request is unfiltered; with ids it asks for those documents with
            // IsActive true. The request is used only when the cache is empty.
            CrewMasterDocumentDetailsRequest request = (documentIdList == null || !documentIdList.Any())
                ? new CrewMasterDocumentDetailsRequest()
                : new CrewMasterDocumentDetailsRequest() { DocumentIDs = new List<string>(documentIdList), IsActive = true};
            List<CrewMasterDocumentDetailResponse> documentDetailsList = null;
            AddIsBusy();
            try
            {
                // When the cache has data it is filtered by id only; the IsActive condition
                // applies only on the service path. The result is a new list passed through
                // GetClone, not the static list itself.
                documentDetailsList = _persistentDocumentList == null || !_persistentDocumentList.Any()
                    ? await VMService.DataService.CrewAPI.GetCrewMasterDocumentDetail(request, token)
                    : (documentIdList != null && documentIdList.Any())
                        ? _persistentDocumentList.Where(doc => documentIdList.Contains(doc.DocId)).ToList().GetClone()
                        : _persistentDocumentList.ToList().GetClone();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The existing collection is cleaned up whatever the outcome, so a cancelled or empty
            // fetch adds nothing back.
            if (_documentDetailsList != null) { _documentDetailsList.Cleanup(); }

            if (documentDetailsList != null && documentDetailsList.Any())
            {
                // The collection is recreated through the property only if an earlier step set it
                // to null; otherwise the same instance is refilled, sorted by description.
                if (_documentDetailsList == null) { DocumentDetailsList = new SpecialisedObservableCollection<CrewMasterDocumentDetailResponse>(); }
                _documentDetailsList.AddRange(documentDetailsList.OrderBy(x => x.DocDescription).ToList());
            }

            // Re-resolving here means every document reload can clear the stored DocumentId when
            // the new list does not contain it.
            UpdateDocumentSelection();
        }
        /// <summary>
        /// This will load the Rank List
        /// </summary>
        async Task GetCrewRanksAsync(List<string> rankIdList, System.Threading.CancellationToken token)
        {
            // Mirrors the document request, but the filtered form carries only RankIDs with no
            // active flag.
            CrewRanksDetailsRequest request = (rankIdList == null || !rankIdList.Any()) 
                ? new CrewRanksDetailsRequest() 
                : new CrewRanksDetailsRequest() { RankIDs = new List<string>(rankIdList) };

            List<CrewRanksDetailsResponse> rankDetailList = null;
            AddIsBusy();
            try
            {
                // Same choice as documents: a service call when the cache is null or empty,
                // otherwise the cache filtered by the given ids, or all of it when none are given.
                rankDetailList = _persistentRankList == null || !_persistentRankList.Any()
                    ? await VMService.DataService.CrewAPI.GetCrewRanks(request, token)
                    : (rankIdList != null && rankIdList.Any()) 
                        ? _persistentRankList.Where(rnk => rankIdList.Contains(rnk.RankId)).ToList().GetClone()
                        : _persistentRankList.ToList().GetClone();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Cleaned up before refilling; items are added sorted by description.
            if (_rankDetailsList != null) { _rankDetailsList.Cleanup(); }

            if (rankDetailList != null && rankDetailList.Any())
            {
                if (_rankDetailsList == null) { RankDetailsList = new SpecialisedObservableCollection<CrewRanksDetailsResponse>(); }
                _rankDetailsList.AddRange(rankDetailList.OrderBy(x => x.Description).ToList());
            }

            // Picks the stored RankId from the rebuilt list; see UpdateRankSelection for what
            // happens when it is missing.
            UpdateRankSelection();
        }
        /// <summary>
        /// This will load the Substitution List
        /// </summary>
        async Task GetCRWTrainingMatrixComplianceDetailsAsync(System.Threading.CancellationToken token)
        {
            List<CrewTrainingMatrixComplianceDetailsResponse> substitutionDetailsList = null;
            AddIsBusy();
            try
            {
                // Without cached rules, the active rules are fetched ungrouped and converted the
                // same way LoadSubstitutionList does.
                if (_persistentSubstitutionList == null || !_persistentSubstitutionList.Any()) 
                {
                    var response = await VMService.DataService.ComplianceAPI.GetActiveRules(isGrouped: false, token: token);
                    if (response != null && response.Any()) { substitutionDetailsList = response.Select(x => x.ConvertToCrewTrainingMatrixComplianceDetailsResponse()).ToList(); }
                }
                else
                {
                    // A new list of the cached rules, passed through GetClone.
                    substitutionDetailsList = _persistentSubstitutionList.ToList().GetClone();
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (substitutionDetailsList != null && substitutionDetailsList.Any())
            {
                // Appends to the existing collection without cleaning it first, sorted by rule
                // description.
                _substitutionDetailsList.AddRange(substitutionDetailsList.OrderBy(x => x.TmcDescription).ToList());
            }
        }
        /// <summary>
        /// This will load the Nationality List
        /// </summary>
        async Task GetNationality(System.Threading.CancellationToken token)
        {
            List<Lookup> nationalityList = null;
            try
            {
                // Cache or service, as for the other lists; this loader does not touch the busy
                // indicator.
                nationalityList = _persistentNationalityList == null || !_persistentNationalityList.Any()
                    ? await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token)
                    : _persistentNationalityList.ToList().GetClone();
            }
            catch (OperationCanceledException) { }

            if (nationalityList != null && nationalityList.Any())
            {
                // Appended in the order received, with no sort, unlike the other three lists.
                _nationalityList.AddRange(nationalityList.ToList());
            }
        }

        #endregion
        #region Events
        /// <summary>
        /// Writes the document id and description, then starts the rank fetch without awaiting it.
        /// UpdateTmiID therefore runs here against the earlier items, and again once that fetch completes.
        /// </summary>
        void SelectedDocumentChange(CrewMasterDocumentDetailResponse selectedDocument)
        {
            /// Document
            DocumentId = selectedDocument != null ? selectedDocument.DocId : null;
            DocumentDescription = selectedDocument != null ? selectedDocument.DocDescription : null;

            // Both ids must be present; clearing the document (null) skips the fetch and keeps the
            // earlier items, which the UpdateTmiID call below then uses.
            if (!string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId))
            {
                /// This will load the TrainingMatrixItem Details for Conditionally Mandatory Columns
#pragma warning disable 4014
                GetCrewTrainingMatrixItemDetailsForRankIdAsync(GetCurrentCancellationToken());
#pragma warning restore 4014
            }

            // Populating Masters with selected Item
            UpdateTmiID();
        }
        /// <summary>
        /// Writes the rank onto the entity and re-derives TmiId; passing null clears the rank,
        /// which is how a document change resets it.
        /// </summary>
        void SelectedRankChange(CrewRanksDetailsResponse selectedRank)
        {
            /// Rank
            RankId = selectedRank != null ? selectedRank.RankId : null;
            RankDescription = selectedRank != null ? selectedRank.Description : null;

            UpdateTmiID();
        }
        /// <summary>
        /// Only writes the substitution id and description; nothing else depends on them here.
        /// </summary>
        void SelectedSubstitutionChange(CrewTrainingMatrixComplianceDetailsResponse selectedSubstitution)
        {
            /// Substitution
            TmcId = selectedSubstitution != null ? selectedSubstitution.TmcId : null;
            TmcDescription = selectedSubstitution != null ? selectedSubstitution.TmcDescription : null;
        }
        /// <summary>
        /// This will populate the selecteditem details to entity
        /// </summary>
        /// <param name="selectedItem"></param>
#pragma warning disable 1998
        async void TemplateLookupSelectionChanged(CrewTrainingMatrixTemplateDetailsResponseViewModel selectedItem)
#pragma warning restore 1998
        {
            /// Template
            TemplateId = selectedItem != null ? selectedItem.TemplateId : null;
            // Template id and description are written before the awaited load, because
            // GetCrewTrainingMatrixItemDetailsForDocumentIdAsync reads TemplateId and
            // TemplateDescription.
            TemplateDescription = selectedItem != null ? selectedItem.TemplateDesc : null;

            /// This will load the TrainingMatrixItem Details and Document List based on template
            await GetCrewTrainingMatrixItemDetailsForDocumentIdAsync(CreateCurrentCancelationToken(), false);

            // This runs only when a document id is still set after the reload. The usual template
            // path has already cleared it, but the no-document branch does not.
            if (!string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId))
            {
                /// This will load the TrainingMatrixItem Details for Conditionally Mandatory Columns
#pragma warning disable 4014
                GetCrewTrainingMatrixItemDetailsForRankIdAsync(CreateCurrentCancelationToken());
#pragma warning restore 4014
            }

            // Populating Masters with selected Item
            UpdateTmiID();
        }
        void NationalitySelectionChanged(Lookup selectedNationality)
        {
            /// Nationality
            NationalityId = selectedNationality != null ? selectedNationality.Identifier : null;
            NationalityDescription = selectedNationality != null ? selectedNationality.Description : null;
        }
        /// <summary>
        /// This will update the TMI Id on Entity
        /// </summary>
        void UpdateTmiID()
        {
            // With a rank set, TmiId is the first item whose document and rank both match exactly.
            // Example: items {D1,R1,T1} and {D1,"",T2}; DocumentId D1 with RankId R1 gives T1, and
            // with RankId R9 gives null.
            if (!string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId) && !string.IsNullOrWhiteSpace(RankId) && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any())
            {
                TmiId = _crewTrainingMatrixItemDetails.Any(x => object.Equals(x.DocumentId, DocumentId) && object.Equals(x.RankId, RankId)) ? _crewTrainingMatrixItemDetails.Where(x => object.Equals(x.DocumentId, DocumentId) && object.Equals(x.RankId, RankId)).FirstOrDefault().TmiId : null;
            }
            else if (!string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(RankId) && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any())
            {
                // With no rank, the item for the document with a blank rank is used; with the
                // items above and RankId null, TmiId becomes T2.
                TmiId = _crewTrainingMatrixItemDetails.Any(x => object.Equals(x.DocumentId, DocumentId) && string.IsNullOrWhiteSpace(x.RankId)) ? _crewTrainingMatrixItemDetails.Where(x => object.Equals(x.DocumentId, DocumentId) && string.IsNullOrWhiteSpace(x.RankId)).FirstOrDefault().TmiId : null;
            }
            else
            {
                // A missing template or document, or no loaded items, clears TmiId.
                TmiId = null;
            }
        }

        /// <summary>
        /// This will clean items from dropdowns
        /// </summary>
        void ClearDropdown()
        {
            // Only documents and ranks are cleared; substitution and nationality lists do not
            // depend on the template.
            if (_documentDetailsList != null) { _documentDetailsList.Cleanup(); }
            if (_rankDetailsList != null) { _rankDetailsList.Cleanup(); }
        }

        #endregion

        #region Validation Rules

        /// <summary>
        /// Registers one message per selection property; each rule reads the entity ids, not the
        /// selected objects, and returns an empty string when valid.
        /// </summary>
        void CreateValidationRules()
        {
            // Together the two branches cover a blank DocumentId whether or not a template is set,
            // so a missing document is always an error.
            AddPropertyValidation(() => SelectedDocument, () =>
            {
                if (!string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(DocumentId))
                {
                    return "Document cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(DocumentId))
                {
                    return "Document cannot be blank.";
                }

                return string.Empty;
            });
            AddPropertyValidation(() => SelectedRank, () =>
            {
                // An item that covers every rank for this template and document makes the rank
                // optional even though a template is set.
                if (IsAnyOrAllRank)
                {
                    return string.Empty;
                }
                else if (!string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(RankId))
                {
                    // With a template, a rank is required unless IsAnyOrAllRank holds.
                    return "Rank cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(RankId) && string.IsNullOrWhiteSpace(NationalityId))
                {
                    // Without a template, rank and nationality are alternatives once a document is
                    // set: Document D1 with nationality N1 and no rank passes; with neither it
                    // fails.
                    return "Rank cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(RankId))
                {
                    // Without a template or document, a blank rank is an error whatever the
                    // nationality.
                    return "Rank cannot be blank.";
                }

                return string.Empty;
            });
            // Mirrors the rank rule, except that a template makes nationality required with no
            // any-rank exception.
            AddPropertyValidation(() => SelectedNationality, () => 
            {
                if (!string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && !string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(RankId) && string.IsNullOrWhiteSpace(NationalityId))
                {
                    // Without a template, a set document with a set rank lets nationality stay
                    // blank; blank rank and nationality together fail.
                    return "Nationality cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality cannot be blank.";
                }

                return string.Empty;
            });
            // The three branches cover every combination of template and document, so a blank
            // TmcId is always an error.
            AddPropertyValidation(() => SelectedSubstitution, () =>
            {
                if (!string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(TemplateId) && string.IsNullOrWhiteSpace(DocumentId) && string.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }

                return string.Empty;
            });
        }

        #endregion

        #region Cleanup Resources

        /// <summary>
        /// Releases the per-instance collections, matrix items and template lookup and nulls them;
        /// the static cache is left alone and is released only by CleanupPersitentCache.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentDetailsList != null) { _documentDetailsList.Cleanup(); _documentDetailsList = null; }
            if (_rankDetailsList != null) { _rankDetailsList.Cleanup(); _rankDetailsList = null; }
            if (_substitutionDetailsList != null) { _substitutionDetailsList.Cleanup(); _substitutionDetailsList = null; }
            if (_crewTrainingMatrixItemDetails != null) { _crewTrainingMatrixItemDetails.Clear(); _crewTrainingMatrixItemDetails = null; }
            if (_nationalityList != null) { _nationalityList.Cleanup(); _nationalityList = null; }
            if (_templateLookup != null) { _templateLookup.Cleanup(); _templateLookup = null; }

            // Called last so the base class releases its state after the collections owned here.
            base.Cleanup();
        }
        /// <summary>
        /// Clears and nulls all four shared lists, so the next load or Get call goes back to the
        /// services; this affects every instance.
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentDocumentList != null) { _persistentDocumentList.Clear(); _persistentDocumentList = null; }
            if (_persistentRankList != null) { _persistentRankList.Clear(); _persistentRankList = null; }
            if (_persistentSubstitutionList != null) { _persistentSubstitutionList.Clear(); _persistentSubstitutionList = null; }
            if (_persistentNationalityList != null) { _persistentNationalityList.Clear(); _persistentNationalityList = null; }
        }

        #endregion

        #region Entity Property Binding

        /// <summary>
        /// Pattern used by every entity property below: with no entity, reads return a default and
        /// writes do nothing; a write marks dirty only when the value differs, but raises
        /// PropertyChanged every time.
        /// </summary>
        public int? TmsId
        {
            // With no entity this returns 0 rather than null, even though the type is nullable.
            get { return Entity != null ? Entity.TmsId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmsId, value))
                    {
                        Entity.TmsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmsId);
                }
            }
        }
        /// <summary>
        /// Normally set by UpdateTmiID from the loaded matrix items rather than by the view.
        /// </summary>
        public string TmiId
        {
            get { return Entity != null ? Entity.TmiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiId, value))
                    {
                        Entity.TmiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmiId);
                }
            }
        }
        /// <summary>
        /// The template id decides which loads run and which validation branches apply;
        /// TemplateLookupSelectionChanged writes it.
        /// </summary>
        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateId);
                }
            }
        }
        public string TemplateDescription
        {
            get { return Entity != null ? Entity.TemplateDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateDescription);
                }
            }
        }
        /// <summary>
        /// Written by SelectedDocumentChange and cleared when a document reload no longer lists it;
        /// the rank fetch and UpdateTmiID key on it.
        /// </summary>
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }
        public string DocumentDescription
        {
            get { return Entity != null ? Entity.DocumentDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentDescription);
                }
            }
        }
        /// <summary>
        /// Written from the chosen rule; the substitution rule treats a blank value as always
        /// invalid.
        /// </summary>
        public string TmcId
        {
            get { return Entity != null ? Entity.TmcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcId, value))
                    {
                        Entity.TmcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcId);
                }
            }
        }
        public string TmcDescription
        {
            get { return Entity != null ? Entity.TmcDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcDescription, value))
                    {
                        Entity.TmcDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcDescription);
                }
            }
        }
        /// <summary>
        /// Read by the rank and nationality rules, which is why the nationality and rank setters
        /// notify each other.
        /// </summary>
        public string NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }
        public string NationalityDescription
        {
            get { return Entity != null ? Entity.NationalityDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityDescription);
                }
            }
        }
        /// <summary>
        /// Cleared through SelectedRankChange(null) whenever the document changes.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        /// <summary>
        /// With no entity this reads false, and writes are ignored.
        /// </summary>
        public bool TmsActive
		{
			get { return Entity != null ? Entity.TmsActive : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TmsActive, value))
					{
						Entity.TmsActive = value;
                    	AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.TmsActive);
				}
			}
		}
        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }
        /// <summary>
        /// With no entity this reads DateTime's default value.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public DateTime UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        /// <summary>
        /// object.Equals on two lists compares references, so assigning a different list with the
        /// same contents still marks the entity dirty.
        /// </summary>
        public List<ComplianceTemplateMaintainerMappingDocumentDetails> DocumentDetails
        {
            get { return Entity != null ? Entity.DocumentDetails : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentDetails, value))
                    {
                        Entity.DocumentDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentDetails);
                }
            }
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Wraps an existing entity and marks changes dirty by default.
        /// </summary>
        public CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(CrewTrainingMatrixItemSubstitutionDetailsResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Passes false as the third base argument, where the new-entity overloads pass true, then
        /// builds the lists and rules in OnInitialised.
        /// </summary>
        public CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(CrewTrainingMatrixItemSubstitutionDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates an empty response to wrap; OnInitialised then starts loading all four lists
        /// because IsNew is checked there.
        /// </summary>
        public CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewTrainingMatrixItemSubstitutionDetailsResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Does not call OnInitialised, so the collections, template lookup and validation rules
        /// are never created for an instance built this way.
        /// </summary>
        public CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel() : base()
        {
        }

        /// <summary>
        /// Creates the lookup and empty collections before the rules and loaders, because the
        /// loaders add to these instances.
        /// </summary>
        void OnInitialised()
        {
            /// Template Detail
            _templateLookup = new NewCrewTrainingMatrixLookupControlViewModel(NavigationContext, null);

            // Collection
            _rankDetailsList = new SpecialisedObservableCollection<CrewRanksDetailsResponse>();
            // These start empty and are filled by the Get methods or replaced in
            // UpdateSelectedItemDetails.
            _documentDetailsList = new SpecialisedObservableCollection<CrewMasterDocumentDetailResponse>();
            _substitutionDetailsList = new SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse>();
            _nationalityList = new SpecialisedObservableCollection<Lookup>();

            /// Validation Rules
            CreateValidationRules();

            // One token is shared by all four startup loads.
            var token = CreateCurrentCancelationToken();
            if (IsNew)
            {
                // For a new item the four loads start concurrently and are not awaited, so the
                // constructor returns before the lists are filled; existing items load in
                // UpdateSelectedItemDetails instead.
                Task.WhenAll(
                        GetCrewMasterDocumentDetailAsync(null, token),
                        GetCrewRanksAsync(null, token),
                        GetCRWTrainingMatrixComplianceDetailsAsync(token),
                        GetNationality(token)
                    );
            }
        }

        #endregion

    }
}
