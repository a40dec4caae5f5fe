using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A list of entity view models loaded in one go (<see cref="Refresh(CancellationToken)"/>) with add, edit and
    /// delete commands and a context menu.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public abstract class BaseEntityCollection<T> : SpecialisedObservableCollection<T>
    {
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Creates the collection in a navigation context.
        /// </summary>
        protected BaseEntityCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Gets the command that adds an item.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(ExecuteAdd, CanAdd)); }
        }

        /// <summary>
        /// Gets the command that edits the selected item.
        /// </summary>
        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(() => ExecuteEdit(SelectedItem), CanEdit)); }
        }

        /// <summary>
        /// Gets the command that deletes the selected item.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(async () => await ExecuteDelete(SelectedItem), CanDelete)); }
        }

        /// <summary>
        /// Gets the context menu of the items.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        /// <inheritdoc />
        public override T SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }

            set
            {
                if (EqualityComparer<T>.Default.Equals(_selectedItem, value))
                {
                    return;
                }

                base.SelectedItem = value;
                OnSelectedItemChanged();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Reloads the items (see <see cref="RefreshAsync"/>).
        /// </summary>
        public override void Refresh()
        {
            var task = RefreshAsync();
        }

        /// <summary>
        /// Reloads the items: the running load is cancelled, the items are cleared and <see cref="Refresh(CancellationToken)"/> runs with a new token.
        /// </summary>
        public async Task RefreshAsync()
        {
            var token = CreateCurrentCancelationToken();
            Clear();
            AddIsBusy();
            try
            {
                await Refresh(token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Loads the items.
        /// </summary>
        protected virtual Task Refresh(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        protected virtual void ExecuteAdd()
        {
        }

        /// <summary>
        /// Edits an item.
        /// </summary>
        protected virtual void ExecuteEdit(T item)
        {
        }

        /// <summary>
        /// Deletes an item; by default it is removed from the list.
        /// </summary>
        protected virtual Task ExecuteDelete(T item)
        {
            if (item != null)
            {
                Remove(item);
            }

            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Gets whether an item can be added.
        /// </summary>
        protected virtual bool CanAdd()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Gets whether the selected item can be edited.
        /// </summary>
        protected virtual bool CanEdit()
        {
            return !IsBusy && SelectedItem != null;
        }

        /// <summary>
        /// Gets whether the selected item can be deleted.
        /// </summary>
        protected virtual bool CanDelete()
        {
            return !IsBusy && SelectedItem != null;
        }

        /// <summary>
        /// Builds the context menu of the items.
        /// </summary>
        protected virtual List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>();
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        protected virtual void RaiseCommandChanges()
        {
            _addCommand?.RaiseCanExecuteChanged();
            _editCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Called after the selected item changes.
        /// </summary>
        protected new virtual void OnSelectedItemChanged()
        {
        }

        /// <inheritdoc />
        public override void SelectedItemsChanged(ObservableCollection<T> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            OnSelectedItemsChanged(SelectedItems);
        }

        /// <summary>
        /// Called after the multi-selection changes.
        /// </summary>
        protected new virtual void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            if (_contextMenu != null)
            {
                foreach (var item in _contextMenu)
                {
                    item.Cleanup();
                }

                _contextMenu = null;
            }

            base.Cleanup();
        }
    }
}
