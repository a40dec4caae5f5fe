/*
 * Holds the editable rows of a combined experience template, together with the rank and type
 * lookups that the rows use. CreateVm builds every row and wires its selection, duplicate-check,
 * rank-lookup and property-changed events back to this collection, so edits re-evaluate commands
 * and the select-all flag. Removal is soft: selected rows and their rank mappings are flagged as
 * deleted but stay in the list, and ActualItemsCount counts only unflagged rows. GetDetailsForSave
 * first merges each row's selected ranks into its stored mappings, then returns the entities of
 * dirty rows. Cleanup detaches row handlers and every RaiseCommandChanged subscriber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience
{
    public class CombinedExperienceItemsEditableCollection : BaseEditableCollection<CrewReqCombinedExperienceDetViewModel>
    {
        /// <summary>
        /// Raised from RaiseCommandChanges so an owner can refresh its own commands when rows
        /// change.
        /// </summary>
        public event Action RaiseCommandChanged;
        private bool _isAllSelected;
        private int _actualItemsCount;
        private List<DataServices.Shared.Contracts.Common.Lookup> _rankTypes;
        private List<DataServices.Shared.Contracts.Common.Lookup> _combinedExpTypes;
        private List<DataServices.Shared.Contracts.Common.Lookup> _combinedExpMatrixTypes;
        private RelayCommand _removeCommand;
        public string TemplateId { get; set; }
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                // On a real change the value is pushed to every row. On an empty collection the
                // flag is reset to false and raised again, so a ticked select-all box goes back
                // off.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    if (this.Any())
                    {
                        this.ToList().ForEach(entity => entity.UpdatedIsSelectedInternally(value));
                    }
                    else
                    {
                        _isAllSelected = false;
                        RaisePropertyChanged(() => IsAllSelected);
                    }
                }
            }
        }
        /// <summary>
        /// Count of rows not flagged deleted, kept current by UpdateActualItemsCount.
        /// </summary>
        public int ActualItemsCount
        {
            get => _actualItemsCount;
            set => Set(() => ActualItemsCount, ref _actualItemsCount, value);
        }
        public List<DataServices.Shared.Contracts.Common.Lookup> RankTypes
        {
            get => _rankTypes;
            set => Set(() => RankTypes, ref _rankTypes, value);
        }
        public List<DataServices.Shared.Contracts.Common.Lookup> CombinedExpTypes
        {
            get => _combinedExpTypes;
            set => Set(() => CombinedExpTypes, ref _combinedExpTypes, value);
        }
        public List<DataServices.Shared.Contracts.Common.Lookup> CombinedExpMatrixTypes
        {
            get => _combinedExpMatrixTypes;
            set => Set(() => CombinedExpMatrixTypes, ref _combinedExpMatrixTypes, value);
        }
        public RelayCommand RemoveCommand => _removeCommand ??= new RelayCommand(RemoveCombinedExperience, CanRemoveCombinedExperience);
        public CombinedExperienceItemsEditableCollection(INavigationContext context) : base(context)
        {
        }
        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is fetched here; rows arrive through UpdateCollection.
            return Task.FromResult<object>(null);
        }
        /// <summary>
        /// Refreshes this collection's command first, then the owner's subscribers, then the base
        /// commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _removeCommand?.RaiseCanExecuteChanged();
            RaiseCommandChanged?.Invoke();
            base.RaiseCommandChanges();
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return
            [
                new MenuItem()
                {
                    Label = "Delete",
                    Command = RemoveCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16,
                },
            ];
        }
        public override object Create()
        {
            // Returns a blank row, because CreateVm gets no entity.
            return CreateVm();
        }
        protected override bool ValidateItem(CrewReqCombinedExperienceDetViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }
        protected override void UpdateItem(CrewReqCombinedExperienceDetViewModel item)
        {
            UpdateActualItemsCount();
        }
        protected override void Cancel(CrewReqCombinedExperienceDetViewModel item, IDictionary<string, object> oldValues)
        {
            // A row that is not in the collection is cleaned up; rows already in it are kept.
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
            OnUpdateCollection();
        }
        public void UpdateCollection(List<EvraTo.Contracts.Custom.Crew.CrewReqCombinedExperienceDet> crewCombinedExperienceDetails)
        {
            // A null or empty list adds nothing, but counts, commands and selection are still
            // refreshed.
            if (crewCombinedExperienceDetails != null && crewCombinedExperienceDetails.Any())
            {
                AddRange(crewCombinedExperienceDetails.Select(entity => CreateVm(entity)).ToList());
            }
            OnUpdateCollection();
        }
        public CrewReqCombinedExperienceDetViewModel CreateVm(EvraTo.Contracts.Custom.Crew.CrewReqCombinedExperienceDet entity = null)
        {
            var vm = entity != null ? new CrewReqCombinedExperienceDetViewModel(entity, NavigationContext) : new CrewReqCombinedExperienceDetViewModel(NavigationContext);
            // Only new rows take the collection's TemplateId; loaded rows keep their own.
            if (vm.IsNew)
            {
                vm.TemplateId = TemplateId;
            }
            vm.IsSelectedChanged += OnIsSelectedChanged;
            vm.CheckDuplicateRankIdCombinationRequested += OnCheckDuplicateRankIdCombinationRequested;
            vm.RankLookpByIdentifierRequested += OnRankLookpByIdentifierRequested;
            vm.PropertyChanged += OnPropertyChanged;
            vm.UpdateInternally();
            // Set after UpdateInternally, so that update does not count as a user edit.
            vm.SetStartMarkDirty();
            return vm;
        }
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        private DataServices.Shared.Contracts.Common.Lookup OnRankLookpByIdentifierRequested(string id)
        {
            // Returns null when RankTypes is null or no lookup has that identifier.
            return RankTypes?.FirstOrDefault(x => Equals(id, x.Identifier));
        }
        private void OnIsSelectedChanged(object sender, EventArgs eventArg)
        {
            // True only for a non-empty collection whose rows are all selected. The field is
            // written directly so the setter does not push the selection back to every row.
            _isAllSelected = this.Any() && this.All(entity => entity.IsSelected);
            RaisePropertyChanged(() => IsAllSelected);
            // Passing false stops OnUpdateCollection from calling back into this method.
            OnUpdateCollection(false);
        }
        private bool OnCheckDuplicateRankIdCombinationRequested(CrewReqCombinedExperienceDetViewModel item)
        { 
            // A duplicate is another undeleted row whose non-empty rank list has the same count as
            // item's, with each of its ranks also in item's list. Example: item {A,B} against
            // {B,A} is a duplicate; against {A,B,C} the counts differ, so it is not.
            return item != null && this.Any(entity => !Equals(entity, item)
                                                      && !entity.IsCombindExpDetDeleted
                                                      && entity.SelectedRanks != null
                                                      && item.SelectedRanks != null
                                                      && entity.SelectedRanks.Count != 0
                                                      && item.SelectedRanks.Count != 0
                                                      && entity.SelectedRanks.Count == item.SelectedRanks.Count
                                                      && entity.SelectedRanks.All(selectedRank => item.SelectedRanks.Select(lookup => lookup.Identifier).Contains( selectedRank.Identifier)));
        }
        private void UpdateActualItemsCount()
        {
            ActualItemsCount = this.Count(obj => !obj.IsCombindExpDetDeleted);
        }
        private bool CanRemoveCombinedExperience()
        {
            // Enabled when at least one selected row is not yet flagged deleted.
            return this.Any(entity => entity.IsCombindExpDetDeleted == false && entity.IsSelected);
        }
        private void RemoveCombinedExperience()
        {
            if (CanRemoveCombinedExperience())
            {
                // Every selected row is flagged, including rows that were already deleted.
                this.Where(entity => entity.IsSelected).ToList().ForEach(entity =>
                {
                    entity.IsCombindExpDetDeleted = true;
                    // The row's rank mappings are flagged too, so they are sent as deletions along
                    // with the row.
                    if (entity.Entity != null && entity.Entity.CrewRankCombinedExperienceMappingList != null) 
                    {
                        entity.Entity.CrewRankCombinedExperienceMappingList.ForEach(ranks=> ranks.IsCombinedExpRankMapDeleted = true);
                    }
                });
            }
            // Runs even when nothing was removed, and recomputes IsAllSelected.
            OnUpdateCollection();
        }
        private void OnUpdateCollection(bool updateSelection = true)
        {
            UpdateActualItemsCount();
            RaiseCommandChanges();
            if (updateSelection)
            {
                // Null arguments are fine here because the handler does not read them.
                OnIsSelectedChanged(null, null);
            }
        }
        public List<EvraTo.Contracts.Custom.Crew.CrewReqCombinedExperienceDet> GetDetailsForSave()
        {
            // Each row must have a non-null Entity and SelectedRanks. The merge runs on all rows
            // before filtering, so rows that are not returned still get their mapping lists
            // rewritten.
            this.ToList().ForEach(entity =>
                entity.Entity.CrewRankCombinedExperienceMappingList = GetFinalListOfMappCrewRank(entity.Entity.CrewRankCombinedExperienceMappingList,entity.SelectedRanks.ToList()));
            // Dirty rows are returned unless they have a blank CombinedExperienceDetId and are
            // flagged deleted.
            return this.Where(entity => entity.IsDirty && (!string.IsNullOrWhiteSpace(entity.CombinedExperienceDetId) || !entity.IsCombindExpDetDeleted)).Select(entity => entity.Entity).ToList();
        }
        private List<EvraTo.Contracts.Custom.Crew.CrewRankCombinedExperienceMapping> GetFinalListOfMappCrewRank(List<EvraTo.Contracts.Custom.Crew.CrewRankCombinedExperienceMapping> previousList, List<DataServices.Shared.Contracts.Common.Lookup> currentList)
        {
            if (previousList == null)
            {
                // A null list is replaced with an empty one, so the result is never null.
                previousList = new List<EvraTo.Contracts.Custom.Crew.CrewRankCombinedExperienceMapping>();
            }
            // Convert selected ranks into CrewRankCombinedExperienceMapping objects
            var currentSelectedRanksList = currentList.Select(menu => new EvraTo.Contracts.Custom.Crew.CrewRankCombinedExperienceMapping
            {
                RankId = menu.Identifier
            }).ToList();

            // Update deleted ranks
            foreach (var item in previousList)
            {
                // A previous mapping whose rank is no longer selected is flagged deleted but stays
                // in the list.
                var foundItem = currentSelectedRanksList.FirstOrDefault(entity => Equals(entity.RankId, item.RankId));
                if (foundItem == null)
                {
                    item.IsCombinedExpRankMapDeleted = true;
                }
            }
            // Update new added rank with any predfined rank isnc Used
            foreach (var item in currentSelectedRanksList)
            {
                // Example: previous {A,B}, selected {B,C}. A is flagged deleted, B's existing
                // mapping is kept, and a new mapping for C is appended, giving {A,B,C}.
                var foundItem = previousList.FirstOrDefault(entity => Equals(entity.RankId, item.RankId));
                if (foundItem != null)
                {
                    item.IsCombinedExpRankMapDeleted = false;
                }
                if (foundItem == null)
                {
                    previousList.Add(item);
                }
            }
            // When the caller passes a list, that same list instance is returned with its changes.
            return previousList;
        }
        public void CleanupPropertyChanged()
        {
            if (this.Any())
            {
                // Only PropertyChanged is detached; the other row events stay wired.
                this.ToList().ForEach(entity => entity.PropertyChanged -= OnPropertyChanged);
            }
        }
        public override void Cleanup()
        {
            CleanupPropertyChanged();
            _removeCommand = null;
            if (RaiseCommandChanged != null)
            {
                // Each subscriber is removed in turn before the event is cleared.
                foreach (Action d in RaiseCommandChanged.GetInvocationList())
                    RaiseCommandChanged -= d;
                RaiseCommandChanged = null;
            }
            base.Cleanup();
        }
    }
}
