using GalaSoft.MvvmLight;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>The defect manager additional columns wrapper.</summary>
    public class DefectManagerAdditionalColumnsWrapper : ObservableObject
    {
        #region Fields

        /// <summary>
        /// Whether the optional column is switched on.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Typed as object, so any column instance can be wrapped without this class depending on a
        /// grid type.
        /// </summary>
        private object _additionalColumn;

        #endregion Fields

        #region Properties

        /// <summary>Gets or sets a value indicating whether [IsSelected]</summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the additional column
        /// </summary>
        public object AdditionalColumn 
        {
            get
            {
                return _additionalColumn;
            }
            set
            {
                Set(() => AdditionalColumn, ref _additionalColumn, value);
            }
        }

        #endregion Properties
    }
}
