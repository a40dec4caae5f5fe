/*
 * Loads crew training matrix item substitution rows from the compliance service, fills their
 * display descriptions from several lookup services, wraps each row in an item view model and
 * keeps the rows in an editable collection. RefreshItems first reloads two static lookup caches
 * and starts a new removal list, then fetches the rows. It loads document, rank, matrix item,
 * compliance and nationality lookups in parallel, then template details, which depend on the
 * matrix items, and copies descriptions onto each row by id. Deleting rows marks their entities
 * inactive and collects them in RemoveSubstitutionDetails. Validation rejects a row that
 * duplicates another, and Cleanup drops the lookup lists and both static caches.
 */
using CommonServiceLocator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Substitution
{
    /// <summary>
    /// Editable collection of substitution item view models, ordered newest first by UpdatedOn
    /// after each refresh.
    /// </summary>
    public class SubstitutionEditableCollectionViewModel : BaseEditableCollection<CrewTrainingMatrixItemSubstitutionDetailsViewModel>
    {
        #region Private Variables

        /// <summary>
        /// Document lookup matched on DocId to fill DocumentDescription; it is replaced on each
        /// successful fetch and kept from the last fetch when a call is cancelled.
        /// </summary>
        private List<CrewMasterDocumentDetailResponse> _documentDetailsList;

        /// <summary>
        /// Rank lookup matched on RankId to fill RankDescription.
        /// </summary>
        private List<CrewRanksDetailsResponse> _rankDetailsList;

        /// <summary>
        /// Compliance details matched on TmcId to fill TmcDescription; the list is fetched
        /// unfiltered.
        /// </summary>
        private List<CrewTrainingMatrixComplianceDetailsResponse> _substitutionDetailsList;

        /// <summary>
        /// Nationality lookup matched on Identifier against each row's NationalityId.
        /// </summary>
        private List<Lookup> _nationalityList;

        /// <summary>
        /// Template details reached through a matrix item's TemplateId; they supply TemplateId and
        /// TemplateDescription.
        /// </summary>
        private List<CrewTrainingMatrixTemplateDetailsResponse> _templateDetails;

        /// <summary>
        /// Matrix item details matched on TmiId; they must be loaded before template details can be
        /// requested.
        /// </summary>
        private List<CrewTrainingMatrixItemDetailsResponse> _crewTrainingMatrixItemDetails;

        /// <summary>
        /// Entities deleted from the collection, each set to TmsActive false; a new list is created
        /// on every refresh.
        /// </summary>
        private List<CrewTrainingMatrixItemSubstitutionDetailsResponse> _removeSubstitutionDetails;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// RefreshItems and RemoveFromTempList write the backing field directly, so only outside
        /// assignments go through Set.
        /// </summary>
        public List<CrewTrainingMatrixItemSubstitutionDetailsResponse> RemoveSubstitutionDetails
        {
            get { return _removeSubstitutionDetails; }
            set { Set(() => RemoveSubstitutionDetails, ref _removeSubstitutionDetails, value); }
        }

        #endregion Public Properties

        #region Constructors & Destructors

        public SubstitutionEditableCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion Constructors & Destructors

        #region Protected and Public Methods

        protected override bool ValidateItem(CrewTrainingMatrixItemSubstitutionDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails at once; otherwise the duplicate check decides.
            return item != null && OnselectedRecordValidating(item);
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <param name="token">Cancellation token for query.</param>
        /// <returns>Task.</returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Ensure the lookup cache are loaded
            await Task.WhenAll(
                SetTemplateLookupCacheAsync(token),
                CrewTrainingMatrixItemSubstitutionDetailsViewModel.LoadSubstituitionCachedData(VMService, token));
            //Added to Clear the existing crew SubstituitionList on refresh.
            if (_removeSubstitutionDetails != null)
            {
                // The old instance is emptied before it is replaced, so any caller still holding
                // it through RemoveSubstitutionDetails also sees no pending removals.
                _removeSubstitutionDetails.Clear();
            }
            _removeSubstitutionDetails = new List<CrewTrainingMatrixItemSubstitutionDetailsResponse>();

            // Returns null when the fetch was cancelled, and an empty list when there are no rows;
            // in both cases nothing is added.
            var response = await GetCRWTrainingMatrixItemSubstitutionDetailsAsync(token);

            if (response != null && response.Any())
            {
                AddIsBusy();

                // View models are built concurrently, one per row, and Task.WhenAll returns them
                // in input order before they are sorted.
                var test = (await Task.WhenAll(response.Select(async detail => await CreateVmAsync(detail))))
                        .ToList();

                // Newest rows first: for example, rows updated on the 3rd, 1st and 5th are added
                // in the order 5th, 3rd, 1st.
                AddRange(test.OrderByDescending(x => x.UpdatedOn));

                RemoveIsBusy();
            }
        }

        protected override void ResetItems()
        {
            base.ResetItems();
        }

        public override object Create()
        {
            // With no entity, CreateVmAsync builds a blank item marked dirty, and the result is
            // waited on synchronously because Create is not async.
            return CreateVm();
        }

        // Indicates whether the delete action can occur
        protected override bool CanDelete()
        {
            // Delete is allowed only while nothing is loading and at least one row is selected.
            return !IsBusy && SelectedItems != null && SelectedItems.Any();
        }

        // Executes the wanted delete action
        protected override void ExecuteDelete()
        {
            // The entities are taken from SelectedItems before RemoveRange removes those rows from
            // the collection.
            if (SelectedItems != null && SelectedItems.Any())
            {
                RemoveFromTempList(
                               SelectedItems.Select(x => x.Entity).ToList());
                RemoveRange(SelectedItems);
            }

            // Commands are re-evaluated and the collection is marked dirty even when nothing was
            // selected.
            RaiseCommandChanges();
            AddIsDirty();
        }

        public override void AddRange(IEnumerable<CrewTrainingMatrixItemSubstitutionDetailsViewModel> list)
        {
            base.AddRange(list);
        }

        protected override void UpdateItem(CrewTrainingMatrixItemSubstitutionDetailsViewModel item)
        {
            // The item is marked dirty before the base update, and then the collection itself is
            // marked dirty.
            item.AddIsDirty();
            base.UpdateItem(item);
            AddIsDirty();
        }

        private async Task SetTemplateLookupCacheAsync(CancellationToken token)
        {
            // Any cached lookup data is cleared first, so each refresh reloads it rather than
            // reusing the earlier load.
            if (CrewTrainingMatrixLookupControlViewModel.IsDataInCache)
            {
                CrewTrainingMatrixLookupControlViewModel.CleanupPersitentCache();
            }
            // The busy flag is released in finally, so a failed or cancelled load does not leave
            // the view busy.
            base.AddIsBusy();
            try
            {
                // Load all lookup
                await CrewTrainingMatrixLookupControlViewModel.LoadPersitentCacheAsync(null, token, true);
            }
            finally
            {
                // Freee readonly busy
                base.RemoveIsBusy();
            }
        }

        private async Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetCRWTrainingMatrixItemSubstitutionDetailsAsync(CancellationToken token)
        {
            List<CrewTrainingMatrixItemSubstitutionDetailsResponse> crewSubstitutionDetailList = null;
            try
            {
                // Cancellation is swallowed and the list stays null, which skips the lookups
                // below. Other exceptions reach RefreshItems.
                crewSubstitutionDetailList = await VMService.DataService.CrewComplianceAPI.GetCRWTrainingMatrixItemSubstitutionDetails(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }

            //Retrieve other tables to map with details
            if (crewSubstitutionDetailList != null && crewSubstitutionDetailList.Any())
            {
                // Each id list drops blank ids and repeats. For example, DocumentIds "D1", "D1"
                // and " " give the single id "D1".
                List<Task> task = new List<Task>
                {
                    GetCrewMasterDocumentDetailAsync(crewSubstitutionDetailList.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId))
                                .Select(y => y.DocumentId)
                                .Distinct()
                                .ToList(), token),
                    GetCrewRanksAsync(crewSubstitutionDetailList.Where(x => !string.IsNullOrWhiteSpace(x.RankId))
                                .Select(y => y.RankId)
                                .Distinct()
                                .ToList(), token),
                    GetCrewTrainingMatrixItemDetailsAsync(crewSubstitutionDetailList.Where(x => !string.IsNullOrWhiteSpace(x.TmiId))
                                .Select(y => y.TmiId)
                                .Distinct()
                                .ToList(), token),
                    GetCRWTrainingMatrixComplianceDetailsAsync(token),
                    GetNationality(token)

                };
                // The five loads run in parallel, and each writes only its own field. A cancelled
                // load leaves that field as it was after the previous refresh.
                await Task.WhenAll(task);

                // Templates can only be requested once matrix items are known, because the
                // TemplateId comes from the matrix item and not from the row.
                if (_crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any())
                {
                    await GetCrewTrainingMatrixTemplateDetailsAsync(_crewTrainingMatrixItemDetails.Where(x => !string.IsNullOrWhiteSpace(x.TemplateId))
                                    .Select(y => y.TemplateId)
                                    .Distinct()
                                    .ToList(), token);
                }
                // For each row the first lookup entry with a matching id is used. A row with no
                // match keeps its description unchanged, so a blank or unknown id leaves it as the
                // service returned it.
                foreach (var x in crewSubstitutionDetailList)
                {
                    //To populate document description
                    var documentDetail = _documentDetailsList != null && _documentDetailsList.Any(y => y.DocId == x.DocumentId)
                        ? _documentDetailsList.FirstOrDefault(y => y.DocId == x.DocumentId)
                        : null;
                    if (documentDetail != null)
                    {
                        x.DocumentDescription = documentDetail.DocDescription;
                    }

                    //To populate rank description
                    var rankDetail = _rankDetailsList != null && _rankDetailsList.Any(y => y.RankId == x.RankId)
                        ? _rankDetailsList.FirstOrDefault(y => y.RankId == x.RankId)
                        : null;
                    if (rankDetail != null)
                    {
                        x.RankDescription = rankDetail.Description;
                    }

                    //To populate template and descrption
                    var matrixItemDetail = _crewTrainingMatrixItemDetails != null && _crewTrainingMatrixItemDetails.Any(y => y.TmiId == x.TmiId)
                        ? _crewTrainingMatrixItemDetails.FirstOrDefault(y => y.TmiId == x.TmiId)
                        : null;
                    if (matrixItemDetail != null)
                    {
                        var templateDetail = _templateDetails != null && _templateDetails.Any(y => y.TemplateId == matrixItemDetail.TemplateId)
                        ? _templateDetails.FirstOrDefault(y => y.TemplateId == matrixItemDetail.TemplateId)
                        : null;
                        if (templateDetail != null)
                        {
                            // TemplateId is set only through a matched matrix item and template,
                            // never from the row's own data.
                            x.TemplateId = templateDetail.TemplateId;
                            x.TemplateDescription = templateDetail.TemplateDesc;
                        }
                    }


                    //To populate tmcdescription
                    var complianceDetail = _substitutionDetailsList != null && _substitutionDetailsList.Any(y => y.TmcId == x.TmcId)
                        ? _substitutionDetailsList.FirstOrDefault(y => y.TmcId == x.TmcId)
                        : null;
                    if (complianceDetail != null)
                    {
                        x.TmcDescription = complianceDetail.TmcDescription;
                    }

                    //To populate natDescription
                    var natDetail = _nationalityList != null && _nationalityList.Any(y => y.Identifier == x.NationalityId)
                        ? _nationalityList.FirstOrDefault(y => y.Identifier == x.NationalityId)
                        : null;
                    if (natDetail != null)
                    {
                        x.NationalityDescription = natDetail.Description;
                    }
                }
            }
            return crewSubstitutionDetailList;
        }

        /// <summary>
        /// With an empty id list the request carries no ids and IsActive is left unset; this
        /// happens when every row has a blank DocumentId.
        /// </summary>
        private async Task GetCrewMasterDocumentDetailAsync(List<string> documentIdList, CancellationToken token)
        {
            //Get all CrewMasterDocument Details
            var request = documentIdList != null && documentIdList.Any() ? new CrewMasterDocumentDetailsRequest
            {
                DocumentIDs = new List<string>(documentIdList),
                IsActive = true
            }
                : new CrewMasterDocumentDetailsRequest();
            try
            {
                // A cancelled call leaves the previous refresh's document list in place.
                _documentDetailsList = await VMService.DataService.CrewAPI.GetCrewMasterDocumentDetail(request, token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Same pattern as documents, except that no IsActive filter is set.
        /// </summary>
        private async Task GetCrewRanksAsync(List<string> rankIdList, CancellationToken token)
        {
            //Get all crew rank details
            var request = rankIdList != null && rankIdList.Any() ? new CrewRanksDetailsRequest
            {
                RankIDs = new List<string>(rankIdList),
            }
                : new CrewRanksDetailsRequest();
            try
            {
                _rankDetailsList = await VMService.DataService.CrewAPI.GetCrewRanks(request, token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetCRWTrainingMatrixComplianceDetailsAsync(CancellationToken token)
        {
            //Get all training matrix compliance details
            try
            {
                // No filter is applied: every compliance detail is loaded and matched on TmcId
                // later.
                _substitutionDetailsList = await VMService.DataService.CrewComplianceAPI.GetCRWTrainingMatrixComplianceDetails(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetCrewTrainingMatrixTemplateDetailsAsync(List<string> templateIdList, CancellationToken token)
        {
            //Get training matrix template details
            var templateRequest = new CrewTrainingMatrixTemplateRequest()
            {
                TemplateIds = templateIdList
            };
            try
            {
                _templateDetails = await VMService.DataService.CrewComplianceAPI.GetCrewTrainingMatrixTemplateDetails(templateRequest, token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetNationality(CancellationToken token)
        {
            try
            {
                // All nationalities are loaded, with no filter.
                _nationalityList = await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetCrewTrainingMatrixItemDetailsAsync(List<string> tmiIdList, CancellationToken token)
        {
            // Unlike documents and ranks, an empty id list makes no call at all, and the field
            // keeps its earlier value.
            if (tmiIdList != null && tmiIdList.Any())
            {
                //Get training matrix item details
                var request = new CrewTemplateMatrixItemDetailsRequest()
                {
                    TmiIds = tmiIdList
                };
                try
                {
                    _crewTrainingMatrixItemDetails = await VMService.DataService.CrewComplianceAPI.GetCrewTrainingMatrixItemDetails(request, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private CrewTrainingMatrixItemSubstitutionDetailsViewModel CreateVm()
        {
            // Blocks the calling thread until CreateVmAsync completes.
            return CreateVmAsync().GetAwaiter().GetResult();
        }

        private async Task<CrewTrainingMatrixItemSubstitutionDetailsViewModel> CreateVmAsync(CrewTrainingMatrixItemSubstitutionDetailsResponse entity = null)
        {
            CrewTrainingMatrixItemSubstitutionDetailsViewModel vmItem;
            // An existing entity is wrapped as is. Otherwise a blank item is created and marked
            // dirty from the start.
            if (entity != null)
            {
                vmItem = new CrewTrainingMatrixItemSubstitutionDetailsViewModel(entity, NavigationContext, false);
            }
            else
            {
                vmItem = new CrewTrainingMatrixItemSubstitutionDetailsViewModel(NavigationContext, false);
                vmItem.SetStartMarkDirty();
            }

            // Details are loaded only for items that are not new.
            if (!vmItem.IsNew)
                await vmItem.UpdateSelectedItemDetails();

            return vmItem;
        }

        private bool OnselectedRecordValidating(CrewTrainingMatrixItemSubstitutionDetailsViewModel item)
        {
            bool isRecordValidated = false;

            // With Items null or empty the result stays false and no alert is shown, though
            // Validate still runs below.
            if (item != null && Items != null && Items.Any())
            {
                // TmsActive is set to true before the comparison, so it takes part in the match as
                // true.
                item.TmsActive = true;

                // A record is a duplicate when another item with a different ID matches it on all
                // eleven compared fields. For example, two rows with the same template, document,
                // rank, nationality and compliance ids and descriptions fail, while the same row
                // compared with itself passes.
                isRecordValidated = (!Items.Where(x => x.ID != item.ID).Any(x => x.TemplateId == item.TemplateId && x.TemplateDescription == item.TemplateDescription && x.DocumentId == item.DocumentId && x.DocumentDescription == item.DocumentDescription && x.RankId == item.RankId
          && x.RankDescription == item.RankDescription && x.NationalityId == item.NationalityId && x.NationalityDescription == item.NationalityDescription && x.TmcId == item.TmcId && x.TmcDescription == item.TmcDescription && x.TmsActive == item.TmsActive));

                // The alert is raised with MessageType.Confirm, and the method then still returns
                // false.
                if (!isRecordValidated)
                    VMService.DialogService.AlertOnUI(MessageType.Confirm, $"Substitution is already present.");
            }

            // Validate runs in every case, but its outcome does not change the returned value.
            item.Validate();
            return isRecordValidated;
        }

        private void RemoveFromTempList(List<CrewTrainingMatrixItemSubstitutionDetailsResponse> substitutionDetails)
        {

            // Does nothing when the removal list has not been created yet, or when nothing was
            // passed.
            if (_removeSubstitutionDetails != null && substitutionDetails != null && substitutionDetails.Any())
            {
                // Entities with a TmsId are set inactive and added to the list. An existing entry
                // with the same TmsId is replaced, so each TmsId appears at most once.
                if (substitutionDetails.Any(x => x.TmsId != null))
                {
                    substitutionDetails.ForEach(item =>
                    {
                        var itemEntity = _removeSubstitutionDetails.FirstOrDefault(x => x.TmsId == item.TmsId);
                        if (itemEntity != null)
                        {
                            item.TmsActive = false;
                            _removeSubstitutionDetails.Remove(itemEntity);
                            _removeSubstitutionDetails.Add(item);
                        }
                        else
                        {
                            item.TmsActive = false;
                            _removeSubstitutionDetails.Add(item);
                        }
                    });

                }

                // Entities without a TmsId are taken out of the removal list rather than added to
                // it.
                if (substitutionDetails.Any(x => x.TmsId == null))
                {
                    // The filtered list is rebuilt for every entry checked, and Contains uses the
                    // entity type's equality.
                    _removeSubstitutionDetails.RemoveAll(item => substitutionDetails.Where(x => x.TmsId == null).ToList().Contains(item));
                }
            }

        }

        public override void Cleanup()
        {
            // Each lookup list is emptied and then nulled. Lists handed out earlier, such as the
            // removal list, are therefore emptied for whoever holds them.
            if (_documentDetailsList != null)
            {
                _documentDetailsList.Clear();
                _documentDetailsList = null;
            }
            if (_rankDetailsList != null)
            {
                _rankDetailsList.Clear();
                _rankDetailsList = null;
            }
            if (_substitutionDetailsList != null)
            {
                _substitutionDetailsList.Clear();
                _substitutionDetailsList = null;
            }
            if (_templateDetails != null)
            {
                _templateDetails.Clear();
                _templateDetails = null;
            }
            if (_nationalityList != null)
            {
                _nationalityList.Clear();
                _nationalityList = null;
            }
            if (_crewTrainingMatrixItemDetails != null)
            {
                _crewTrainingMatrixItemDetails.Clear();
                _crewTrainingMatrixItemDetails = null;
            }
            if (_removeSubstitutionDetails != null)
            {
                _removeSubstitutionDetails.Clear();
                _removeSubstitutionDetails = null;
            }

            // Both static caches are cleared before base cleanup; RefreshItems reloads them on its
            // next call.
            CrewTrainingMatrixLookupControlViewModel.CleanupPersitentCache();
            CrewTrainingMatrixItemSubstitutionDetailsViewModel.CleanupPersitentCache();
            base.Cleanup();
        }

        #endregion Protected and Public Methods
    }
}
