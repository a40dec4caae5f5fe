// Stand-in for the DevExpress WPF dashboard's error view model: the last data loading error.
using System;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardErrorViewModel : BindableBase
    {
        private Exception _error;

        public Exception Error
        {
            get { return _error; }
            set
            {
                _error = value;
                RaisePropertyChanged(nameof(Error));
            }
        }
    }
}
