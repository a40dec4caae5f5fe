/*
 * Holds one extra billing column together with a flag saying whether it is picked, as a bindable
 * item that a selection list can show and toggle.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// One selectable extra billing column. Each property raises change notification on set, so
    /// bound selection lists update.
    /// </summary>
    public class EntityHOBBillingInputLinesAdditionalColumnsWrapper : ObservableObject
    {
        #region Properties
        #region _isSelected
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Set compares the new value with the stored one and raises PropertyChanged only when
            // they differ, so assigning the same flag again sends no update.
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
        #endregion _isSelected

        #region _additionalColumn
        private EntityHOBBillingInputLineAdditionalColumnEnum _additionalColumn;
        public EntityHOBBillingInputLineAdditionalColumnEnum AdditionalColumn
        {
            get { return _additionalColumn; }
            // The lambda supplies the property name for the notification, so a rename of
            // AdditionalColumn keeps the raised name in step.
            set { Set(() => AdditionalColumn, ref _additionalColumn, value); }
        } 
        #endregion _additionalColumn
        #endregion Properties
    }
}
