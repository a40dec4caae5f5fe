// Stand-in for Telerik UI for WPF's RadObservableCollection: an observable collection whose change notifications can be held back; resuming sends one reset.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Suspends are counted, so nested Suspend and Resume calls pair up, and a Resume with nothing
    /// suspended does nothing. While suspended, every event is dropped; the last Resume sends Count
    /// and Item[] changes and one Reset, even if nothing changed.
    /// </summary>
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        private int _suspendCount;
        private bool _changedWhileSuspended;

        public RadObservableCollection()
        {
        }

        public RadObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public bool NotificationsSuspended
        {
            get { return _suspendCount > 0; }
        }

        public void AddRange(IEnumerable<T> items)
        {
            SuspendNotifications();
            try
            {
                foreach (T item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                ResumeNotifications();
            }
        }

        public void SuspendNotifications()
        {
            _suspendCount++;
        }

        public void ResumeNotifications()
        {
            if (_suspendCount == 0)
            {
                return;
            }

            _suspendCount--;
            if (_suspendCount == 0)
            {
                _changedWhileSuspended = false;
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (NotificationsSuspended)
            {
                _changedWhileSuspended = true;
                return;
            }

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (NotificationsSuspended)
            {
                return;
            }

            base.OnPropertyChanged(e);
        }
    }
}
