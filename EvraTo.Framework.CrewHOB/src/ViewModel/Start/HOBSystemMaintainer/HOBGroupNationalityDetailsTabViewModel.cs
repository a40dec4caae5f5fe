/*
 * Shows and edits the nationality rows of a HOB group (crew pool) in a tab. InitialiseAsync loads
 * the full nationality lookup. Refresh rebuilds the editable row collection from a clone of the
 * group detail's entity, passing that lookup along. Before saving,
 * ValidateHobGroupNationalityDetails checks the rows, and GetHobGroupDetailsForSave flattens
 * current and deleted rows into one list of entities. Refresh expects InitialiseAsync to have
 * finished; otherwise a null lookup is handed to the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.CrewHOB.ViewModel.Data;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBGroupNationalityDetailsTabViewModel: TabItemViewModel<CrewPoolSummaryViewModel>
    {
        #region Fields
        /// <summary>
        /// Nationality lookup loaded once in InitialiseAsync and passed to each new row collection.
        /// </summary>
        List<Lookup> _allNationalities;
        /// <summary>
        /// Group detail whose entity is cloned on every Refresh. This tab cleans it up in Cleanup.
        /// </summary>
        private CrewPoolDetailViewModel _hobGroupDetails;

        /// <summary>
        /// Editable rows. The instance is replaced on every Refresh, and the handler is moved to
        /// the new instance.
        /// </summary>
        private HobGroupNationalityCollection _nationalityList;

        private bool _canEditHobGroupDetails;        
        #endregion

        #region Properties

        public HobGroupNationalityCollection HobGroupNationalityList
        {
            get { return _nationalityList; }
            set { this.Set(() => this.HobGroupNationalityList, ref this._nationalityList, value); }

        }

        public bool CanEditHobGroupDetails
        {
            get { return _canEditHobGroupDetails; }
            set { this.Set(() => this.CanEditHobGroupDetails, ref this._canEditHobGroupDetails, value); }
        }
        #endregion

        #region Constructor
        public HOBGroupNationalityDetailsTabViewModel(INavigationContext navigationContext, CrewPoolDetailViewModel hobGroupDetails)
            : base(navigationContext, "NATIONALITY",true,false)
        {
            this._hobGroupDetails = hobGroupDetails;
        }
        #endregion
        #region Functions
        /// <summary>
        /// Returns the current rows' entities plus saved deleted rows. A deleted row whose
        /// nationality was added again is turned back into a live record. Deleted rows that were
        /// never saved (blank CrewPoolNationalityId) are dropped.
        /// </summary>
        public List<CrewPoolNationalityDetails> GetHobGroupDetailsForSave()
        {
            List<CrewPoolNationalityDetails> newCrewPoolNationalities = new List<CrewPoolNationalityDetails>();
            if (HobGroupNationalityList != null)
            {
                newCrewPoolNationalities.AddRange(this.HobGroupNationalityList.Select(x=> x.Entity).ToList());
                if (this.HobGroupNationalityList.DeletedCrewPoolNationalities != null && this.HobGroupNationalityList.DeletedCrewPoolNationalities.Any(x => !string.IsNullOrWhiteSpace(x.CrewPoolNationalityId)))
                {
                    var deletedCrewPoolNationalities = this.HobGroupNationalityList.DeletedCrewPoolNationalities.Where(x => !string.IsNullOrWhiteSpace(x.CrewPoolNationalityId)).Select(x=> x.Entity).ToList();
                    if (deletedCrewPoolNationalities != null && deletedCrewPoolNationalities.Any())
                    {
                        // Pairs each saved deleted row with a current row of the same nationality.
                        // Example: delete saved row "C7" for nationality N1, then add N1 again as
                        // a new row. The join yields one entity with id C7, nationality N1,
                        // IsCancelled false and the new row's IsDefault, so the existing record is
                        // reused.
                        var commonData = deletedCrewPoolNationalities.Join(newCrewPoolNationalities, deletedNationality => deletedNationality.NationalityId, 
                                                                                                                addedNationality => addedNationality.NationalityId,
                                                                                                                (deletedNationality, addedNationality) => new CrewPoolNationalityDetails
                                                                                                                {
                                                                                                                    CrewPoolNationalityId = deletedNationality.CrewPoolNationalityId,
                                                                                                                    NationalityId = addedNationality.NationalityId,
                                                                                                                    IsCancelled = false,
                                                                                                                    IsDefault = addedNationality.IsDefault
                                                                                                                }).ToList();

                        if (commonData != null && commonData.Any())
                        {
                            // Removes the fresh duplicates of the reused nationalities and adds
                            // the merged entities in their place. It also drops those
                            // nationalities from the deleted list so they are not sent twice.
                            newCrewPoolNationalities.RemoveAll(x => commonData.Select(y => y.NationalityId).Contains(x.NationalityId));
                            newCrewPoolNationalities.AddRange(commonData);
                            deletedCrewPoolNationalities.RemoveAll(x => commonData.Select(y => y.NationalityId).Contains(x.NationalityId));
                        }
                        // Deleted rows with no match are sent as their stored entities.
                        if (deletedCrewPoolNationalities.Any())
                            newCrewPoolNationalities.AddRange(deletedCrewPoolNationalities);
                    }
                }
            }
            return newCrewPoolNationalities;
        }

        /// <summary>
        /// A null or empty list is valid. Otherwise three checks run in order, and each later check
        /// runs only if the earlier ones passed.
        /// </summary>
        public bool ValidateHobGroupNationalityDetails()
        {
            bool isValid = true;

            if (HobGroupNationalityList != null && HobGroupNationalityList.Any())
            {
                foreach (var item in HobGroupNationalityList.ToList())
                {
                    // Validate is called on every row even after one fails, so all invalid rows
                    // are flagged at once.
                    bool isNationalityFormValid = item.Validate();
                    isValid = isValid && isNationalityFormValid;
                }

                if (isValid)
                {
                    bool hasDuplicateNationalities = false;
                    // Rows without a nationality are ignored. Two rows with the same NationalityId
                    // fail validation with a warning.
                    hasDuplicateNationalities = HobGroupNationalityList.ToList().Where(x => x.NationalityId != null).GroupBy(x => x.NationalityId).Any(y => y.Count() > 1);
                    if (hasDuplicateNationalities)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Warning, $"Nationality already exists.");
                    }
                    isValid = !hasDuplicateNationalities;
                }
                if (isValid)
                {
                    // More than one default fails validation. Zero defaults is accepted.
                    var defaultNationalitiesCount = HobGroupNationalityList.Where(x => x.IsDefault == true).Count();

                    if (defaultNationalitiesCount > 1)
                    {
                        isValid = false;
                        base.VMService.DialogService.Alert("Cannot save these changes! As a HOB Group can only have one default Nationality.");
                    }
                }

            }

            return isValid;
        }

        /// <summary>
        /// On the first add or remove, if no row is dirty yet, every row is marked dirty so the
        /// change counts as unsaved.
        /// </summary>
        private void HobGroupNationalityList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (HobGroupNationalityList != null)
            {
                if (!HobGroupNationalityList.ToList().Any(x => x.IsDirty))
                {
                    HobGroupNationalityList.ToList().ForEach(x => x.AddIsDirty());
                }
            }
        }

        private async Task GetNationalityData()
        {     
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                this._allNationalities = await this.VMService.DataService.CrewingDataserviceAPI.GetNationality(token);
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
        /// Rebuilds the rows only when the group detail and its entity exist; otherwise the old
        /// list is kept.
        /// </summary>
        public override void Refresh(CrewPoolSummaryViewModel parameter)
        {
            if (this._hobGroupDetails != null && this._hobGroupDetails.Entity != null)
            {
                if (HobGroupNationalityList != null)
                {
                    // Clears dirty flags and unsubscribes before disposing the old rows, so their
                    // teardown does not register as edits.
                    HobGroupNationalityList.ToList().ForEach(x => x.ClearIsDirty());
                    this.HobGroupNationalityList.CollectionChanged -= HobGroupNationalityList_CollectionChanged;
                    this.HobGroupNationalityList.CleanupItems();
                    this.HobGroupNationalityList = null;
                }

                // Works on a clone, so row edits do not touch the group detail's entity until the
                // saved data is reloaded.
                var clonedCrewPoolObj = this._hobGroupDetails.Entity.GetClone<CrewPoolDetail>();

                // If the clone has no nationalities, the ?. passes null as the row list.
                HobGroupNationalityList = new HobGroupNationalityCollection(NavigationContext, clonedCrewPoolObj.CrewPoolNationalities?.Select(y => new CrewPoolNationalityDetailsViewModel(y, NavigationContext)).ToList(), _allNationalities);
                HobGroupNationalityList.AddIsBusy();
                HobGroupNationalityList.Refresh();
                HobGroupNationalityList.RemoveIsBusy();
                // Subscribes only after the collection has been populated and refreshed, so
                // loading does not mark rows dirty.
                HobGroupNationalityList.CollectionChanged += HobGroupNationalityList_CollectionChanged;
            }
            base.Refresh(parameter);
        }

        public override async Task InitialiseAsync()
        {            
            await GetNationalityData();
        }

        /// <summary>
        /// Also cleans up the group detail passed in through the constructor.
        /// </summary>
        public override void Cleanup()
        {
            if (this._hobGroupDetails != null)
            {
                this._hobGroupDetails.Cleanup();
                this._hobGroupDetails = null;
            }

            if (this.HobGroupNationalityList != null)
            {
                this.HobGroupNationalityList.Cleanup();
                this.HobGroupNationalityList = null;
            }

            this._allNationalities = null;

            base.Cleanup();
        }
        #endregion
    }
}
