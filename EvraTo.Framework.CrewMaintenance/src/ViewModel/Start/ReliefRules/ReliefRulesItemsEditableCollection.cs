/*
 * Editable collection of relief rule detail rows belonging to one template. Rows are built through
 * CreateVm, which wires each row's selection, duplicate-check, rank lookup and property events
 * back to the collection; the collection answers duplicate checks against the other rows that are
 * not deleted and resolves rank lookups from RankTypes. Deletion is soft: removal marks selected
 * rows IsDetailDeleted and leaves them in the collection. After each change OnUpdateCollection
 * recomputes the visible count, command state and select-all flag, and GetDetailsForSave picks out
 * the dirty entities to send.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ReliefRules {
    public class ReliefRulesItemsEditableCollection : BaseEditableCollection<CrewReliefRulesDetailViewModel> {
        #region Events

        /// <summary>
        /// Raised from RaiseCommandChanges, that is on every row property change and every
        /// collection update, so an owner can refresh its own commands.
        /// </summary>
        public event Action RaiseCommandChanged;

        #endregion

        #region Public Members

        /// <summary>
        /// CreateVm copies this onto new rows only, so it must be set before new rows are created.
        /// </summary>
        public string TemplateId { get; set; }
        #endregion

        #region Private Members

        private bool _isAllSelected = false;
        private int _actualItemsCount;

        private List<Lookup> _rankTypes;
        private RelayCommand _removeCommand;

        #endregion

        #region Public Properties
        public bool IsAllSelected {
            get {
                return _isAllSelected;
            }
            set {
                // Set returns true only on a real change; with rows present the value is pushed to
                // each row, and with no rows the flag is reverted to false and raised again so a
                // bound checkbox unticks.
                if (Set(() => IsAllSelected, ref _isAllSelected, value)) {
                    if (this.Any()) {
                        this.ToList().ForEach(entity => entity.UpdatedIsSelectedInternally(value));

                    } else {
                        _isAllSelected = false;
                        RaisePropertyChanged(() => IsAllSelected);
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows not marked deleted; for example 5 rows with 2 soft-deleted gives 3.
        /// </summary>
        public int ActualItemsCount {
            get {
                return _actualItemsCount;
            }
            set {
                Set(() => ActualItemsCount, ref _actualItemsCount, value);
            }
        }

        public List<Lookup> RankTypes {
            get {
                return _rankTypes;
            }
            set {
                Set(() => RankTypes, ref _rankTypes, value);
            }
        }
        #endregion

        #region Command
        public RelayCommand RemoveCommand {
            get {
                return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveCrewReliefRule, CanRemoveCrewReliefRule));
            }
        }
        #endregion

        #region Constructor

        public ReliefRulesItemsEditableCollection(INavigationContext context) : base(context) { }
        #endregion

        #region Method

        /// <summary>
        /// Nothing is fetched here; rows arrive through UpdateCollection, so refresh completes at
        /// once.
        /// </summary>
        public override Task RefreshItems(CancellationToken token) {
            return Task.FromResult<object>(null);
        }

        protected override void RaiseCommandChanges() {
            _removeCommand?.RaiseCanExecuteChanged();
            RaiseCommandChanged?.Invoke();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The Delete menu entry shares RemoveCommand, so it is enabled under the same rule as the
        /// button.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu() {
            return new List<MenuItem>() {
                new MenuItem() { Label = "Delete", Command = RemoveCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 },
            };
        }


        public override object Create() {
            return CreateVm();
        }

        /// <summary>
        /// Rejects null; otherwise the row's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(CrewReliefRulesDetailViewModel item, IDictionary<string, object> oldValues) {
            return item != null && item.Validate();
        }
        protected override void UpdateItem(CrewReliefRulesDetailViewModel item) {
            UpdateActualItemsCount();
        }

        /// <summary>
        /// A row not in the collection was created for insertion and then discarded, so it is
        /// cleaned up here; rows already in the collection are not cleaned up.
        /// </summary>
        protected override void Cancel(CrewReliefRulesDetailViewModel item, IDictionary<string, object> oldValues) {
            if (item != null) {
                if (!Contains(item)) {
                    // Cancel locally created item and cleanup
                    item.Cleanup();
                }
            }
            OnUpdateCollection();
        }

        /// <summary>
        /// A null or empty list adds nothing but still recomputes the count, command state and
        /// select-all flag.
        /// </summary>
        public void UpdateCollection(List<CrewReliefRulesDetail> crewReliefRulesDetails) {
            if (crewReliefRulesDetails != null && crewReliefRulesDetails.Any()) {
                AddRange(crewReliefRulesDetails.Select(entity => CreateVm(entity)).ToList());
            }

            OnUpdateCollection();
        }

        /// <summary>
        /// Without an entity a new row is created and takes TemplateId; every row, new or loaded,
        /// gets the collection's handlers and a starting dirty mark.
        /// </summary>
        public CrewReliefRulesDetailViewModel CreateVm(CrewReliefRulesDetail entity = null) {
            CrewReliefRulesDetailViewModel viewModel = entity != null ? new CrewReliefRulesDetailViewModel(entity, NavigationContext) : new CrewReliefRulesDetailViewModel(NavigationContext);
            if (viewModel.IsNew) {
                viewModel.TemplateId = TemplateId;
            }
            viewModel.IsSelectedChanged += OnIsSelectedChanged;
            viewModel.CheckDuplicateRankIdCombinationRequested += OnCheckDuplicateRankIdCombinationRequested;
            viewModel.LookupDetailsByIdRequested += OnLookupDetailsByIdRequested;
            viewModel.PropertyChanged += OnPropertyChanged;

            // Only loaded rows need their rank selections synced from the entity.
            if (!viewModel.IsNew) {
                viewModel.UpdatedSelectedFirstRankInternally();
                viewModel.UpdatedSelectedSecondRankInternally();
            }
            viewModel.SetStartMarkDirty();
            return viewModel;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseCommandChanges();
        }

        private Lookup OnLookupDetailsByIdRequested(string identifier) {
            // Matches on Identifier; returns null when RankTypes is not set or nothing matches.
            return RankTypes?.FirstOrDefault(lookup => Equals(lookup.Identifier, identifier));
        }

        private void OnIsSelectedChanged(object sender, EventArgs eventArg) {
            // True only when there is at least one row and every row, soft-deleted ones included,
            // is selected; OnUpdateCollection(false) then avoids calling this handler again.
            _isAllSelected = this.Any() ? this.All(entity => entity.IsSelected) : false;
            RaisePropertyChanged(() => IsAllSelected);
            OnUpdateCollection(false);
        }

        /// <summary>
        /// True when another non-deleted row has the same first and same second rank; order
        /// matters, so (A,B) and (B,A) are not duplicates, and a row with either rank unset never
        /// matches.
        /// </summary>
        private bool OnCheckDuplicateRankIdCombinationRequested(CrewReliefRulesDetailViewModel item) {
            return item != null && this.Any(entity =>
                !Equals(entity, item)
                    && !entity.IsDetailDeleted
                    && entity.SelectedFirstRank != null
                    && entity.SelectedSecondRank != null
                    && item.SelectedFirstRank != null
                    && item.SelectedSecondRank != null
                    && Equals(entity.SelectedFirstRank.Identifier, item.SelectedFirstRank.Identifier)
                    && Equals(entity.SelectedSecondRank.Identifier, item.SelectedSecondRank.Identifier)
            );

        }

        private void UpdateActualItemsCount() {
            ActualItemsCount = this.Count(obj => !obj.IsDetailDeleted);
        }

        /// <summary>
        /// Needs at least one selected row that is not already deleted.
        /// </summary>
        private bool CanRemoveCrewReliefRule() {
            return this.Any(entity => !entity.IsDetailDeleted && entity.IsSelected);
        }

        private void RemoveCrewReliefRule() {
            if (CanRemoveCrewReliefRule()) {
                // Rows stay in the collection and are only flagged, so they can still be sent to
                // the server as deletions.
                this.Where(entity => entity.IsSelected).ToList().ForEach(entity => entity.IsDetailDeleted = true);
            }
            OnUpdateCollection();
        }

        private void OnUpdateCollection(bool updateSelection = true) {
            UpdateActualItemsCount();
            RaiseCommandChanges();

            if (updateSelection) {
                // Passes nulls, which the handler ignores since it reads only the collection.
                OnIsSelectedChanged(null, null);
            }
        }

        public List<CrewReliefRulesDetail> GetDetailsForSave() {
            // Clean rows are never returned; a dirty deleted row with no DetailId is skipped
            // because it was never stored, while a dirty deleted row with a DetailId is returned
            // so the deletion is saved.
            return this.Where(entity => entity.IsDirty && (!string.IsNullOrWhiteSpace(entity.DetailId) || !entity.IsDetailDeleted)).Select(entity => entity.Entity).ToList();
        }

        public void CleanupPropertyChanged() {
            if (this.Any()) {
                this.ToList().ForEach(entity => entity.PropertyChanged -= OnPropertyChanged);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Removes only the rows' PropertyChanged handlers, detaches every RaiseCommandChanged
        /// subscriber and empties RankTypes; Clear empties the list object itself, so any other
        /// holder of the same list sees it empty.
        /// </summary>
        public override void Cleanup() {
            CleanupPropertyChanged();
            _removeCommand = null;

            if (RaiseCommandChanged != null) {
                foreach (var d in RaiseCommandChanged.GetInvocationList()) {
                    RaiseCommandChanged -= (Action)d;
                }

                RaiseCommandChanged = null;
            }

            if (RankTypes != null) {
                RankTypes.Clear();
                RankTypes = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
