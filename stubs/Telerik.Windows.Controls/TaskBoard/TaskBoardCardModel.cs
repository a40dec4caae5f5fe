// Stand-in for Telerik UI for WPF's TaskBoardCardModel: a task board card.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Telerik.Windows.Controls.TaskBoard
{
    public class TaskBoardCardModel : INotifyPropertyChanged
    {
        private string _state;
        private string _title;
        private string _description;
        private string _categoryName;
        private bool _showCategoryIndicator;

        public event PropertyChangedEventHandler PropertyChanged;

        public string State
        {
            get { return _state; }
            set { _state = value; OnPropertyChanged(nameof(State)); }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged(nameof(Title)); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged(nameof(Description)); }
        }

        public string CategoryName
        {
            get { return _categoryName; }
            set { _categoryName = value; OnPropertyChanged(nameof(CategoryName)); }
        }

        public bool ShowCategoryIndicator
        {
            get { return _showCategoryIndicator; }
            set { _showCategoryIndicator = value; OnPropertyChanged(nameof(ShowCategoryIndicator)); }
        }

        public ObservableCollection<object> Tags { get; } = new ObservableCollection<object>();

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            var member = property.Body as MemberExpression;
            OnPropertyChanged(member != null ? member.Member.Name : null);
        }
    }
}
