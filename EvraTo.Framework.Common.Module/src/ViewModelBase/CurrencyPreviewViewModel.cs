/*
 * Wraps a currency preview entity for binding, forwarding seven properties to the matching members
 * of the inherited Entity. Reads return the type default while Entity is null, and writes in that
 * state change nothing and raise no notification. Each setter compares with Object.Equals and
 * stores the value and calls AddConditionalIsDirty only on a real difference. It then calls
 * RaisePropertyChanged with a lambda naming the property, whether or not the value changed. No
 * constructor is declared, so the class has only the implicit parameterless one, which chains to
 * the base.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class CurrencyPreviewViewModel : BaseEntityWrapper<CurrencyPreview>
  {

    /// <summary>
    /// Object.Equals on strings is ordinal and case-sensitive, so changing only the letter case of
    /// CurId is stored as a change.
    /// </summary>
    public string CurId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CurId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CurId, value))
          {              
            this.Entity.CurId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CurId);
        }
      }
    }
    
    public string CurDesc
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CurDesc: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CurDesc, value))
          {              
            this.Entity.CurDesc = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CurDesc);
        }
      }
    }
    
    /// <summary>
    /// Decimal equality ignores scale: with 1.50 stored, assigning 1.5 compares equal, so the
    /// stored value keeps its two decimal places and no dirty mark is added.
    /// </summary>
    public Nullable<decimal> Rate
    {
      
      get
      {
        // default(Nullable<decimal>) is null, so a missing entity reads as no rate rather than
        // zero.
        return this.Entity != null ? this.Entity.Rate: default(Nullable<decimal>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.Rate, value))
          {              
            this.Entity.Rate = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => Rate);
        }
      }
    }
    
    public Nullable<DateTime> EffectiveDate
    {
      
      get
      {
        return this.Entity != null ? this.Entity.EffectiveDate: default(Nullable<DateTime>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.EffectiveDate, value))
          {              
            this.Entity.EffectiveDate = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => EffectiveDate);
        }
      }
    }
    
    public Nullable<DateTime> CreatedOn
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CreatedOn: default(Nullable<DateTime>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CreatedOn, value))
          {              
            this.Entity.CreatedOn = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CreatedOn);
        }
      }
    }
    
    public string CreatedBy
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CreatedBy: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CreatedBy, value))
          {              
            this.Entity.CreatedBy = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CreatedBy);
        }
      }
    }
    
    /// <summary>
    /// Nullable&lt;bool&gt; has three states; boxed null and boxed false are unequal, so moving
    /// from null to false is stored and marks dirty.
    /// </summary>
    public Nullable<bool> DailyUpdate
    {
      
      get
      {
        return this.Entity != null ? this.Entity.DailyUpdate: default(Nullable<bool>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.DailyUpdate, value))
          {              
            this.Entity.DailyUpdate = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => DailyUpdate);
        }
      }
    }

  }
}
