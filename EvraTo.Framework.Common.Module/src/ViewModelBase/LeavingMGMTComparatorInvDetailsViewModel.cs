/*
 * Exposes the fields of a LeavingMGMTComparatorInvDetails entity as bindable properties. Each
 * property reads from and writes to the Entity held by BaseEntityWrapper. A setter works only
 * while an Entity is present. It writes the value and flags the wrapper dirty only when the value
 * actually differs, but it raises change notification on every accepted set. No property keeps its
 * own backing field, so replacing Entity changes what every getter returns at once.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using Unity;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Has no state of its own: every property passes through to the base class's Entity, so the
    /// wrapper needs an Entity assigned before any setter has effect.
    /// </summary>
    public class LeavingMGMTComparatorInvDetailsViewModel : BaseEntityWrapper<LeavingMGMTComparatorInvDetails>
    { 
        
        /// <summary>
        /// Every property below follows this same pattern, so a change to how one handles null
        /// entities, equality or notification should be made to all of them.
        /// </summary>
        public string InvoiceNumber
        {
          // With no Entity the getter yields null instead of throwing, so bindings can read it
          // before data is loaded.
          get { return Entity != null ? Entity.InvoiceNumber : default(string); }
          set
          {
            // Without an Entity the assigned value is dropped silently: it is not stored, nothing
            // is marked dirty and no notification is raised.
            if (Entity != null)
            {
                // Strings compare by value here, so assigning an equal string is not a change,
                // while null and an empty string count as different values.
                if (!object.Equals(Entity.InvoiceNumber, value))
                {
                    Entity.InvoiceNumber = value;
                    // Only a real change reaches the dirty flag, so re-entering the same text
                    // leaves an unedited record clean.
                    AddConditionalIsDirty();
                }
                // This runs even when the value was unchanged, so bound views are refreshed after
                // every accepted set, not only after edits.
                RaisePropertyChanged(() => this.InvoiceNumber);
            }
          }
        }
      
        
        public DateTime InvoiceDate
        {
          // With no Entity this returns DateTime.MinValue, not null, so a view cannot tell a
          // missing date from a real minimum date.
          get { return Entity != null ? Entity.InvoiceDate : default(DateTime); }
          set
          {
            if (Entity != null)
            {
                // DateTime equality compares ticks only, so two values with the same ticks but a
                // different Kind count as equal and leave the record clean.
                if (!object.Equals(Entity.InvoiceDate, value))
                {
                    Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.InvoiceDate);
            }
          }
        }
      
        
        public string OrderNumber
        {
          get { return Entity != null ? Entity.OrderNumber : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.OrderNumber, value))
                {
                    Entity.OrderNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OrderNumber);
            }
          }
        }
      
        
        public string SupplierName
        {
          get { return Entity != null ? Entity.SupplierName : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.SupplierName, value))
                {
                    Entity.SupplierName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SupplierName);
            }
          }
        }
      
        
        public string SupplierId
        {
          get { return Entity != null ? Entity.SupplierId : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.SupplierId, value))
                {
                    Entity.SupplierId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SupplierId);
            }
          }
        }
      
        
        public string Currency
        {
          get { return Entity != null ? Entity.Currency : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.Currency, value))
                {
                    Entity.Currency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Currency);
            }
          }
        }
      
        
        public decimal? GoodsAmount
        {
          // Null is returned both when there is no Entity and when the entity has no goods amount.
          get { return Entity != null ? Entity.GoodsAmount : default(decimal?); }
          set
          {
            if (Entity != null)
            {
                // Boxed decimals compare numerically, so setting 1.00 over a stored 1.0 counts as
                // no change: nothing is marked dirty and the stored value keeps its old scale.
                if (!object.Equals(Entity.GoodsAmount, value))
                {
                    Entity.GoodsAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.GoodsAmount);
            }
          }
        }
      
        
        public bool IsPartInvoice
        {
          // With no Entity this reads as false, which a bound check box shows the same as a real
          // false.
          get { return Entity != null ? Entity.IsPartInvoice : default(bool); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.IsPartInvoice, value))
                {
                    Entity.IsPartInvoice = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsPartInvoice);
            }
          }
        }
      
        
        public string JournalTypeDesc
        {
          get { return Entity != null ? Entity.JournalTypeDesc : default(string); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.JournalTypeDesc, value))
                {
                    Entity.JournalTypeDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.JournalTypeDesc);
            }
          }
        }
      
        
        public DateTime CreatedDate
        {
          get { return Entity != null ? Entity.CreatedDate : default(DateTime); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CreatedDate, value))
                {
                    Entity.CreatedDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CreatedDate);
            }
          }
        }
      
        
        public DateTime DueDate
        {
          // Like the other DateTime properties, this falls back to DateTime.MinValue when there is
          // no Entity.
          get { return Entity != null ? Entity.DueDate : default(DateTime); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.DueDate);
            }
          }
        }
      
        
        public decimal? FreightValue
        {
          get { return Entity != null ? Entity.FreightValue : default(decimal?); }
          set
          {
            if (Entity != null)
            {
                // A null amount and zero are different values here, so clearing a 0 to null, or
                // filling a null with 0, marks the record dirty.
                if (!object.Equals(Entity.FreightValue, value))
                {
                    Entity.FreightValue = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.FreightValue);
            }
          }
        }
      
        
        public decimal? Tax
        {
          get { return Entity != null ? Entity.Tax : default(decimal?); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.Tax, value))
                {
                    Entity.Tax = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.Tax);
            }
          }
        }
      
        
        /// <summary>
        /// Stored as given: nothing in this class derives it from GoodsAmount, FreightValue, Tax or
        /// PackagingAmount, so callers must keep it consistent themselves.
        /// </summary>
        public decimal? TotalAmountLocal
        {
          get { return Entity != null ? Entity.TotalAmountLocal : default(decimal?); }
          set
          {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalAmountLocal, value))
                {
                    Entity.TotalAmountLocal = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.TotalAmountLocal);
            }
          }
        }
      
        
        public decimal? PackagingAmount
        {
          get { return Entity != null ? Entity.PackagingAmount : default(decimal?); }
          set
          {
            if (Entity != null)
            {
                // Same nullable decimal rule as the other amounts: null to null is no change, and
                // null to any number is a change.
                if (!object.Equals(Entity.PackagingAmount, value))
                {
                    Entity.PackagingAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.PackagingAmount);
            }
          }
        }
      
      
    }
}
