/*
 * Keeps an editable list of sewage tank entries. Entries are loaded by
 * InitializeAndMergeWasteRecords and added by Create; RefreshItems returns at once. Each entry
 * shares the tank list, asks the collection whether its TankId is already in use, and reports
 * property and discharge quantity changes to the owner through two Action fields. Deleting only
 * flags an entry, so ActualItemsCount counts entries not marked deleted and is refreshed on
 * collection changes, updates, deletes and merges. Cleanup detaches the three per-entry handlers
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class SewageWasteTanksCollectionViewModel : BaseEditableCollection<SewageTankDetailResponseViewModel>
    {

        /// <summary>
        /// Called on any property change of a hooked entry; may be null.
        /// </summary>
        public Action RaiseOnEntityPropertyChange;

        /// <summary>
        /// Called when an entry raises OnDischargeQtyChange; may be null.
        /// </summary>
        public Action RaiseOnDischargeQtyPropertyChange;

        private int _actualItemsCount;
        public int ActualItemsCount
        {
            get
            {
                return _actualItemsCount;
            }
            set
            {
                Set(() => this.ActualItemsCount, ref _actualItemsCount, value);
            }
        }

        /// <summary>
        /// Set only by InitializeAndMergeWasteRecords, so entries created before that receive a
        /// null tank list.
        /// </summary>
        private List<SewageTankDetailResponse> _wasteTankList;

        public SewageWasteTanksCollectionViewModel(Action raiseCommandChange, Action raiseDischargeQtyChange, INavigationContext context)
            : base(context)
        {
            RaiseOnEntityPropertyChange = raiseCommandChange;
            RaiseOnDischargeQtyPropertyChange = raiseDischargeQtyChange;
            // Subscribing to its own CollectionChanged keeps ActualItemsCount in step with adds
            // and removes.
            CollectionChanged += CollectionViewModelCollectionChanged;
        }

        /// <summary>
        /// The design-time constructor sets no callbacks and does not subscribe to
        /// CollectionChanged, so the count updates only through the explicit calls.
        /// </summary>
        public SewageWasteTanksCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                //Do Nothing
            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Completes immediately with a null result and loads nothing.
            return Task.FromResult<SewageTankDetailResponseViewModel>(null);
        }

        public override object Create()
        {
            AddIsDirty();
            var newItem = new SewageTankDetailResponseViewModel(NavigationContext, false);
            newItem.SewageTanks = _wasteTankList;
            newItem.IsDuplicateTankIdExist += CheckForDuplicateWasteIdExistInCollection;
            newItem.PropertyChanged += EntityPropertyChanged;
            newItem.OnDischargeQtyChange += DischargeQtyChangeExternal;
            // The new entry becomes the selection.
            SelectedItem = newItem;
            newItem.SetStartMarkDirty();
            return newItem;
        }

        protected override bool ValidateItem(SewageTankDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Validation is left wholly to the entry; the old values are not consulted.
            return item.Validate();
        }

        protected override void UpdateItem(SewageTankDetailResponseViewModel item)
        {
            // Only recounts, without calling the base UpdateItem.
            UpdateActualItemsCount();
        }

        protected override void Cancel(SewageTankDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // An item not in the collection was created but never committed, so it is cleaned
                // up; items already in the list are left as they are.
                if (!Contains(item))
                {
                    //Must be new, cancelling so clean up
                    item.Cleanup();
                }
            }
        }
        /// <summary>
        /// Merge from List objects
        /// </summary>
        public void InitializeAndMergeWasteRecords(List<SewageTankDetailResponse> wasteRecords, List<SewageTankDetailResponse> wasteTankList)
        {
            // Null or empty records add nothing, but the tank list is still stored and the count
            // refreshed.
            if (wasteRecords != null && wasteRecords.Any())
            {
                wasteRecords.ForEach(x =>
                {
                    var vm = new SewageTankDetailResponseViewModel(x, NavigationContext, false);
                    vm.SewageTanks = wasteTankList;
                    vm.IsDuplicateTankIdExist += CheckForDuplicateWasteIdExistInCollection;
                    vm.PropertyChanged += EntityPropertyChanged;
                    vm.OnDischargeQtyChange += DischargeQtyChangeExternal;
                    // Each record is selected in turn, so the last one ends up selected.
                    SelectedItem = vm;
                    vm.SetStartMarkDirty();
                    Add(vm);
                });
            }
            // Stored after the merge loop; the merged entries take the tank list from the
            // parameter directly.
            _wasteTankList = wasteTankList;
            UpdateActualItemsCount();
        }

        private void DischargeQtyChangeExternal()
        {
            if (RaiseOnDischargeQtyPropertyChange != null)
                RaiseOnDischargeQtyPropertyChange();
        }

        private void UpdateActualItemsCount()
        {
            ActualItemsCount = this.Count(obj => !obj.IsDeleted);
        }


        private void CollectionViewModelCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateActualItemsCount();
        }

        /// <summary>
        /// Event triggered when entity property changes. This event helps triggers IsDirty option on Save button.
        /// </summary>
        private void EntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseEntityPropertyChange();
        }

        /// <summary>
        /// Check if the tank Id in the current collection already exist in the item list or not. 
        /// </summary>
        private bool CheckForDuplicateWasteIdExistInCollection(SewageTankDetailResponseViewModel item)
        {
            // Ignores the item itself and deleted entries: with A on tank T1, B on T1 deleted and
            // C on T2, a check for T1 is true because of A, and false once A is deleted.
            return this.Any(obj => !Equals(obj, item) && !obj.IsDeleted && obj.TankId == item.TankId);
        }

        protected override void ExecuteDelete()
        {
            // Requires a selected item; the selection is cleared after the flag is set.
            SelectedItem.IsDeleted = true;
            SelectedItem = null;
            UpdateActualItemsCount();
        }

        public void ClearAllIsDirty()
        {
            // Clears the collection's own flag and then every entry's flag, deleted entries
            // included.
            ClearIsDirty();
            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.ClearIsDirty();
                }
            }
        }

        private void RaiseEntityPropertyChange()
        {
            if (RaiseOnEntityPropertyChange != null)
                RaiseOnEntityPropertyChange();
        }

        public override void Cleanup()
        {
            RaiseOnEntityPropertyChange = null;
            // Iterates over a copy and removes the same three handlers that Create and the merge
            // attach.
            this.ToList().ForEach(entity =>
            {
                entity.PropertyChanged -= EntityPropertyChanged;
                entity.OnDischargeQtyChange -= DischargeQtyChangeExternal;
                entity.IsDuplicateTankIdExist -= CheckForDuplicateWasteIdExistInCollection;
            });
            base.Cleanup();
        }
    }
}
