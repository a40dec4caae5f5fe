using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Data;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An observable collection for view models: range changes raise one notification, it keeps the selected item
    /// and the multi-selection, tracks busy and dirty state with its navigation context, and cleans up its items.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class SpecialisedObservableCollection<T> : ObservableCollection<T>, ICleanup
    {
        /// <summary>
        /// The selected item; subclasses may set it without notification.
        /// </summary>
        protected T _selectedItem;

        private readonly string _id = Guid.NewGuid().ToString();
        private readonly ObservableCollection<T> _selectedItems = new ObservableCollection<T>();
        private INavigationContext _navigationContext;
        private IViewModelService _vmService;
        private CancellationTokenSource _cancellationTokenSource;
        private int _busyCount;
        private bool _isDirty;
        private int _selectedItemCount;
        private bool _suppressNotification;
        private bool _isInitialLoad = true;
        private bool _isResetGroup;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public SpecialisedObservableCollection()
        {
        }

        /// <summary>
        /// Creates an empty collection in a navigation context.
        /// </summary>
        public SpecialisedObservableCollection(INavigationContext navigationContext)
        {
            _navigationContext = navigationContext;
        }

        /// <summary>
        /// Creates a collection holding the given items.
        /// </summary>
        public SpecialisedObservableCollection(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>
        /// Creates a collection in a navigation context holding the given items.
        /// </summary>
        public SpecialisedObservableCollection(INavigationContext navigationContext, IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
            _navigationContext = navigationContext;
        }

        /// <summary>
        /// Raised after a range of items has been added or removed in one operation.
        /// </summary>
        public event EventHandler<NotifyCollectionRangeChangedEventArgs<T>> CollectionRangeChanged;

        /// <summary>
        /// Called after the selected item changes, with the new item.
        /// </summary>
        public Action<T> OnSelectedItemChanged { get; set; }

        /// <summary>
        /// Called after the multi-selection changes.
        /// </summary>
        public Action OnSelectedItemsChanged { get; set; }

        /// <summary>
        /// Gets the unique identifier of this collection, used as a messaging token.
        /// </summary>
        public string ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets or sets the navigation context of the view the collection belongs to.
        /// </summary>
        public INavigationContext NavigationContext
        {
            get { return _navigationContext; }
            set { Set(() => NavigationContext, ref _navigationContext, value); }
        }

        /// <summary>
        /// Gets the view-model services.
        /// </summary>
        public IViewModelService VMService
        {
            get
            {
                if (_vmService == null && !IsInDesignMode)
                {
                    _vmService = ServiceLocator.Current.GetInstance<IViewModelService>();
                }

                return _vmService;
            }
        }

        /// <summary>
        /// Gets whether the program runs on board (vessel) rather than in the office.
        /// </summary>
        public bool IsVesselView
        {
            get { return InstallationSettings.IsVesselView; }
        }

        /// <summary>
        /// Gets whether daughter craft (boats carried by a vessel) are managed: the global setting of the same name.
        /// </summary>
        public bool IsDaughterCraftApplicable
        {
            get
            {
                var settings = VMService?.ModuleService?.GlobalSettings;
                return settings != null && settings.IsDaughterCraftApplicable;
            }
        }

        /// <summary>
        /// Gets whether the office program is used by a vessel's user (one whose user detail names a vessel site).
        /// </summary>
        public bool IsVesselOfficeUserView
        {
            get { return !IsVesselView && !string.IsNullOrWhiteSpace(VMService?.ModuleService?.VesselUserDetail?.SiteId); }
        }

        /// <summary>
        /// Gets whether the collection is used by a designer.
        /// </summary>
        public bool IsInDesignMode
        {
            get { return ViewModelBase.IsInDesignModeStatic; }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public virtual T SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                if (EqualityComparer<T>.Default.Equals(_selectedItem, value))
                {
                    return;
                }

                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
                OnSelectedItemChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Gets the items selected in a multi-selection.
        /// </summary>
        public ObservableCollection<T> SelectedItems
        {
            get { return _selectedItems; }
        }

        /// <summary>
        /// Gets or sets the number of selected items.
        /// </summary>
        public int SelectedItemCount
        {
            get { return _selectedItemCount; }
            set { Set(() => SelectedItemCount, ref _selectedItemCount, value); }
        }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int ItemsCount
        {
            get { return Count; }
        }

        /// <summary>
        /// Gets the default collection view (filter, sort, group) of the collection.
        /// </summary>
        public ICollectionView View
        {
            get { return CollectionViewSource.GetDefaultView(this); }
        }

        /// <summary>
        /// Gets every item, also those that the view's filter hides.
        /// </summary>
        public IList<T> ItemsUnFiltered
        {
            get { return Items; }
        }

        /// <summary>
        /// Gets or sets whether change notifications are held back; setting it back to false raises one reset.
        /// </summary>
        public bool SuppressNotification
        {
            get
            {
                return _suppressNotification;
            }

            set
            {
                _suppressNotification = value;
                if (!value)
                {
                    OnSuppressNotificationChanged();
                }
            }
        }

        /// <summary>
        /// Raises one reset, so that views show the items (and their filter) as they now stand.
        /// </summary>
        protected void OnSuppressNotificationChanged()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Gets or sets whether the next load is the first one.
        /// </summary>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        /// <summary>
        /// Gets or sets whether <see cref="Reset"/> also removes the grouping of the view.
        /// </summary>
        public bool IsResetGroup
        {
            get { return _isResetGroup; }
            set { Set(() => IsResetGroup, ref _isResetGroup, value); }
        }

        #region Range operations

        /// <summary>
        /// Adds the items with a single reset notification.
        /// </summary>
        public virtual void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            var list = items.ToList();
            if (list.Count == 0)
            {
                return;
            }

            CheckReentrancy();
            foreach (var item in list)
            {
                Items.Add(item);
            }

            OnCollectionRangeChanged(NotifyCollectionChangedAction.Add, list);
        }

        /// <summary>
        /// Removes the items with a single reset notification.
        /// </summary>
        public virtual void RemoveRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            var list = items.ToList();
            CheckReentrancy();
            var removed = list.Where(item => Items.Remove(item)).ToList();
            if (removed.Count > 0)
            {
                OnCollectionRangeChanged(NotifyCollectionChangedAction.Remove, removed);
            }
        }

        /// <summary>
        /// Removes every item that matches and returns how many were removed.
        /// </summary>
        public int RemoveAll(Func<T, bool> predicate)
        {
            var toRemove = this.Where(predicate).ToList();
            RemoveRange(toRemove);
            return toRemove.Count;
        }

        /// <summary>
        /// Runs the action for every item.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            foreach (var item in this.ToList())
            {
                action(item);
            }
        }

        /// <summary>
        /// Raises the notifications for a range change.
        /// </summary>
        protected virtual void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<T> items)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            CollectionRangeChanged?.Invoke(this, new NotifyCollectionRangeChangedEventArgs<T>(action, items));
        }

        /// <inheritdoc />
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_suppressNotification)
            {
                return;
            }

            base.OnCollectionChanged(e);
            base.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ItemsCount)));
        }

        #endregion

        #region Selection

        /// <summary>
        /// Takes the multi-selection from the view.
        /// </summary>
        public virtual void SelectedItemsChanged(ObservableCollection<T> selectedItems)
        {
            MarkSelectedItems(selectedItems);
        }

        /// <summary>
        /// Replaces the multi-selection with the given items.
        /// </summary>
        public void MarkSelectedItems(IEnumerable<T> selectedItems)
        {
            _selectedItems.Clear();
            if (selectedItems != null)
            {
                foreach (var item in selectedItems.ToList())
                {
                    _selectedItems.Add(item);
                }
            }

            SelectedItemCount = _selectedItems.Count;
            OnSelectedItemsChanged?.Invoke();
        }

        /// <summary>
        /// Replaces the multi-selection with those of the given objects that are items of this type.
        /// </summary>
        public void TypeCastSelectedItems(System.Collections.IEnumerable selectedItems)
        {
            MarkSelectedItems(selectedItems == null ? null : selectedItems.OfType<T>());
        }

        #endregion

        #region Busy, dirty and cancellation

        /// <summary>
        /// Gets whether an operation of the collection is running.
        /// </summary>
        public bool IsBusy
        {
            get { return _busyCount > 0; }
        }

        /// <summary>
        /// Marks the start of an operation.
        /// </summary>
        public void AddIsBusy()
        {
            _busyCount++;
            _navigationContext?.AddIsBusy();
            if (_busyCount == 1)
            {
                RaiseIsBusyChanged();
            }
        }

        /// <summary>
        /// Marks the end of an operation.
        /// </summary>
        public void RemoveIsBusy()
        {
            if (_busyCount == 0)
            {
                return;
            }

            _busyCount--;
            _navigationContext?.RemoveIsBusy();
            if (_busyCount == 0)
            {
                RaiseIsBusyChanged();
            }
        }

        /// <summary>
        /// Marks every running operation of the collection as ended.
        /// </summary>
        public void ClearIsBusy()
        {
            if (_busyCount == 0)
            {
                return;
            }

            while (_busyCount > 0)
            {
                _busyCount--;
                _navigationContext?.RemoveIsBusy();
            }

            RaiseIsBusyChanged();
        }

        /// <summary>
        /// Called when <see cref="IsBusy"/> changes.
        /// </summary>
        protected virtual void OnIsBusyChanged()
        {
        }

        private void RaiseIsBusyChanged()
        {
            RaisePropertyChanged(nameof(IsBusy));
            OnIsBusyChanged();
        }

        /// <summary>
        /// Gets whether the collection has unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// Marks the collection, and its navigation context, as changed.
        /// </summary>
        public void AddIsDirty()
        {
            _navigationContext?.AddIsDirty(ID);
            SetIsDirty(true);
        }

        /// <summary>
        /// Takes the collection's change off its navigation context.
        /// </summary>
        public void RemoveIsDirty()
        {
            _navigationContext?.RemoveIsDirty(ID);
            SetIsDirty(false);
        }

        /// <summary>
        /// Called when <see cref="IsDirty"/> changes.
        /// </summary>
        protected virtual void OnIsDirtyChanged()
        {
        }

        /// <summary>
        /// Marks the collection as saved.
        /// </summary>
        public virtual void ClearIsDirty()
        {
            _navigationContext?.RemoveIsDirty(ID);
            SetIsDirty(false);
        }

        private void SetIsDirty(bool value)
        {
            if (_isDirty != value)
            {
                _isDirty = value;
                RaisePropertyChanged(nameof(IsDirty));
                OnIsDirtyChanged();
            }
        }

        /// <summary>
        /// Cancels the running operation, if any, and starts a new one.
        /// </summary>
        public CancellationToken CreateCurrentCancelationToken()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            return _cancellationTokenSource.Token;
        }

        /// <summary>
        /// Gets the token of the running operation, starting one when none runs.
        /// </summary>
        public CancellationToken GetCurrentCancellationToken()
        {
            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }

            return _cancellationTokenSource.Token;
        }

        /// <summary>
        /// Ends the running operation without cancelling it.
        /// </summary>
        public void ReleaseCurrentCancelationToken()
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }

        #endregion

        #region Notification helpers

        /// <summary>
        /// Stores a new value in a backing field and raises the change of the calling property;
        /// an equal value changes nothing. Returns whether the value changed.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue storage, TValue value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises the change of a property.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change of a property given by an expression.
        /// </summary>
        public void RaisePropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        /// <summary>
        /// Raises the change of a property given by an expression.
        /// </summary>
        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            RaisePropertyChanged(propertyExpression);
        }

        /// <summary>
        /// Sets a field and raises the change when the value differs.
        /// </summary>
        protected bool Set<TProperty>(Expression<Func<TProperty>> propertyExpression, ref TProperty field, TProperty newValue)
        {
            if (EqualityComparer<TProperty>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            RaisePropertyChanged(propertyExpression);
            return true;
        }

        /// <summary>
        /// Sets the field of the calling property and raises its change; nothing happens when the
        /// value is unchanged.
        /// </summary>
        protected bool Set<TProperty>(ref TProperty field, TProperty newValue, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TProperty>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Gets the name of the property an expression reads.
        /// </summary>
        protected static string GetPropertyName<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            var body = propertyExpression?.Body as MemberExpression;
            return body?.Member.Name;
        }

        #endregion

        #region Refresh and cleanup

        /// <summary>
        /// Refreshes the view of the collection.
        /// </summary>
        public virtual void Refresh()
        {
            View?.Refresh();
        }

        /// <summary>
        /// Clears the items, the selection and the dirty state.
        /// </summary>
        public virtual void Reset()
        {
            if (_isResetGroup)
            {
                View?.GroupDescriptions.Clear();
            }

            Clear();
            _selectedItem = default(T);
            RaisePropertyChanged(nameof(SelectedItem));
            MarkSelectedItems(null);
            ClearIsDirty();
            IsInitialLoad = true;
        }

        /// <summary>
        /// Cleans up every item and removes them.
        /// </summary>
        public virtual void CleanupItems()
        {
            var items = this.ToList();
            Clear();
            foreach (var item in items.OfType<ICleanup>())
            {
                item.Cleanup();
            }
        }

        /// <summary>
        /// Removes every item and the selection, leaving the items themselves as they are.
        /// </summary>
        public void ClearList()
        {
            _selectedItems.Clear();
            _selectedItem = default(T);
            Clear();
            RaisePropertyChanged(nameof(SelectedItem));
        }

        /// <summary>
        /// Cleans up every item and removes them on the UI thread.
        /// </summary>
        public void CleanupItemsOnUI()
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                CleanupItems();
            }
            else
            {
                dispatcher.Invoke(CleanupItems);
            }
        }

        /// <summary>
        /// Cancels the running operation, cleans up the items and drops the callbacks.
        /// </summary>
        public virtual void Cleanup()
        {
            _cancellationTokenSource?.Cancel();
            ReleaseCurrentCancelationToken();
            while (_busyCount > 0)
            {
                RemoveIsBusy();
            }

            if (_isDirty)
            {
                _navigationContext?.RemoveIsDirty(ID);
                _isDirty = false;
            }

            CleanupItems();
            _selectedItems.Clear();
            _selectedItem = default(T);
            OnSelectedItemChanged = null;
            OnSelectedItemsChanged = null;
            CollectionRangeChanged = null;
        }

        #endregion
    }
}
