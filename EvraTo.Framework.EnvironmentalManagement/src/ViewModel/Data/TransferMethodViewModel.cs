/*
 * Bindable pair of a flag and a text value, both set in the constructor through Set, which also
 * raises change notification when either property is later reassigned.
 */
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class TransferMethodViewModel : BaseViewModel
	{
         private bool _isTrue;
        public bool IsTrue
        {
            get { return _isTrue;
            }
            set{
              Set(() => IsTrue, ref _isTrue, value);
            }
        }
     private string _value;
        public string Value
        {
            get { return _value;
            }
            set{
              Set(() => Value, ref _value, value);
            }
        }
        public TransferMethodViewModel(bool isTrue, string value)
        {
            
            IsTrue = isTrue;
            Value = value;
        }
    }
}
