/*
 * Bindable view model for one tab or filter entry, holding its label text and whether it is
 * selected. Each property raises change notification through the base Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels
{
    public class TabItemViewModel : BaseViewModel
    {
        private string _text;
        private bool _isSelected;

        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value, "Text"); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value, "IsSelected"); }
        }
    }
}
