/*
 * Wraps a stock reason code and exposes its nullable IsActive flag. The flag writes through only
 * when an entity exists, and marks the wrapper dirty only when the value changes. Change
 * notification is raised on every write that has an entity.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ProcurementMaintenance
{
    public class InventoryStockReasonCodesViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.InventoryStockReasonCodes>
    {
        #region Property Changes
        public bool? IsActive
        {
            get => this.Entity?.IsActive;
            set
            {
                if (this.Entity != null)
                {
                    // A null flag is a distinct value, so switching between null and false marks
                    // the wrapper dirty.
                    if (!Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        private string _crAccountDesc;

        private string _drAccountDesc;
        #endregion
    }
}
