/*
 * Bindable tab entry that holds a caption and a selection state. Each setter passes its property
 * name to Set as a string, so renaming a property means updating that string too.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Shared.ViewModels
{
    class TabItemViewModel : BaseViewModel
    {

        private bool _isSelected;
        private string _text;

        public string Text {
            get
            {
                return _text;
            }
            set
            {
                Set<string>(ref _text, value, "Text");
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set<bool>(ref _isSelected, value, "IsSelected");
            }
        }
    }
}
