/*
 * Holds required spares as an editable list of part view models, and keeps a count and a total
 * cost of the spares that are not marked deleted. Spares come in through the constructor or the
 * add methods. These hook each spare's selection and delete-state callbacks into this collection,
 * so the select-all box and the delete command stay in step with the items. Deleting is a soft
 * delete: after Yes in the confirm dialog, selected spares are flagged IsDeleted and stay in
 * Items, and every total filters them out. Listeners learn of edits and deletions through two
 * public Action fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class RequiredSparesCollectionViewModel : BaseEditableCollection<SearchPartResponseViewModel>
    {
        #region public variables
        /// <summary>
        /// Invoked from UpdateItem before the totals are recomputed; Cleanup sets it to null.
        /// </summary>
        public Action OnSparesCollectionUpdated;
        /// <summary>
        /// Invoked once per confirmed delete that found at least one selected spare.
        /// </summary>
        public Action OnSpareDeleted;
        #endregion

        #region private variables
        private int _totalSpares;
        private bool _isSelectAllSpares;
        private decimal? _totalCostSpares;
        private RelayCommand _deleteSpareCommand;
        #endregion

        #region properties
        public int TotalSpares
        {
            get { return _totalSpares; }
            set { Set(() => TotalSpares, ref _totalSpares, value); }
        }

        public bool IsSelectAllSpares
        {
            get { return _isSelectAllSpares; }
            set
            {
                // Set returns true only when the value really changes, so the bulk select or
                // deselect runs only on a real toggle and not on repeated writes of the same
                // value.
                if (Set(() => IsSelectAllSpares, ref _isSelectAllSpares, value))
                {
                    SelectAllSparesAction();
                }
            }
        }

        public decimal? TotalCostSpares
        {
            get { return _totalCostSpares; }
            set { Set(() => TotalCostSpares, ref _totalCostSpares, value); }
        }

        public RelayCommand DeleteSpareCommand
        {
            // Created on first access. The command is enabled only while some spare is selected,
            // and it opens the confirm dialog rather than deleting directly.
            get { return _deleteSpareCommand ?? (_deleteSpareCommand = new RelayCommand(ConfirmDelete, CanDeleteSpare)); }
        }
        #endregion

        /// <summary>
        /// Spares passed here get the same callback wiring as through AddRequiredSpares, and the
        /// totals are computed at once.
        /// </summary>
        public RequiredSparesCollectionViewModel(List<SearchPartResponseViewModel> requiredSparesList, INavigationContext context) : base(context)
        {
            AddRequiredSpares(requiredSparesList);
        }

        public RequiredSparesCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Parameterless form built on the design-time navigation context.
        /// </summary>
        public RequiredSparesCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                
            }
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Delete Spare",
                    Command = DeleteSpareCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                }
            };
        }

        #region base implementation
        /// <summary>
        /// Nothing is reloaded: the returned task is already complete, so the list holds only what
        /// the constructor and add methods put in.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<SearchPartResponseViewModel>(null);
        }

        /// <summary>
        /// Validate Item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(SearchPartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Base hook for an updated item: the listener is told first, then the count and cost are
        /// recomputed.
        /// </summary>
        protected override void UpdateItem(SearchPartResponseViewModel item)
        {
            RaiseOnSparesCollectionUpdated();
            UpdateTotalSpares();
        }
        #endregion

        #region public methods

        public void AddRequiredSpares(List<SearchPartResponseViewModel> requiredSparesList)
        {
            // A null or empty list adds nothing but still refreshes the totals below.
            if (requiredSparesList != null && requiredSparesList.Any())
            {
                requiredSparesList.ToList().ForEach(spare =>
                {
                    // Assignment replaces any handler a spare already had, whereas AddSpare
                    // appends with +=.
                    spare.DeleteCommandChanges = RaiseDeleteCommandChanges;
                    spare.SelectionChanged = RaiseSelectionChanged;
                });
                AddRange(requiredSparesList);
            }
            UpdateTotalSpares();
        }

        /// <summary>
        /// Add a single spare to the collection.
        /// </summary>
        /// <param name="mappedSpare"></param>
        public void AddSpare(SearchPartResponseViewModel mappedSpare)
        {
            mappedSpare.DeleteCommandChanges += RaiseDeleteCommandChanges;
            mappedSpare.SelectionChanged += RaiseSelectionChanged;
            Add(mappedSpare);
            UpdateTotalSpares();
        }

        /// <summary>
        /// Soft-deleted spares remain in Items, so the count skips IsDeleted entries. For example,
        /// three items with one deleted give TotalSpares 2. The cost is then recomputed under the
        /// same filter.
        /// </summary>
        private void UpdateTotalSpares()
        {
            TotalSpares = Items.Count(x => !x.IsDeleted);
            UpdateTotalSparesCost();
        }
        #endregion

        #region private methods
        private void SelectAllSparesAction()
        {
            if (IsSelectAllSpares)
            {
                // Only spares that are not deleted are touched, which keeps deleted ones out of
                // any later bulk delete.
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = true);
                _isSelectAllSpares = true;
            }
            else
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = false);
            }
            // Raised here as well as in the setter, then command states are refreshed so the
            // delete command reflects the new selection.
            RaisePropertyChanged(() => IsSelectAllSpares);
            RaiseCommandChanges();
        }
        private bool CanDeleteSpare()
        {
            // Selection alone decides. DeleteSpare clears IsSelected on each spare it flags, so
            // deleted spares stop counting here.
            return Items != null && Items.Any(spare => spare.IsSelected);
        }

        private void ConfirmDelete()
        {
            // Deletion runs only from the dialog's Closed callback, never directly from this
            // method.
            var dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to delete selected spare(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Equals compares the boxed nullable with true, so only an explicit true deletes;
            // false or null leaves every spare unchanged.
            if (Equals(shouldDelete, true))
            {
                DeleteSpare();
            }
        }

        private void DeleteSpare()
        {
            if (Items == null) return;
            var spareToDelete = Items.Where(spare => spare.IsSelected).ToList();
            if (spareToDelete != null && spareToDelete.Any())
            {
                // There is one entry per selected spare, so a part selected on two rows appears
                // twice here and is handled twice in the loop.
                List<string> deletedSpareIds = spareToDelete.Select(x => x.Entity.PartId).ToList();
                if (Items != null && Items.Any())
                {
                    // Example: two selected spares share PartId P1, one with an MlaId and one
                    // without. The list is [P1, P1]. The first pass flags the MlaId spare and
                    // clears its selection, so the second pass finds no MlaId match and flags the
                    // other one.
                    foreach (var id in deletedSpareIds)
                    {
                        // Selected spares with an MlaId are matched first, and only when none is left
                        // does a selected spare without MlaId of the same part get marked.
                        var spare = Items.FirstOrDefault(staff => staff.MlaId != null && staff.PartId == id && !staff.IsDeleted && staff.IsSelected);
                        if (spare != null)
                        {
                            spare.IsDeleted = true;
                            spare.IsSelected = false;
                        }
                        else
                        {
                            var newSpare = Items.FirstOrDefault(newRank => newRank.MlaId == null && newRank.PartId == id && !newRank.IsDeleted && newRank.IsSelected);
                            if(newSpare != null)
                            {
                                newSpare.IsDeleted = true;
                                newSpare.IsSelected = false;
                            }
                        }
                    }
                }
                // Fires only when something was selected; the totals below are refreshed either
                // way.
                RaiseOnSparesDeleted();
            }
            UpdateTotalSpares();
        }

        private void RaiseDeleteCommandChanges()
        {
            if (DeleteSpareCommand != null)
            {
                DeleteSpareCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseOnSparesCollectionUpdated()
        {
            if (OnSparesCollectionUpdated != null)
            {
                OnSparesCollectionUpdated();
            }
        }

        private void RaiseOnSparesDeleted()
        {
            if (OnSpareDeleted != null)
            {
                OnSpareDeleted();
            }
        }

        private void RaiseSelectionChanged()
        {
            // Writes the field rather than the property, so one spare's change does not trigger
            // SelectAllSparesAction and reselect every spare. The box counts as checked only when
            // at least one spare is not deleted and all such spares are selected; with none left
            // it reads false.
            _isSelectAllSpares = Items.Any(spare => !spare.IsDeleted) &&
                     Items.Where(rank => !rank.IsDeleted).Select(undeleteSpares => undeleteSpares).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllSpares);
        }

        public void UpdateTotalSparesCost()
        {
            // Spares with no TotalCost are skipped, and with none left Sum yields 0, not null. For
            // example, costs 10, null and 5.5 give 15.5.
            TotalCostSpares = Items.Where(x => !x.IsDeleted && x.TotalCost.HasValue).Sum(x => x.TotalCost.GetValueOrDefault());
        }
        #endregion

        #region cleanup

        /// <summary>
        /// Clean resources
        /// </summary>
        public override void Cleanup()
        {
            // Drops the listener and the cached command; a fresh command is built the next time
            // DeleteSpareCommand is read.
            if(OnSparesCollectionUpdated != null) { OnSparesCollectionUpdated = null; }
            _deleteSpareCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
