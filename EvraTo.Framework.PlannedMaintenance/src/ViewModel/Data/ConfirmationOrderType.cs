/*
 * Holds an order confirmation type and a free-text comment as two plain get/set properties, with
 * no change notification or validation.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Confirmation Order type viewmodel
    /// </summary>
    public class ConfirmationOrderType
    {
        #region Private Property
        private Enumerations.OrderConfirmationTypes _orderConfirmationType;
        private string _comment;
        #endregion

        /// <summary>
        /// Stored and returned as given; the setter raises no property-changed event, so a bound
        /// view is not updated when this changes.
        /// </summary>
        public Enumerations.OrderConfirmationTypes OrderConfirmationType
        {
            get
            {
                return _orderConfirmationType;
            }
            set
            {
                _orderConfirmationType = value;
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }
    }
}
