/*
 * Holds a checkbox label and its checked state as bindable properties for a view. The constructor
 * assigns both through the setters rather than the fields, and Set raises PropertyChanged only
 * when the new value differs from the stored one.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class InspectionTypeFlagDetailsViewModel : BaseViewModel
    {
        #region Local Members

        private string _checkboxName;
        private bool _isChecked;

        #endregion

        #region "Properties"

        public string CheckBoxName
        {
            get { return _checkboxName; }
            set { Set(() => CheckBoxName, ref _checkboxName, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }

        #endregion


        public InspectionTypeFlagDetailsViewModel(INavigationContext context, string checkboxName, bool isChecked) : base(context)
        {
            CheckBoxName = checkboxName;
            IsChecked = isChecked;
        }
    }
}
