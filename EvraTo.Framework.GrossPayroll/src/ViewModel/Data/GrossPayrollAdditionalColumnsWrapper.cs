using GalaSoft.MvvmLight;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// While selecting additional columns
    /// </summary>
    public class GrossPayrollAdditionalColumnsWrapper:ObservableObject
    {
        /// <summary>
        /// Flag to set wheather column is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Get and set isSelected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // MVVM Light Set raises change notification only when the value actually differs.
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Additional Column coulmn object
        /// </summary>
        private object _additionalColumn;
        
        /// <summary>
        /// Get and set additionalColumn
        /// </summary>
        public object AdditionalColumn
        {
            get { return _additionalColumn; }
            // Held as object so any column type can be listed; the wrapper only adds the selection
            // flag for the picker.
            set { Set(() => AdditionalColumn,ref _additionalColumn,value); }
        }

    }
}
