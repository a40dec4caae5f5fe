/*
 * Bindable state for one tab: its caption text and whether it is selected, each raising change
 * notification when set to a new value.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    class TabItemViewModel : BaseViewModel
    {
        #region Fields
        private bool _isSelected;
        private string _text;
        #endregion

        #region Properties
        public string Text { get => _text; set => Set(ref _text, value, nameof(Text)); }

        public bool IsSelected { get => _isSelected; set => Set(ref _isSelected, value, nameof(IsSelected)); }
        #endregion
    }
}
