using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A list edited in place (an editable grid): items loaded by <see cref="RefreshItems"/>, then every added,
    /// removed or updated item marks the collection (and its navigation context) dirty until it is saved or reloaded.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public abstract class BaseEditableCollection<T> : SpecialisedObservableCollection<T>, IEditableCollection
    {
        private readonly List<T> _addedItems = new List<T>();
        private readonly List<T> _removedItems = new List<T>();
        private readonly List<T> _updatedItems = new List<T>();
        private RelayCommand _deleteCommand;
        private RelayCommand _addCommand;
        private List<MenuItem> _contextMenu;
        private bool _isLoading;
        private bool _isInEditMode;

        /// <summary>
        /// Creates the collection in a navigation context.
        /// </summary>
        protected BaseEditableCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Gets or sets whether the items are being edited.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }

            set
            {
                if (Set(() => IsInEditMode, ref _isInEditMode, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets the items added since the last load.
        /// </summary>
        public IReadOnlyList<T> AddedItems
        {
            get { return _addedItems; }
        }

        /// <summary>
        /// Gets the loaded items removed since the last load.
        /// </summary>
        public IReadOnlyList<T> RemovedItems
        {
            get { return _removedItems; }
        }

        /// <summary>
        /// Gets the loaded items updated since the last load.
        /// </summary>
        public IReadOnlyList<T> UpdatedItems
        {
            get { return _updatedItems; }
        }

        /// <summary>
        /// Gets the command that adds a new item (see <see cref="Create"/>) and selects it.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(ExecuteAdd, CanAdd)); }
        }

        /// <summary>
        /// Gets the command that deletes the selected items.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(ExecuteDelete, CanDelete)); }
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
        /// Gets the items as a collection, or replaces them all with the given ones (none for null).
        /// </summary>
        public ObservableCollection<T> ItemsSource
        {
            get
            {
                return this;
            }

            set
            {
                if (ReferenceEquals(value, this))
                {
                    return;
                }

                var items = value == null ? new List<T>() : value.ToList();
                Clear();
                AddRange(items);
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
        /// Reloads the items: the list is cleared, <see cref="RefreshItems"/> fills it, and the change tracking
        /// starts again from the loaded state.
        /// </summary>
        public async Task RefreshAsync()
        {
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            _isLoading = true;
            try
            {
                ResetItems();
                await RefreshItems(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                _isLoading = false;
                ClearChanges();
                RemoveIsBusy();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Loads the items.
        /// </summary>
        public virtual Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Creates a new item for the grid's new row.
        /// </summary>
        public virtual object Create()
        {
            var type = typeof(T);
            if (type.IsAbstract || type.IsInterface || (type.IsClass && type.GetConstructor(Type.EmptyTypes) == null))
            {
                return null;
            }

            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Starts editing a row: adding and deleting wait until the edit ends.
        /// </summary>
        public void BeginEdit(object item, ref bool cancel)
        {
            if (item is T)
            {
                IsInEditMode = true;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Ends editing a row.
        /// </summary>
        public void EndEdit(object item)
        {
            if (item is T)
            {
                IsInEditMode = false;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Cancels the edit of a row; <paramref name="oldValues"/> holds the values before the edit.
        /// </summary>
        public void CancelEdit(object item, IDictionary<string, object> oldValues)
        {
            if (item is T)
            {
                Cancel((T)item, oldValues);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Validates an edited row; an item of another type fails.
        /// </summary>
        public bool Validate(object item, IDictionary<string, object> oldValues)
        {
            return item is T && ValidateItem((T)item, oldValues);
        }

        /// <summary>
        /// Commits the edit of a row.
        /// </summary>
        public void Update(object item)
        {
            if (item is T)
            {
                Update((T)item);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Deletes a row.
        /// </summary>
        public void Delete(object item)
        {
            if (item is T)
            {
                DeleteItem((T)item);
            }
        }

        /// <summary>
        /// Records an edited item as updated.
        /// </summary>
        public void Update(T item)
        {
            UpdateItem(item);
            if (item != null && !_addedItems.Contains(item) && !_updatedItems.Contains(item))
            {
                _updatedItems.Add(item);
            }

            AddIsDirty();
        }

        /// <summary>
        /// Called when an item has been edited.
        /// </summary>
        protected virtual void UpdateItem(T item)
        {
        }

        /// <summary>
        /// Validates an edited item before the edit is committed.
        /// </summary>
        protected virtual bool ValidateItem(T item, IDictionary<string, object> values)
        {
            return true;
        }

        /// <summary>
        /// Called when the edit of an item is cancelled.
        /// </summary>
        protected virtual void Cancel(T item, IDictionary<string, object> values)
        {
        }

        /// <summary>
        /// Deletes an item; by default it is removed from the list.
        /// </summary>
        protected virtual void DeleteItem(T item)
        {
            Remove(item);
        }

        /// <summary>
        /// Adds a new item made by <see cref="Create"/> and selects it.
        /// </summary>
        protected virtual void ExecuteAdd()
        {
            if (Create() is T item)
            {
                Add(item);
                SelectedItem = item;
            }
        }

        /// <summary>
        /// Gets whether an item can be added.
        /// </summary>
        protected virtual bool CanAdd()
        {
            return !IsBusy && !IsInEditMode;
        }

        /// <summary>
        /// Deletes the selected items (or the selected item).
        /// </summary>
        protected virtual void ExecuteDelete()
        {
            var items = SelectedItems.Any() ? SelectedItems.ToList() : new List<T> { SelectedItem };
            foreach (var item in items.Where(item => item != null))
            {
                DeleteItem(item);
            }
        }

        /// <summary>
        /// Gets whether the selection can be deleted.
        /// </summary>
        protected virtual bool CanDelete()
        {
            return !IsBusy && !IsInEditMode && (SelectedItem != null || SelectedItems.Any());
        }

        /// <summary>
        /// Gets the question asked before deleting.
        /// </summary>
        public virtual string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to delete the selected record(s)?";
        }

        /// <summary>
        /// Builds the context menu of the items.
        /// </summary>
        protected virtual List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }

        /// <summary>
        /// Removes every item before a reload.
        /// </summary>
        protected virtual void ResetItems()
        {
            Clear();
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        protected virtual void RaiseCommandChanges()
        {
            _deleteCommand?.RaiseCanExecuteChanged();
            _addCommand?.RaiseCanExecuteChanged();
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

        /// <summary>
        /// Tracks added and removed items and marks the collection dirty, except while it loads.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_isLoading)
            {
                var changed = false;
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems.OfType<T>())
                    {
                        TrackChange(NotifyCollectionChangedAction.Add, item);
                        changed = true;
                    }
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems.OfType<T>())
                    {
                        TrackChange(NotifyCollectionChangedAction.Remove, item);
                        changed = true;
                    }
                }

                if (changed)
                {
                    AddIsDirty();
                }
            }

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Tracks a range of added or removed items and marks the collection dirty, except while it loads.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<T> items)
        {
            if (!_isLoading && items != null && items.Count > 0)
            {
                foreach (var item in items)
                {
                    TrackChange(action, item);
                }

                AddIsDirty();
            }

            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// Tracks every item as removed when the list is cleared, except while it loads.
        /// </summary>
        protected override void ClearItems()
        {
            if (!_isLoading && Count > 0)
            {
                foreach (var item in this.ToList())
                {
                    TrackChange(NotifyCollectionChangedAction.Remove, item);
                }

                AddIsDirty();
            }

            base.ClearItems();
        }

        /// <inheritdoc />
        public override void ClearIsDirty()
        {
            ClearChanges();
            base.ClearIsDirty();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            _isLoading = true;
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

        private void TrackChange(NotifyCollectionChangedAction action, T item)
        {
            if (action == NotifyCollectionChangedAction.Add)
            {
                if (!_removedItems.Remove(item))
                {
                    _addedItems.Add(item);
                }
            }
            else if (action == NotifyCollectionChangedAction.Remove)
            {
                _updatedItems.Remove(item);
                if (!_addedItems.Remove(item))
                {
                    _removedItems.Add(item);
                }
            }
        }

        private void ClearChanges()
        {
            _addedItems.Clear();
            _removedItems.Clear();
            _updatedItems.Clear();
        }
    }
}
