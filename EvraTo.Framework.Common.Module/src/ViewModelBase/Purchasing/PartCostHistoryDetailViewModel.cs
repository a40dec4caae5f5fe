/*
 * Wraps one part cost history row and exposes its order date, quantity and unit price, discount
 * and total as nullable values for binding. Each setter writes to the entity, marks the wrapper
 * dirty only on a real change and raises the change notice.
 */
using System;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// ViewModel for PartCostHistoryDetail
    /// </summary>
    public partial class PartCostHistoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PartCostHistoryDetail>
    {
        #region Properties
        
        
        /// <summary>
        /// With no entity the getter returns null and a set is ignored, the same as for the other
        /// properties here.
        /// </summary>
        public System.DateTime? OrderDate
        {
            get 
            {             
                return this.Entity != null ? this.Entity.OrderDate : default(Nullable<DateTime>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        
        /// <summary>
        /// Changes are detected with object.Equals on the boxed nullable values, so setting null
        /// over null or 5 over 5 does not mark the wrapper dirty.
        /// </summary>
        public int? Quantity
        {
            get 
            {             
                return this.Entity != null ? this.Entity.Quantity : default(Nullable<int>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Quantity, value))
                    {
                        this.Entity.Quantity = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => Quantity);
                }
            }
        }
        
        /// <summary>
        /// Stored exactly as given; nothing here checks it against UnitPrice.
        /// </summary>
        public decimal? UnitDiscount
        {
            get 
            {             
                return this.Entity != null ? this.Entity.UnitDiscount : default(Nullable<decimal>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UnitDiscount, value))
                    {
                        this.Entity.UnitDiscount = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => UnitDiscount);
                }
            }
        }
        
        /// <summary>
        /// Changing the price does not update UnitTotal; each value is written to the entity on its
        /// own.
        /// </summary>
        public decimal? UnitPrice
        {
            get 
            {             
                return this.Entity != null ? this.Entity.UnitPrice : default(Nullable<decimal>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UnitPrice, value))
                    {
                        this.Entity.UnitPrice = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => UnitPrice);
                }
            }
        }
        
        /// <summary>
        /// Read and written as stored on the entity; it is not computed here from Quantity,
        /// UnitPrice or UnitDiscount, so a caller must set it to stay consistent.
        /// </summary>
        public decimal? UnitTotal
        {
            get 
            {             
                return this.Entity != null ? this.Entity.UnitTotal : default(Nullable<decimal>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UnitTotal, value))
                    {
                        this.Entity.UnitTotal = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => UnitTotal);
                }
            }
        }
        #endregion

        #region Commands



        #endregion

        #region Methods



        #endregion
    }
}
