/*
 * Wraps a crew training matrix substitution record for editing: dropdown collections for template,
 * document, rank, substitution and nationality are exposed, and each selection's id and
 * description are written back onto the wrapped entity. Four static lists form a cache shared by
 * every instance; LoadSubstituitionCachedData clears and refills them, and the instance loaders
 * copy from them, going to the API while a cache is null or empty. Choosing a template fetches its
 * matrix items and narrows the document list to the documents they name. Choosing a document
 * fetches that document's items and narrows the rank list the same way, and UpdateTmiID derives
 * TmiId from the matched item after each change. For a record that is not new the constructor
 * skips the four parallel list loads, so UpdateSelectedItemDetails loads them and reselects the
 * saved ids.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Substitution;
using EvraTo.DataServices.Shared.Contracts.Common;

#endregion Using Directives

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    ///<summary>
    ///Entity wrapper to the entity CrewTrainingMatrixItemSubstitutionDetailsResponse
    ///</summary>
    public class CrewTrainingMatrixItemSubstitutionDetailsViewModel : BaseEntityWrapper<CrewTrainingMatrixItemSubstitutionDetailsResponse>
    {
        #region Private Variables 

        /// <summary>
        /// Matrix items from the most recent fetch: first every item of the template, then replaced
        /// by only the items of the selected document. IsAnyOrAllRank and UpdateTmiID read it; a
        /// cancelled fetch leaves the previous contents in place because the assignment never runs.
        /// </summary>
        private List<CrewTrainingMatrixItemDetailsResponse> _crewTrainingMatrixItemDetails;
        /// <summary>
        /// Static caches shared by all instances of this class. LoadSubstituitionCachedData fills
        /// them; while a cache is null or empty the instance loaders call the API directly instead
        /// of copying from it.
        /// </summary>
        private static List<CrewMasterDocumentDetailResponse> _persistentDocumentList;
        private static List<CrewRanksDetailsResponse> _persistentRankList;

        private static List<Lookup> _persistentNationalityList;

        private static List<CrewTrainingMatrixComplianceDetailsResponse> _persistentSubstitutionList;

        #endregion // Private Variables

        /// <summary>
        /// The loaders clean up and refill this collection in place rather than assigning a new
        /// one, so bindings keep the same instance.
        /// </summary>
        public SpecialisedObservableCollection<CrewMasterDocumentDetailResponse> DocumentDetailsList
        {
            get => _documentDetailsList;
            set => Set(() => DocumentDetailsList, ref _documentDetailsList, value);
        }

        /// <summary>
        /// Refilled in place by GetCrewRanksAsync and cleaned up whenever a document's items are
        /// fetched.
        /// </summary>
        public SpecialisedObservableCollection<CrewRanksDetailsResponse> RankDetailsList
        {
            get => _rankDetailsList;
            set => Set(() => RankDetailsList, ref _rankDetailsList, value);
        }

        public SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse> SubstitutionDetailsList
        {
            get => _substitutionDetailsList;
            set => Set(() => SubstitutionDetailsList, ref _substitutionDetailsList, value);
        }

        /// <summary>
        /// UpdateSelectedItemDetails refreshes this lookup and searches its items for the saved
        /// TemplateId.
        /// </summary>
        public CrewTrainingMatrixLookupControlViewModel TemplateLookup
        {
            get => _templateLookup;
            set => Set(() => TemplateLookup, ref _templateLookup, value);
        }
        public SpecialisedObservableCollection<Lookup> NationalityList
        {
            get => _nationalityList;
            set => Set(() => NationalityList, ref _nationalityList, value);
        }
        /// <summary>
        /// Set returns true only on a real change, so picking the same template again does not
        /// reload documents; assigning _selectedTemplate directly, as UpdateSelectedItemDetails
        /// does, skips the reload entirely.
        /// </summary>
        public CrewTrainingMatrixTemplateDetailsResponseViewModel SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                if (Set(() => SelectedTemplate, ref _selectedTemplate, value))
                {
                    TemplateLookupSelectionChanged(value);
                }
            }
        }

        /// <summary>
        /// SelectedDocumentChange writes the new ids and may start the rank fetch;
        /// SelectedRankChange(null) then clears RankId and RankDescription on the entity while
        /// _selectedRank itself is left as it was.
        /// </summary>
        public CrewMasterDocumentDetailResponse SelectedDocument
        {
            get => _selectedDocument;
            set
            {
                if (Set(() => SelectedDocument, ref _selectedDocument, value))
                {
                    SelectedDocumentChange(value);
                    // Runs after SelectedDocumentChange so TmiId is computed again with a blank
                    // rank; with items {D1, no rank, T2}, choosing D1 leaves TmiId as T2.
                    SelectedRankChange(null);
                }
            }
        }

        /// <summary>
        /// Only this setter and SelectedRankChange write RankId; UpdateRankSelection changes the
        /// field without touching the entity.
        /// </summary>
        public CrewRanksDetailsResponse SelectedRank
        {
            get => _selectedRank;
            set
            {
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    SelectedRankChange(value);
                }
            }
        }

        public CrewTrainingMatrixComplianceDetailsResponse SelectedSubstitution
        {
            get => _selectedSubstitution;
            set
            {
                if (Set(() => SelectedSubstitution, ref _selectedSubstitution, value))
                {
                    SelectedSubstitutionChange(value);
                }
            }
        }

        public Lookup SelectedNationality
        {
            get => _selectedNationality;
            set
            {
                if (Set(() => SelectedNationality, ref _selectedNationality, value))
                {
                    NationalitySelectionChanged(value);
                }
            }
        }

        /// <summary>
        /// Loads the dropdowns and reselects the entity's saved ids without running the selection
        /// setters, so saved values are not overwritten and no extra reloads start. For a record
        /// that is not new the four lists load in parallel on the current token; a new record
        /// started them in OnInitialised.
        /// </summary>
        public async Task UpdateSelectedItemDetails()
        {
            if (!IsNew)
            {
                var token = GetCurrentCancellationToken();
                // async call all function
                await Task.WhenAll(
                    GetCrewMasterDocumentDetailAsync(null, token),
                    GetCrewRanksAsync(null, token),
                    GetCRWTrainingMatrixComplianceDetailsAsync(token),
                    GetNationality(token)
                    );
            }

            // IsFetchAllData is set only around this RefreshAsync call and reset afterwards.
            _templateLookup.IsFetchAllData = true;
            await _templateLookup.RefreshAsync();
            _templateLookup.IsFetchAllData = false;
            // The backing field is assigned directly so TemplateLookupSelectionChanged does not
            // run; running it would refetch the items and clear DocumentId and RankId. A
            // TemplateId missing from the lookup gives a null selection.
            _selectedTemplate = _templateLookup != null && _templateLookup.Any() ? _templateLookup.FirstOrDefault(x => x.TemplateId == TemplateId) : null;
            RaisePropertyChanged(() => SelectedTemplate);
            // Unlike rank, substitution and nationality, the document found here is pushed back
            // through SelectedDocumentChange, which can clear DocumentId when the saved document
            // is missing and can start the rank fetch.
            UpdateDocumentSelection();

            UpdateRankSelection();

            // Matched by id only; when no row matches, the selection is null but TmcId on the
            // entity keeps its value, and the same holds for NationalityId below.
            _selectedSubstitution = SubstitutionDetailsList != null && SubstitutionDetailsList.Any() ? SubstitutionDetailsList.FirstOrDefault(x => x.TmcId == TmcId) : null;
            RaisePropertyChanged(() => SelectedSubstitution);

            _selectedNationality = NationalityList != null && NationalityList.Any() ? NationalityList.FirstOrDefault(x => x.Identifier == NationalityId) : null;
            RaisePropertyChanged(() => SelectedNationality);
        }

        /// <summary>
        /// Example: DocumentId D9 with a list of D1 and D2 gives a null selection, so
        /// SelectedDocumentChange sets DocumentId and DocumentDescription to null and recomputes
        /// TmiId.
        /// </summary>
        private void UpdateDocumentSelection()
        {
            _selectedDocument = DocumentDetailsList != null && DocumentDetailsList.Any() ? DocumentDetailsList.FirstOrDefault(x => x.DocId == DocumentId) : null;
            RaisePropertyChanged(() => SelectedDocument);
            SelectedDocumentChange(_selectedDocument);
        }

        /// <summary>
        /// Only the selection changes; RankId on the entity keeps its value even when no listed
        /// rank matches it.
        /// </summary>
        private void UpdateRankSelection()
        {
            _selectedRank = RankDetailsList != null && RankDetailsList.Any() ? RankDetailsList.FirstOrDefault(x => x.RankId == RankId) : null;
            RaisePropertyChanged(() => SelectedRank);
        }

        /// <summary>
        /// True when a template and document are selected and some loaded matrix item for that
        /// document has a blank RankId; the rank validation rule then accepts a blank rank.
        /// </summary>
        private bool IsAnyOrAllRank => SelectedTemplate != null && SelectedDocument != null && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => x.DocumentId == SelectedDocument.DocId && String.IsNullOrWhiteSpace(x.RankId));

        /// <summary>
        /// Fetches every matrix item of TemplateId and rebuilds the document dropdown from the
        /// documents those items name. isFirstTimeLoad is true only from OnInitialised, where it
        /// keeps the entity's saved DocumentId and RankId so they can be reselected once the list
        /// arrives.
        /// </summary>
        private async Task GetCrewTrainingMatrixItemDetailsForDocumentIdAsync(CancellationToken token, bool isFirstTimeLoad = false)
        {
            if (!String.IsNullOrWhiteSpace(TemplateId))
            {
                CrewTemplateMatrixItemDetailsRequest request = new CrewTemplateMatrixItemDetailsRequest()
                {
                    TemplateIds = new List<string> { TemplateId },
                };

                // RemoveIsBusy sits in finally, so a cancelled or failed call still balances this
                // AddIsBusy.
                AddIsBusy();
                try
                {
                    _crewTrainingMatrixItemDetails = await VMService.DataService.CrewComplianceAPI.GetCrewTrainingMatrixItemDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Example: items naming D1, D1, D2 and a blank document give the list [D1, D2].
                // The Any check also keeps that list non-empty, which matters because
                // GetCrewMasterDocumentDetailAsync treats an empty list as no filter and would
                // load every document.
                if (_crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => !String.IsNullOrWhiteSpace(x.DocumentId)))
                {
                    if (!isFirstTimeLoad)
                    {
                        // Clears the document and rank ids on the entity, recomputing TmiId each
                        // time, because the earlier picks may not belong to the new template.
                        SelectedDocumentChange(null);
                        SelectedRankChange(null);
                    }

                    ClearDropdown();

                    await GetCrewMasterDocumentDetailAsync(_crewTrainingMatrixItemDetails.Where(x => !String.IsNullOrWhiteSpace(x.DocumentId)).Select(x => x.DocumentId).Distinct().ToList(), token);
                }
                else
                {
                    // Reached when no fetched item names a document, or when no items are held at
                    // all; the dropdowns are cleaned up and a warning shown, but DocumentId and
                    // RankId are not cleared here.
                    ClearDropdown();
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, $"No valid document present for {TemplateDescription}.");
                }
            }
            else
            {
                // With no template the full document and rank lists are loaded, one after the
                // other.
                await GetCrewMasterDocumentDetailAsync(null, token);
                await GetCrewRanksAsync(null, token);
            }
        }

        /// <summary>
        /// Fetches only the items of TemplateId and DocumentId, replacing the template-wide items,
        /// so UpdateTmiID and IsAnyOrAllRank afterwards see just this document's rows; the rank
        /// dropdown is then rebuilt from the ranks those rows name.
        /// </summary>
        private async Task GetCrewTrainingMatrixItemDetailsForRankIdAsync(CancellationToken token)
        {
            CrewTemplateMatrixItemDetailsRequest request = new CrewTemplateMatrixItemDetailsRequest()
            {
                TemplateIds = new List<string> { TemplateId },
                DocId = DocumentId
            };

            AddIsBusy();
            try
            {
                _crewTrainingMatrixItemDetails = await VMService.DataService.CrewComplianceAPI.GetCrewTrainingMatrixItemDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Recomputed here because the item list it searches has just been replaced.
            UpdateTmiID();

            if (_rankDetailsList != null)
            {
                _rankDetailsList.Cleanup();
            }

            // set rank
            if (_crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(x => !String.IsNullOrWhiteSpace(x.RankId)))
            {
                await GetCrewRanksAsync(_crewTrainingMatrixItemDetails.Where(x => !String.IsNullOrWhiteSpace(x.RankId)).Select(x => x.RankId).Distinct().ToList(), token);
            }
        }

        /// <summary>
        /// Fetches the unfiltered document list only while the cache is null; a cancelled call
        /// leaves it null, so instances fall back to the API.
        /// </summary>
        private static async Task LoadDocumentList(IViewModelService vmService, CancellationToken token)
        {
            if (_persistentDocumentList == null)
            {
                try
                {
                    _persistentDocumentList = await vmService.DataService.CrewAPI.GetCrewMasterDocumentDetail(new CrewMasterDocumentDetailsRequest(), token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Same rule for ranks: fetched only while the cache is null and left null on cancellation.
        /// </summary>
        private static async Task LoadRankList(IViewModelService vmService, CancellationToken token)
        {
            if (_persistentRankList == null)
            {
                try
                {
                    _persistentRankList = await vmService.DataService.CrewAPI.GetCrewRanks(new CrewRanksDetailsRequest(), token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Compliance rows are cached with the same null-only rule and no request filter.
        /// </summary>
        private static async Task LoadSubstitutionList(IViewModelService vmService, CancellationToken token)
        {
            if (_persistentSubstitutionList == null)
            {
                try
                {
                    _persistentSubstitutionList = await vmService.DataService.CrewComplianceAPI.GetCRWTrainingMatrixComplianceDetails(token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Nationalities are cached with the same null-only rule.
        /// </summary>
        private static async Task LoadNationalityList(IViewModelService vmService, CancellationToken token)
        {
            if (_persistentNationalityList == null)
            {
                try
                {
                    _persistentNationalityList = await vmService.DataService.CrewingDataserviceAPI.GetNationalities(token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Clears all four caches first so every loader's null check passes and each list is
        /// fetched again; the four calls run concurrently on one token.
        /// </summary>
        public static async Task LoadSubstituitionCachedData(IViewModelService vmService, CancellationToken token)
        {
            CleanupPersitentCache();
            await Task.WhenAll(LoadDocumentList(vmService, token),
                LoadRankList(vmService, token),
                LoadSubstitutionList(vmService, token),
                LoadNationalityList(vmService, token));
        }

        /// <summary>
        /// A null or empty id list means all documents; otherwise the request asks for copies of
        /// those ids with IsActive set.
        /// </summary>
        private async Task GetCrewMasterDocumentDetailAsync(List<string> documentIdList, CancellationToken token)
        {
            CrewMasterDocumentDetailsRequest request = documentIdList == null || !documentIdList.Any() ? new CrewMasterDocumentDetailsRequest() : new CrewMasterDocumentDetailsRequest
            {
                DocumentIDs = new List<string>(documentIdList),
                IsActive = true
            };

            List<CrewMasterDocumentDetailResponse> documentDetailsList = null;

            AddIsBusy();

            try
            {
                // Order of choice: a missing or empty cache goes to the API with the request
                // above; otherwise the cache is filtered by DocId when ids were given, or taken
                // whole, and passed through GetClone. Only the API path carries the IsActive flag;
                // the cached path filters by id alone.
                documentDetailsList = _persistentDocumentList == null || !_persistentDocumentList.Any() ? await VMService.DataService.CrewAPI.GetCrewMasterDocumentDetail(request, token) : documentIdList != null && documentIdList.Any() ? _persistentDocumentList.Where(doc => documentIdList.Contains(doc.DocId)).ToList().GetClone() : _persistentDocumentList.ToList().GetClone();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The bound collection is kept and refilled rather than replaced; after a cancelled
            // fetch nothing is added following the cleanup.
            if (_documentDetailsList != null)
            {
                _documentDetailsList.Cleanup();
            }

            if (documentDetailsList != null && documentDetailsList.Any())
            {
                _documentDetailsList.AddRange(documentDetailsList.OrderBy(x => x.DocDescription).ToList());
            }
            // Reselecting afterwards can set DocumentId to null when the refreshed list no longer
            // holds it.
            UpdateDocumentSelection();
        }

        /// <summary>
        /// Rank counterpart of GetCrewMasterDocumentDetailAsync: null or empty ids mean every rank,
        /// otherwise only the given ones, and the cached path matches by RankId.
        /// </summary>
        private async Task GetCrewRanksAsync(List<string> rankIdList, CancellationToken token)
        {
            CrewRanksDetailsRequest request = rankIdList == null || !rankIdList.Any() ? new CrewRanksDetailsRequest() : new CrewRanksDetailsRequest
            {
                RankIDs = new List<string>(rankIdList)
            };
            List<CrewRanksDetailsResponse> rankDetailList = null;

            AddIsBusy();
            try
            {
                rankDetailList = _persistentRankList == null || !_persistentRankList.Any() ? await VMService.DataService.CrewAPI.GetCrewRanks(request, token) : rankIdList != null && rankIdList.Any() ? _persistentRankList.Where(rnk => rankIdList.Contains(rnk.RankId)).ToList().GetClone() : _persistentRankList.ToList().GetClone();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_rankDetailsList != null)
            {
                _rankDetailsList.Cleanup();
            }

            if (rankDetailList != null && rankDetailList.Any())
            {
                _rankDetailsList.AddRange(rankDetailList.OrderBy(x => x.Description).ToList());
            }
            // Only the selection is refreshed; unlike documents, a missing rank does not clear
            // RankId.
            UpdateRankSelection();
        }

        /// <summary>
        /// Fills the substitution dropdown sorted by TmcDescription, from the cache when it holds
        /// rows and from the API otherwise; rows are added to whatever the collection already
        /// holds.
        /// </summary>
        private async Task GetCRWTrainingMatrixComplianceDetailsAsync(CancellationToken token)
        {
            List<CrewTrainingMatrixComplianceDetailsResponse> substitutionDetailsList = null;
            AddIsBusy();
            try
            {
                substitutionDetailsList = _persistentSubstitutionList == null || !_persistentSubstitutionList.Any() ? await VMService.DataService.CrewComplianceAPI.GetCRWTrainingMatrixComplianceDetails(token) : _persistentSubstitutionList.ToList().GetClone();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (substitutionDetailsList != null && substitutionDetailsList.Any())
            {
                _substitutionDetailsList.AddRange(substitutionDetailsList.OrderBy(x => x.TmcDescription).ToList());
            }
        }
        /// <summary>
        /// Same cache-or-API choice as the other loaders; nationalities are added in the order
        /// returned, without sorting.
        /// </summary>
        private async Task GetNationality(CancellationToken token)
        {
            List<Lookup> nationalityList = null;

            try
            {
                nationalityList = _persistentNationalityList == null || !_persistentNationalityList.Any() ? await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token) : _persistentNationalityList.ToList().GetClone();
            }
            catch (OperationCanceledException)
            {

            }

            if (nationalityList != null && nationalityList.Any())
            {
                _nationalityList.AddRange(nationalityList.ToList());
            }
        }
        #region Event Methods
        /// <summary>
        /// Writes the document's id and description onto the entity, both null for a null document,
        /// and with a template also set starts fetching that document's items. That fetch is not
        /// awaited, so UpdateTmiID below uses the items held now and runs again once the fetch
        /// finishes.
        /// </summary>
        private void SelectedDocumentChange(CrewMasterDocumentDetailResponse selectedDocument)
        {
            DocumentId = selectedDocument?.DocId;
            DocumentDescription = selectedDocument?.DocDescription;
            if (!String.IsNullOrWhiteSpace(TemplateId) && !String.IsNullOrWhiteSpace(DocumentId))
            {
                GetCrewTrainingMatrixItemDetailsForRankIdAsync(GetCurrentCancellationToken());
            }
            UpdateTmiID();
        }

        /// <summary>
        /// A null rank clears both fields; TmiId then falls back to the document's rank-less item
        /// when one exists.
        /// </summary>
        private void SelectedRankChange(CrewRanksDetailsResponse selectedRank)
        {
            RankId = selectedRank?.RankId;
            RankDescription = selectedRank?.Description;
            UpdateTmiID();
        }

        private void SelectedSubstitutionChange(CrewTrainingMatrixComplianceDetailsResponse selectedSubstitution)
        {
            TmcId = selectedSubstitution?.TmcId;
            TmcDescription = selectedSubstitution?.TmcDescription;
        }

        /// <summary>
        /// async void because it is started from the SelectedTemplate setter. It writes the
        /// template onto the entity, awaits the document reload, then starts the rank fetch only if
        /// a document id is still set; each step takes a token from CreateCurrentCancelationToken.
        /// </summary>
        private async void TemplateLookupSelectionChanged(CrewTrainingMatrixTemplateDetailsResponseViewModel selectedItem)
        {
            TemplateId = selectedItem?.TemplateId;
            TemplateDescription = selectedItem?.TemplateDesc;
            await GetCrewTrainingMatrixItemDetailsForDocumentIdAsync(CreateCurrentCancelationToken());
            if (!String.IsNullOrWhiteSpace(TemplateId) && !String.IsNullOrWhiteSpace(DocumentId))
            {
                GetCrewTrainingMatrixItemDetailsForRankIdAsync(CreateCurrentCancelationToken());
            }
            UpdateTmiID();
        }
        private void NationalitySelectionChanged(Lookup selectedNationality)
        {
            NationalityId = selectedNationality?.Identifier;
            NationalityDescription = selectedNationality?.Description;
        }
        /// <summary>
        /// Picks the TmiId of the first matrix item matching the selected document and rank; with a
        /// blank rank it matches items whose RankId is blank. Example: items {D1,R1,T1} and
        /// {D1,blank,T2}: D1 with R1 gives T1, D1 with no rank gives T2, D2 gives null. A missing
        /// template or document, or no items, gives null.
        /// </summary>
        private void UpdateTmiID()
        {
            if (!String.IsNullOrWhiteSpace(TemplateId) && !String.IsNullOrWhiteSpace(DocumentId) && !String.IsNullOrWhiteSpace(RankId) && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any())
            {
                // Ids are compared with object.Equals on strings, so matching is exact and
                // case-sensitive.
                TmiId = _crewTrainingMatrixItemDetails.Where(x => Equals(x.DocumentId, DocumentId) && Equals(x.RankId, RankId)).Any(x => Equals(x.DocumentId, DocumentId) && (Equals(x.RankId, RankId))) ? _crewTrainingMatrixItemDetails.Where(x => Equals(x.DocumentId, DocumentId) && Equals(x.RankId, RankId)).FirstOrDefault(x => Equals(x.DocumentId, DocumentId) && (Equals(x.RankId, RankId))).TmiId : null;
            }
            else if (!String.IsNullOrWhiteSpace(TemplateId) && !String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(RankId) && _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any())
            {
                TmiId = _crewTrainingMatrixItemDetails.Where(x => Equals(x.DocumentId, DocumentId) && String.IsNullOrWhiteSpace(x.RankId)).Any(x => Equals(x.DocumentId, DocumentId) && String.IsNullOrWhiteSpace(x.RankId)) ? _crewTrainingMatrixItemDetails.Where(x => Equals(x.DocumentId, DocumentId) && String.IsNullOrWhiteSpace(x.RankId)).FirstOrDefault(x => Equals(x.DocumentId, DocumentId) && String.IsNullOrWhiteSpace(x.RankId)).TmiId : null;
            }
            else
            {
                TmiId = null;
            }
        }
        #endregion

        #region Cleanup
        
        /// <summary>
        /// Only the document and rank collections are cleaned up; substitution and nationality
        /// lists are left as they are.
        /// </summary>
        private void ClearDropdown()
        {
            if(_documentDetailsList != null)
            {
                _documentDetailsList.Cleanup();
            }

            if(_rankDetailsList != null)
            {
                _rankDetailsList.Cleanup();
            }
        }
        /// <summary>
        /// Create the option for validation of properties.
        /// </summary>
        private void CreateValidationRules()
        {
            // The two conditions together cover every blank DocumentId, so a document is required
            // whether or not a template is set.
            AddPropertyValidation(() => SelectedDocument, () =>
            {
                if (!String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(DocumentId))
                {
                    return "Document cannot be blank.";
                }
                if (String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(DocumentId))
                {
                    return "Document cannot be blank.";
                }
                return string.Empty;
            });

            // A blank rank passes when the document has a rank-less item. Otherwise it fails with
            // a template, with neither template nor document, or with a document and no
            // nationality; so with no template, document D1 and a nationality chosen, a blank rank
            // passes.
            AddPropertyValidation(() => SelectedRank, () =>
            {
                if (IsAnyOrAllRank)
                {
                    return string.Empty;
                }
                if (!String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(RankId))
                {
                    return "Rank cannot be blank.";
                }
                if (!String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(RankId) && String.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Rank cannot be blank.";
                }
                if (String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(RankId))
                {
                    return "Rank cannot be blank.";
                }
                return string.Empty;
            });

            // Counterpart of the rank rule: with a template nationality is required, and without a
            // template but with a document at least one of rank and nationality must be filled.
            AddPropertyValidation(() => SelectedNationality, () =>
            {
                if (!String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality cannot be blank.";
                }
                if (!String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(RankId) && String.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality cannot be blank.";
                }
                if (String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality cannot be blank.";
                }
                return string.Empty;
            });

            // The three conditions cover every case of a blank TmcId, so a substitution is always
            // required.
            AddPropertyValidation(() => SelectedSubstitution, () =>
            {
                if (!String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }
                if (!String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }
                if (String.IsNullOrWhiteSpace(TemplateId) && String.IsNullOrWhiteSpace(DocumentId) && String.IsNullOrWhiteSpace(TmcId))
                {
                    return "Substitution cannot be blank.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Releases the instance collections and template lookup and nulls them before the base
        /// cleanup; the static caches are untouched and are cleared only by CleanupPersitentCache.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentDetailsList != null)
            {
                _documentDetailsList.Cleanup();
                _documentDetailsList = null;
            }

            if (_rankDetailsList != null)
            {
                _rankDetailsList.Cleanup();
                _rankDetailsList = null;
            }

            if (_substitutionDetailsList != null)
            {
                _substitutionDetailsList.Cleanup();
                _substitutionDetailsList = null;
            }

            if (_crewTrainingMatrixItemDetails != null)
            {
                _crewTrainingMatrixItemDetails.Clear();
                _crewTrainingMatrixItemDetails = null;
            }
            if(_nationalityList != null)
            {
                _nationalityList.Cleanup();
                _nationalityList = null;
            }
            if(_templateLookup != null)
            {
                _templateLookup.Cleanup();
                _templateLookup = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Empties and nulls the shared caches; once null, the Load methods fetch again and the
        /// instance loaders call the API until the caches are refilled.
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentDocumentList != null)
            {
                _persistentDocumentList.Clear();
                _persistentDocumentList = null;
            }

            if (_persistentRankList != null)
            {
                _persistentRankList.Clear();
                _persistentRankList = null;
            }
            if (_persistentSubstitutionList != null)
            {
                _persistentSubstitutionList.Clear();
                _persistentSubstitutionList = null;
            }

            if (_persistentNationalityList != null)
            {
                _persistentNationalityList.Clear();
                _persistentNationalityList = null;
            }

        }

        #endregion // Cleanup

        #region Properties

        /// <summary>
        /// Sets and gets the TmsId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public System.Nullable<int> TmsId
        {
            // With no Entity the getter returns 0 rather than null and the setter does nothing.
            // Each property below follows this pattern: dirty marking only on a real change,
            // PropertyChanged on every set while an Entity exists.
            get => Entity != null ? Entity.TmsId : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmsId, value))
                    {
                        Entity.TmsId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmsId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TmiId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TmiId
        {
            // Written by UpdateTmiID from the matched matrix item rather than by a selection of
            // its own.
            get => Entity != null ? Entity.TmiId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiId, value))
                    {
                        Entity.TmiId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmiId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TemplateId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TemplateId
        {
            // Written by TemplateLookupSelectionChanged; a blank value makes the document loader
            // fall back to the full document and rank lists.
            get => Entity != null ? Entity.TemplateId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TemplateDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TemplateDescription
        {
            get => Entity != null ? Entity.TemplateDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DocumentId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string DocumentId
        {
            // Besides the document selection, UpdateDocumentSelection can reset this to null when
            // the current list lacks it.
            get => Entity != null ? Entity.DocumentId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DocumentDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string DocumentDescription
        {
            get => Entity != null ? Entity.DocumentDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TmcId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TmcId
        {
            get => Entity != null ? Entity.TmcId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcId, value))
                    {
                        Entity.TmcId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmcId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TmcDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TmcDescription
        {
            get => Entity != null ? Entity.TmcDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcDescription, value))
                    {
                        Entity.TmcDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmcDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the NationalityId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string NationalityId
        {
            get => Entity != null ? Entity.NationalityId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the NationalityDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string NationalityDescription
        {
            get => Entity != null ? Entity.NationalityDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string RankId
        {
            // Set only through the rank selection paths; a refreshed rank list that lacks it
            // leaves it unchanged.
            get => Entity != null ? Entity.RankId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankDescription property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string RankDescription
        {
            get => Entity != null ? Entity.RankDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the TmsActive property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool TmsActive
        {
            get => Entity != null ? Entity.TmsActive : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmsActive, value))
                    {
                        Entity.TmsActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmsActive);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CreatedBy property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CreatedOn property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime CreatedOn
        {
            // new DateTime() is DateTime.MinValue, returned when no Entity is wrapped; UpdatedOn
            // below does the same.
            get => Entity != null ? Entity.CreatedOn : new DateTime();
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UpdatedBy property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UpdatedBy
        {
            get => Entity != null ? Entity.UpdatedBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UpdatedOn property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime UpdatedOn
        {
            get => Entity != null ? Entity.UpdatedOn : new DateTime();
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CrewTrainingMatrixItemSubstitutionDetailsViewModel(CrewTrainingMatrixItemSubstitutionDetailsResponse entity, Common.Services.INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so Entity and NavigationContext are
        /// already set when it reads TemplateId and builds the lookup.
        /// </summary>
        public CrewTrainingMatrixItemSubstitutionDetailsViewModel(CrewTrainingMatrixItemSubstitutionDetailsResponse entity, Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CrewTrainingMatrixItemSubstitutionDetailsViewModel(Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty response object and passes true as the third base argument where
        /// the wrapping constructor passes false.
        /// </summary>
        public CrewTrainingMatrixItemSubstitutionDetailsViewModel(Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTrainingMatrixItemSubstitutionDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called, so every collection and the lookup stay null.
        /// </summary>
        public CrewTrainingMatrixItemSubstitutionDetailsViewModel()
        {
            // Solely for the designer
        }
        /// <summary>
        /// The collections are created before any load because the loaders add into them rather
        /// than assigning new ones.
        /// </summary>
        private void OnInitialised()
        {
            _templateLookup = new CrewTrainingMatrixLookupControlViewModel(NavigationContext);
            _rankDetailsList = new SpecialisedObservableCollection<CrewRanksDetailsResponse>();
            _documentDetailsList = new SpecialisedObservableCollection<CrewMasterDocumentDetailResponse>();
            _substitutionDetailsList = new SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse>();
            _nationalityList = new SpecialisedObservableCollection<Lookup>();

            CreateValidationRules();
            // One token is shared by all the constructor-time loads.
            var token = CreateCurrentCancelationToken();

            if (IsNew)
            {
                // The four lists load in parallel; the combined task is not awaited, so the
                // constructor returns before they finish.
                Task.WhenAll(GetCrewMasterDocumentDetailAsync(null, token), 
                    GetCrewRanksAsync(null, token), 
                    GetCRWTrainingMatrixComplianceDetailsAsync(token), 
                    GetNationality(token));
            }

            if (!String.IsNullOrWhiteSpace(TemplateId))
            {
                // isFirstTimeLoad keeps the saved DocumentId and RankId while the template's
                // documents load; this task is not awaited either.
                GetCrewTrainingMatrixItemDetailsForDocumentIdAsync(token, true);
            }
        }
        #endregion // Constructors

        #region Private Fields
        /// <summary>
        /// The _selected fields are sometimes assigned directly, as in UpdateSelectedItemDetails
        /// and UpdateRankSelection, to change what is shown without running the setters' side
        /// effects.
        /// </summary>
        private CrewTrainingMatrixLookupControlViewModel _templateLookup;
        private SpecialisedObservableCollection<CrewMasterDocumentDetailResponse> _documentDetailsList;
        private SpecialisedObservableCollection<CrewRanksDetailsResponse> _rankDetailsList;
        private SpecialisedObservableCollection<CrewTrainingMatrixComplianceDetailsResponse> _substitutionDetailsList;
        private CrewTrainingMatrixTemplateDetailsResponseViewModel _selectedTemplate;
        private CrewMasterDocumentDetailResponse _selectedDocument;
        private CrewRanksDetailsResponse _selectedRank;
        private CrewTrainingMatrixComplianceDetailsResponse _selectedSubstitution;
        private SpecialisedObservableCollection<Lookup> _nationalityList;
        private Lookup _selectedNationality;
        #endregion
    }
}
