/*
 * Loads, edits and deletes crew training-matrix substitution rows, each wrapped in a row view
 * model. RefreshItems reloads two lookup caches in parallel and resets the pending-removal list.
 * It then fetches the substitutions and fills their compliance and nationality descriptions from
 * two more parallel lookups. Finally it adds the rows newest first. Deleting a row moves its
 * entity, marked inactive, into RemoveSubstitutionDetails, and validation rejects a row that
 * matches another row on every compared field. Cleanup empties the lists and the static caches of
 * both lookup types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Substitution
{
    public class NewSubstitutionEditableCollectionViewModel : BaseEditableCollection<CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel>
    {
        /// <summary>
        /// Active compliance rules, converted to detail responses and used to look up
        /// TmcDescription by TmcId. Stays null when the call is cancelled; keeps its earlier
        /// contents when a later call returns nothing.
        /// </summary>
        private List<CrewTrainingMatrixComplianceDetailsResponse> _substitutionDetailsList;
        private List<Lookup> _nationalityList;
        /// <summary>
        /// Deleted saved entities, each marked inactive; at most one entry per TmsId is kept.
        /// Recreated empty on every refresh.
        /// </summary>
        private List<CrewTrainingMatrixItemSubstitutionDetailsResponse> _removeSubstitutionDetails;

        public List<CrewTrainingMatrixItemSubstitutionDetailsResponse> RemoveSubstitutionDetails
        {
            get
            {
                return _removeSubstitutionDetails;
            }
            set
            {
                Set(() => RemoveSubstitutionDetails, ref _removeSubstitutionDetails, value);
            }
        }

        public NewSubstitutionEditableCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// A null item is invalid; otherwise the result comes from the duplicate check, which also
        /// runs the item's own validation.
        /// </summary>
        protected override bool ValidateItem(CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && OnselectedRecordValidating(item);
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // Both cache loads run concurrently and must finish before the substitutions are
            // fetched and wrapped.
            await Task.WhenAll(SetTemplateLookupCacheAsync(token),
                                CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel.LoadSubstituitionCachedData(base.VMService, token));
            // The old list is emptied before being replaced, so any reference obtained earlier
            // through the property ends up empty. The direct field assignment raises no property
            // change.
            if (_removeSubstitutionDetails != null)
            {
                _removeSubstitutionDetails.Clear();
            }
            _removeSubstitutionDetails = new List<CrewTrainingMatrixItemSubstitutionDetailsResponse>();
            // Null when the fetch was cancelled or the service returned nothing.
            var response = await GetCRWTrainingMatrixItemSubstitutionDetailsAsync(token);
            if (response != null && response.Any())
            {
                AddIsBusy();
                // All row view models are built concurrently. For existing entities, the
                // initial-load flag is passed on to UpdateSelectedItemDetails.
                var substitutions = (await Task.WhenAll(response.Select(async detail => await CreateVmAsync(detail, true)))).ToList();
                // Concurrent creation gives no useful order, so rows are sorted by UpdatedOn,
                // newest first.
                AddRange(substitutions.OrderByDescending(x => x.UpdatedOn));
                RemoveIsBusy();
            }
        }

        protected override void ResetItems()
        {
            base.ResetItems();
        }

        /// <summary>
        /// Blocks on the async factory with a null entity, which yields a blank row already marked
        /// dirty.
        /// </summary>
        public override object Create()
        {
            return CreateVm();
        }

        protected override bool CanDelete()
        {
            return !IsBusy && SelectedItems != null && SelectedItems.Any();
        }

        protected override void ExecuteDelete()
        {
            // ToList captures the entities before RemoveRange changes the collection, so the
            // removal list receives them.
            if (SelectedItems != null && SelectedItems.Any())
            {
                RemoveFromTempList(SelectedItems.Select(x => x.Entity).ToList());
                RemoveRange(SelectedItems);
            }
            // Command states are refreshed and the collection is marked dirty even when nothing
            // was selected.
            RaiseCommandChanges();
            AddIsDirty();
        }

        public override void AddRange(IEnumerable<CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel> list)
        {
            base.AddRange(list);
        }

        protected override void UpdateItem(CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel item)
        {
            // The row is marked dirty before the base update, and the collection afterwards, so
            // both report unsaved changes.
            item.AddIsDirty();
            base.UpdateItem(item);
            AddIsDirty();
        }

        private async Task SetTemplateLookupCacheAsync(CancellationToken token)
        {
            // Drops any cached lookup data so that the load below fetches fresh data rather than
            // reusing it.
            if (NewCrewTrainingMatrixLookupControlViewModel.IsDataInCache)
            {
                NewCrewTrainingMatrixLookupControlViewModel.CleanupPersitentCache();
            }
            AddIsBusy();
            try
            {
                await NewCrewTrainingMatrixLookupControlViewModel.LoadPersitentCacheAsync(null, token, true);
            }
            finally
            {
                // The busy count is released even when the load throws.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns null on cancellation. When rows exist, it fetches rules and nationalities
        /// concurrently and writes descriptions into each response before wrapping. For example, a
        /// row with NationalityId 5 and no lookup whose Identifier is 5 gets a null
        /// NationalityDescription, whereas an unmatched TmcId leaves the server's TmcDescription
        /// untouched.
        /// </summary>
        private async Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetCRWTrainingMatrixItemSubstitutionDetailsAsync(CancellationToken token)
        {
            List<CrewTrainingMatrixItemSubstitutionDetailsResponse> crewSubstitutionDetailList = null;
            try
            {
                // ConfigureAwait(false) lets the enrichment loop below continue off the calling
                // context.
                crewSubstitutionDetailList = await base.VMService.DataService.ComplianceAPI.GetSubstitutions(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            if(crewSubstitutionDetailList != null && crewSubstitutionDetailList.Any())
            {
                await Task.WhenAll(GetCRWTrainingMatrixComplianceDetailsAsync(token), GetNationality(token));
                foreach (var x in crewSubstitutionDetailList)
                {
                    // Null when the rule list is null or has no matching TmcId.
                    var complianceDetail = _substitutionDetailsList?.Any(y => y.TmcId == x.TmcId) == true ? _substitutionDetailsList.FirstOrDefault(y => y.TmcId == x.TmcId) : null;
                    if (complianceDetail != null)
                    {
                        x.TmcDescription = complianceDetail.TmcDescription;
                    }
                    var natDetail = _nationalityList?.Any(y => y.Identifier == x.NationalityId) == true ? _nationalityList.FirstOrDefault(y => y.Identifier == x.NationalityId) : null;
                    x.NationalityDescription = natDetail != null ? natDetail.Description : null;
                }
            }
            return crewSubstitutionDetailList;
        }

        private async Task GetCRWTrainingMatrixComplianceDetailsAsync(CancellationToken token)
        {
            try
            {
                // Each active rule is converted into the same detail shape used for the TmcId
                // lookup.
                var response = await base.VMService.DataService.ComplianceAPI.GetActiveRules(null,false, token);
                if (response != null && response.Any())
                {
                    _substitutionDetailsList = response.Select(x => x.ConvertToCrewTrainingMatrixComplianceDetailsResponse()).ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetNationality(CancellationToken token)
        {
            try
            {
                _nationalityList = await base.VMService.DataService.CrewingDataserviceAPI.GetNationalities(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel CreateVm()
        {
            // Synchronous wrapper for Create; it blocks the caller until the async factory
            // returns.
            return CreateVmAsync(null).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Wraps an existing entity, or builds a blank dirty row when the entity is null. Only rows
        /// that are not new get their descriptions filled from the two cached lookups.
        /// </summary>
        private async Task<CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel> CreateVmAsync(CrewTrainingMatrixItemSubstitutionDetailsResponse entity, bool isInitialLoad = false)
        {
            CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel vmItem = null;
            if (entity != null)
            {
                vmItem = new CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(entity, this.NavigationContext, false);
            }
            else
            {
                vmItem = new CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel(this.NavigationContext, false);
                vmItem.SetStartMarkDirty();
            }
            if (!vmItem.IsNew)
            {
                await vmItem.UpdateSelectedItemDetails(isInitialLoad, _substitutionDetailsList, _nationalityList);
            }
            return vmItem;
        }

        /// <summary>
        /// Returns true only when Items has entries and no row with a different ID equals the item
        /// on every template, document, rank, nationality, TMC and active field. With Items null or
        /// empty the result is false. For example, two active rows with different IDs but identical
        /// fields trigger the warning and return false.
        /// </summary>
        private bool OnselectedRecordValidating(CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel item)
        {
            bool hasAddedItem = false;
            if (item != null && this.Items != null && this.Items.Any())
            {
                // Set before comparing, so the item is only matched against active rows.
                item.TmsActive = true;
                hasAddedItem = !this.Items.Where(x => x.ID != item.ID)
                                            .Any(x => x.TemplateId == item.TemplateId &&
                                                      x.TemplateDescription == item.TemplateDescription &&
                                                      x.DocumentId == item.DocumentId &&
                                                      x.DocumentDescription == item.DocumentDescription &&
                                                      x.RankId == item.RankId &&
                                                      x.RankDescription == item.RankDescription &&
                                                      x.NationalityId == item.NationalityId &&
                                                      x.NationalityDescription == item.NationalityDescription &&
                                                      x.TmcId == item.TmcId &&
                                                      x.TmcDescription == item.TmcDescription &&
                                                      x.TmsActive == item.TmsActive);
                if (!hasAddedItem)
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Warn, "Substitution is already present.");
                }
            }
            // Field validation runs whatever the duplicate outcome.
            item.Validate();
            return hasAddedItem;
        }

        /// <summary>
        /// When any entity has a TmsId, every entity is marked inactive and added, replacing an
        /// existing entry with the same TmsId. Entities without a TmsId are then removed again. For
        /// example, deleting one row with TmsId 7 and one unsaved row leaves only the row with
        /// TmsId 7 in the list.
        /// </summary>
        private void RemoveFromTempList(List<CrewTrainingMatrixItemSubstitutionDetailsResponse> substitutionDetails)
        {
            if (this._removeSubstitutionDetails != null && substitutionDetails != null && substitutionDetails.Any())
            {
                if (substitutionDetails.Any(x => x.TmsId != null))
                {
                    substitutionDetails.ForEach(item =>
                    {
                        var substitution = this._removeSubstitutionDetails.FirstOrDefault(x => x.TmsId == item.TmsId);
                        if (substitution != null)
                        {
                            item.TmsActive = false;
                            _removeSubstitutionDetails.Remove(substitution);
                            _removeSubstitutionDetails.Add(item);
                        }
                        else
                        {
                            item.TmsActive = false;
                            _removeSubstitutionDetails.Add(item);
                        }
                    });
                }
                if (substitutionDetails.Any(x => x.TmsId == null))
                {
                    // Removes entries equal, by Contains, to any passed entity that has no TmsId.
                    _removeSubstitutionDetails.RemoveAll(item => substitutionDetails.Where(x => x.TmsId == null).ToList().Contains(item));
                }
            }
        }

        public override void Cleanup()
        {
            // Each list is emptied and released before the static caches of both lookup types are
            // cleared. The base cleanup runs last.
            if (_substitutionDetailsList != null)
            {
                _substitutionDetailsList.Clear();
                _substitutionDetailsList = null;
            }
            if (_nationalityList != null)
            {
                _nationalityList.Clear();
                _nationalityList = null;
            }
            if (_removeSubstitutionDetails != null)
            {
                _removeSubstitutionDetails.Clear();
                _removeSubstitutionDetails = null;
            }
            NewCrewTrainingMatrixLookupControlViewModel.CleanupPersitentCache();
            CrewComplianceTrainingMatrixItemSubstitutionDetailsViewModel.CleanupPersitentCache();
            base.Cleanup();
        }
    }
}
