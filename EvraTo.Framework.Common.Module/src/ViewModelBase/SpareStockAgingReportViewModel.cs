/*
 * Exposes the CostUSD amount and the nullable ExpiryDate of a wrapped SpareStockAgingReport row
 * for binding. Reads fall back to 0 or null while no entity is attached, and writes are then
 * ignored. Otherwise writes are stored, marked dirty only on a real change, and always announced.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SpareStockAgingReportViewModel : BaseEntityWrapper<SpareStockAgingReport>
    {
        #region Property 

        public decimal CostUSD
        {
            get
            {
                // Without an entity the getter yields 0, which cannot be told apart from a real
                // zero cost.
                return Entity != null ? Entity.CostUSD : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Numeric decimal comparison means 10.0 and 10.00 count as equal, so neither
                    // the stored value nor the dirty state changes.
                    if (!object.Equals(Entity.CostUSD, value))
                    {
                        Entity.CostUSD = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostUSD);				
                }
            }
        }        
                        

        public Nullable<System.DateTime> ExpiryDate
        {
            get
            {
                // null here means either no expiry date or no entity attached.
                return Entity != null ? Entity.ExpiryDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpiryDate);				
                }
            }
        }        
                        
        #endregion
    }
}
