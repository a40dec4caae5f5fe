// Stand-in for Telerik UI for WPF's SortDescriptor: sorts data items by a member.
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Each setter raises PropertyChanged, even when the new value equals the old one.
    /// </summary>
    public class SortDescriptor : INotifyPropertyChanged
    {
        private string _member;
        private ListSortDirection _sortDirection;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member
        {
            get { return _member; }
            set { _member = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Member))); }
        }

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set { _sortDirection = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SortDirection))); }
        }
    }
}
