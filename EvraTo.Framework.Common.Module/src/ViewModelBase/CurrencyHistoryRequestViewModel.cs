/*
 * Exposes a currency history request entity to binding code as five properties, each forwarding to
 * the same-named member of the Entity inherited from BaseEntityWrapper. Every getter and setter
 * first checks Entity for null, so reads fall back to the type default and writes are dropped
 * while no entity is present. A setter stores the value and calls AddConditionalIsDirty only when
 * Object.Equals reports a difference, but it raises the change notification whenever an entity
 * exists, so assigning the current value still notifies.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class CurrencyHistoryRequestViewModel : BaseEntityWrapper<CurrencyHistoryRequest>
  {

    /// <summary>
    /// Null and an empty string are different under Object.Equals, so replacing null with an empty
    /// string is stored and marks dirty.
    /// </summary>
    public string CurrencyId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CurrencyId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CurrencyId, value))
          {              
            this.Entity.CurrencyId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CurrencyId);
        }
      }
    }
    
    /// <summary>
    /// Object.Equals on boxed DateTime values compares ticks only, so a value that differs from the
    /// stored one just in DateTimeKind counts as equal and is neither written nor marked dirty.
    /// </summary>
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
    
    public Nullable<DateTime> FromDate
    {
      
      get
      {
        return this.Entity != null ? this.Entity.FromDate: default(Nullable<DateTime>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.FromDate, value))
          {              
            this.Entity.FromDate = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => FromDate);
        }
      }
    }
    
    public Nullable<DateTime> ToDate
    {
      
      get
      {
        return this.Entity != null ? this.Entity.ToDate: default(Nullable<DateTime>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.ToDate, value))
          {              
            this.Entity.ToDate = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => ToDate);
        }
      }
    }
    
    /// <summary>
    /// With no entity the getter reads false, which looks the same as an entity whose flag is
    /// false.
    /// </summary>
    public bool RetrieveAuthoriserInformation
    {
      
      get
      {
        return this.Entity != null ? this.Entity.RetrieveAuthoriserInformation: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.RetrieveAuthoriserInformation, value))
          {              
            this.Entity.RetrieveAuthoriserInformation = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => RetrieveAuthoriserInformation);
        }
      }
    }

  }
}
