/*
 * Pairs a column descriptor of any type with an IsSelected flag so a list of optional grid columns
 * can be bound and toggled. Both values raise change notifications when set.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class InspectionManagerAdditionalColumnsWrapper : ObservableObject
    {
        #region Fields

        private bool _isSelected;

        /// <summary>
        /// Typed as object, so any column representation fits, and readers must cast it.
        /// </summary>
        private object _additionalColumn;
        #endregion

        #region Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public object AdditionalColumn
        {
            get { return _additionalColumn; }
            set { Set(() => AdditionalColumn, ref _additionalColumn, value); }
        }

        #endregion
    }
}
