/*
 * Exposes ten nullable fields of a wrapped SparePartDetail entity for binding: three criticality
 * flags, five decimal amounts, a purchase date and a shelf-life count. Every property follows the
 * same pattern. The getter returns null while Entity is null. The setter ignores the value in that
 * case; otherwise it writes through to the entity, calls AddConditionalIsDirty only when
 * object.Equals reports a difference, and raises PropertyChanged for that property whether or not
 * anything changed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SparePartDetailViewModel : BaseEntityWrapper<SparePartDetail>
    {
        #region Property 

        /// <summary>
        /// Nullable&lt;bool&gt; keeps three states, so null (not set) and false are distinct.
        /// Changing null to false counts as a change and marks the wrapper dirty.
        /// </summary>
        public Nullable<bool> IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A boxed bool? compares by value. Setting true over true only re-raises the
                    // notification below.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);				
                }
            }
        }        
                        

        /// <summary>
        /// Stored independently of IsCritical. No property in this class derives one flag from
        /// another.
        /// </summary>
        public Nullable<bool> IsTechnicalCritical
        {
            get
            {
                return Entity != null ? Entity.IsTechnicalCritical : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsTechnicalCritical);				
                }
            }
        }        
                        

        /// <summary>
        /// Same three-state handling as the other criticality flags. null and false are different
        /// values here.
        /// </summary>
        public Nullable<bool> IsOperationalCritical
        {
            get
            {
                return Entity != null ? Entity.IsOperationalCritical : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsOperationalCritical);				
                }
            }
        }        
                        

        /// <summary>
        /// decimal equality is numeric and ignores scale. For example, 5.0m and 5.00m compare
        /// equal, so the entity keeps its old representation and is not marked dirty.
        /// </summary>
        public Nullable<decimal> EstimatedCost
        {
            get
            {
                return Entity != null ? Entity.EstimatedCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    // When no change is detected, the stored value is left untouched. Only the
                    // notification below runs.
                    if (!object.Equals(Entity.EstimatedCost, value))
                    {
                        Entity.EstimatedCost = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EstimatedCost);				
                }
            }
        }        
                        

        /// <summary>
        /// Returns null both when the date is unset and when no entity is attached. Callers cannot
        /// tell those two cases apart from this property.
        /// </summary>
        public Nullable<System.DateTime> LastPurchaseDate
        {
            get
            {
                return Entity != null ? Entity.LastPurchaseDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPurchaseDate, value))
                    {
                        Entity.LastPurchaseDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastPurchaseDate);				
                }
            }
        }        
                        

        /// <summary>
        /// Same numeric comparison as EstimatedCost. A change of scale alone, such as 12.5 to
        /// 12.50, is not recorded.
        /// </summary>
        public Nullable<decimal> LastPurchaseCost
        {
            get
            {
                return Entity != null ? Entity.LastPurchaseCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPurchaseCost, value))
                    {
                        Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastPurchaseCost);				
                }
            }
        }        
                        

        /// <summary>
        /// Written only through this setter. Nothing in this class computes the value from the
        /// purchase costs.
        /// </summary>
        public Nullable<decimal> AverageCost
        {
            get
            {
                return Entity != null ? Entity.AverageCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageCost, value))
                    {
                        Entity.AverageCost = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AverageCost);				
                }
            }
        }        
                        

        /// <summary>
        /// Trailing zeros do not count as a change. For example, 3.10 replacing 3.1 leaves the
        /// entity unchanged.
        /// </summary>
        public Nullable<decimal> Weight
        {
            get
            {
                return Entity != null ? Entity.Weight : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Weight);				
                }
            }
        }        
                        

        /// <summary>
        /// Follows the same write-through and dirty rule as Weight, including the null result when
        /// no entity is attached.
        /// </summary>
        public Nullable<decimal> Volume
        {
            get
            {
                return Entity != null ? Entity.Volume : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Volume);				
                }
            }
        }        
                        

        /// <summary>
        /// Nullable&lt;int&gt; compares by value, so re-entering the same count does not mark the
        /// wrapper dirty.
        /// </summary>
        public Nullable<int> ShelfLifeDuration
        {
            get
            {
                return Entity != null ? Entity.ShelfLifeDuration : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShelfLifeDuration, value))
                    {
                        Entity.ShelfLifeDuration = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShelfLifeDuration);				
                }
            }
        }        
                        
        #endregion
    }
}
