/*
 * Bindable tab header state: display text and whether the tab is selected, each raising property
 * change notification through the base Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    class TabItemViewModel : BaseViewModel
    {
        private bool _isSelected;
        private string _text;
        public string Text
        {
            get { return this._text; }
            set { Set<string>(ref _text, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set<bool>(ref _isSelected, value); }
        }
    }
}
