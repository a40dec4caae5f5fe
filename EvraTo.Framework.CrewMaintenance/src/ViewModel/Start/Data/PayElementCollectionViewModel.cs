/*
 * Holds pay scale map rows for one side of a move between two collections, linked through
 * PayElementToRemoveList. AddPayElement moves items into the collection it is called on: it clears
 * their sequence numbers, skips ids already present, wraps the rest in new rows wired to this
 * collection's callback, and then removes the whole batch from the linked collection. Both
 * commands forward the selected rows to the linked collection's AddPayElement, and drag-drop calls
 * this collection's AddPayElement. The commands are enabled only while a row here is selected.
 * Validation marks a row as a duplicate when another row shares its non-null sequence number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class PayElementCollectionViewModel : BaseEditableCollection<PayscaleMapViewModel>, IDropTarget
    {
        #region private

        private RelayCommand<IEnumerable> _addAvailablePayElementsCommand;
        private RelayCommand<IEnumerable> _removeAvailablePayElementsCommand;
        /// <summary>
        /// The linked collection that AddPayElement removes moved rows from and that both commands
        /// send selections to; it must be assigned before either command runs.
        /// </summary>
        private PayElementCollectionViewModel _payElementToRemoveList;

        #endregion

        #region Properties

        public PayElementCollectionViewModel PayElementToRemoveList
        {
            get { return _payElementToRemoveList; }
            set { Set(() => PayElementToRemoveList, ref _payElementToRemoveList, value); }
        }

        /// <summary>
        ///     Add available pay elements command.
        /// </summary>
        public RelayCommand<IEnumerable> AddAvailablePayElementsCommand
        {
            get
            {
                // Created lazily. Its CanExecute ignores the argument and looks at this
                // collection's own selection.
                return _addAvailablePayElementsCommand ?? (_addAvailablePayElementsCommand = new RelayCommand<IEnumerable>(AddAvailablePayElements,CanAddPayscaleItems));
            }
        }

        /// <summary>
        ///     Remove available pay elements command.
        /// </summary>
        public RelayCommand<IEnumerable> RemoveAvailablePayElementsCommand
        {
            get
            {
                return _removeAvailablePayElementsCommand ??
                       (_removeAvailablePayElementsCommand = new RelayCommand<IEnumerable>(RemoveAvailablePayElements,CanRemovePayscaleItems));
            }
        }

        #endregion



        #region Encasulation

        public PayElementCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #endregion

        #region Command Handlers

        private void RemoveAvailablePayElements(IEnumerable selectedItems)
        {
            // Only PayscaleMapViewModel entries count. If there are any, the whole selection is
            // passed on to the linked collection.
            var orderList = selectedItems.OfType<PayscaleMapViewModel>().ToList();
            if (orderList != null && orderList.Any())
            {
                PayElementToRemoveList.AddPayElement(selectedItems);
                RaiseCommandChanges();
            }
        }

        private void AddAvailablePayElements(IEnumerable selectedPayElement)
        {
            var payElementList = selectedPayElement.OfType<PayscaleMapViewModel>().ToList();
            if (payElementList != null && payElementList.Any())
            {
                PayElementToRemoveList.AddPayElement(selectedPayElement);
                RaiseCommandChanges();
            }
        }

        #endregion

        public void AddPayElement(IEnumerable selectedPayElement)
        {
            var payElementList = selectedPayElement.OfType<PayscaleMapViewModel>().ToList();
            // Clearing sequence numbers stops moved rows from carrying positions from the old list
            // into the duplicate check.
            payElementList.ForEach(x => x.SequenceNumber = null);
            // Moved items whose PayscaleItemId is already present are not added again; the whole
            // batch is still removed from the source list below.
            var itemsToAdd = payElementList.Where(y => !Items.Any(x => x.PayscaleItemId == y.PayscaleItemId)).ToList();
            if (itemsToAdd.Any())
            {
                // Each added row is a new view model around the same entity, wired to this
                // collection's SelectionChangeAction. For example, with ids {1,2} here and {2,3}
                // moved, only 3 is added.
                AddRange(itemsToAdd.Where(x => x!= null)
                    .Select(x => new PayscaleMapViewModel(x.Entity, NavigationContext, true , SelectionChangeAction)));
            }

            if (PayElementToRemoveList != null && payElementList != null && payElementList.Any())
            {
                // The original objects are removed from the linked collection, so in the example
                // above both 2 and 3 leave it, and its commands are refreshed.
                PayElementToRemoveList.RemoveRange(payElementList);
                PayElementToRemoveList.SelectionChangeAction();
            }

            SelectionChangeAction();
        }

        #region private methods

        public void SelectionChangeAction()
        {
            RaiseCommandChanges();
        }

        private bool CanAddPayscaleItems(IEnumerable arg)
        {
            // True when at least one row here is selected; the command argument is not used.
            return Items != null && Items.Where(x => x.IsSelected).Any();
        }

        private bool CanRemovePayscaleItems(IEnumerable arg)
        {
            return Items != null && Items.Where(x => x.IsSelected).Any();
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }
        protected override void RaiseCommandChanges()
        {
            // Refreshes CanExecute for both commands, then for the base class commands.
            if (AddAvailablePayElementsCommand != null)
            {
                AddAvailablePayElementsCommand.RaiseCanExecuteChanged();
            }
            if (RemoveAvailablePayElementsCommand != null)
            {
                RemoveAvailablePayElementsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override bool ValidateItem(PayscaleMapViewModel item, IDictionary<string, object> oldValues)
        {
            
            if (Items != null && Items.Any())
            {
                // The row is excluded from its own comparison through Equals. Rows without a
                // sequence number never match, so a row with a null number is never marked.
                var isDuplicateItemExist = Items.Any(x => !x.Equals(item) && x.SequenceNumber.HasValue && (x.SequenceNumber == item.SequenceNumber));
                // Only the row being validated is updated; other rows keep their flag until they
                // are validated themselves.
                item.IsDuplicate = isDuplicateItemExist;
            }
            return item.Validate();
        }


        #endregion

        #region IDropTarget Members

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Depends on a selection in the linked collection, not on the dragged data.
            return PayElementToRemoveList != null && PayElementToRemoveList.Where(x => x.IsSelected).Any();
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // AddPayElement keeps only the dragged items that are PayscaleMapViewModel.
            AddPayElement(data);
        }

        #endregion

        public override void Cleanup()
        {
            // Fields are cleared directly, so no change notification is raised; reading a command
            // property later creates a new command.
            if (_payElementToRemoveList != null)
            {
                _payElementToRemoveList = null;
            }
            _addAvailablePayElementsCommand = null;
            _removeAvailablePayElementsCommand = null;
            base.Cleanup();
        }
    }
}
