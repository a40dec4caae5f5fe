// Stand-in for Telerik UI for WPF's GanttTask: a task of a Gantt view.
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.Controls.Scheduling;

namespace Telerik.Windows.Controls.GanttView
{
    /// <summary>
    /// This stub keeps only a start, an end and a title, with none of the children, dependencies or
    /// milestone flag of Telerik's GanttTask.
    /// </summary>
    public class GanttTask : INotifyPropertyChanged, IDateRange
    {
        private DateTime _start;
        private DateTime _end;
        private string _title;

        public GanttTask()
        {
        }

        public GanttTask(DateTime start, DateTime end, string title)
        {
            _start = start;
            _end = end;
            _title = title;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Start
        {
            get { return _start; }
            set { _start = value; OnPropertyChanged(nameof(Start)); }
        }

        public DateTime End
        {
            get { return _end; }
            set { _end = value; OnPropertyChanged(nameof(End)); }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged(nameof(Title)); }
        }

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
