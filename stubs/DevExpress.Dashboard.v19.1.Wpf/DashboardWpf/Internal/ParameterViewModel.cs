// Stand-in for the DevExpress WPF dashboard's parameter editor view model: one parameter's edited value.
using DevExpress.DashboardCommon;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public class ParameterViewModel : BindableBase
    {
        private object _value;

        public ParameterViewModel(DashboardParameter parameter)
        {
            Parameter = parameter;
            _value = parameter.Value;
        }

        public DashboardParameter Parameter { get; private set; }

        public string Name
        {
            get { return Parameter.Name; }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }
    }
}
