/*
 * Builds a display string that joins an inventory attribute's value and unit name, once the
 * wrapped entity is set up, for a view to show.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryAttributeDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryAttributeDetail>
    {
        #region Constructor
        /// <summary>
        /// Runs after the chained constructor, which receives false as its third argument. Example:
        /// AttributeValue "12" with UnitName "kg" gives "12 kg"; a null AttributeValue with "kg"
        /// gives " kg", because concatenation treats null as empty.
        /// </summary>
        public InventoryAttributeDetailViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.InventoryAttributeDetail entity, INavigationContext navigationContext, string unit) : this(entity, navigationContext, false)
        {
            // The check reads UnitName and appends UnitName. If UnitName is blank, the plain value
            // is shown.
            this.AttributeValueWithUnit = !string.IsNullOrWhiteSpace(this.UnitName) ? this.AttributeValue + " " + this.UnitName : this.AttributeValue;
        }
        #endregion
        #region Variables
        private string _attributeValueWithUnit;
        #endregion
    }
}
