/*
 * Wraps an electronic batch process bank details entity for binding, exposing four string
 * properties that forward to the matching members of the inherited Entity. While Entity is null,
 * reads return null and writes are discarded with no notification. Otherwise a setter writes and
 * calls AddConditionalIsDirty only on an Object.Equals difference, and raises the change
 * notification on every assignment.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class ElectronicBatchProcessBankDetailsViewModel : BaseEntityWrapper<ElectronicBatchProcessBankDetails>
  {

    /// <summary>
    /// Null and an empty string are distinct under Object.Equals, so switching between them is
    /// written and marks dirty.
    /// </summary>
    public string AbgId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.AbgId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.AbgId, value))
          {              
            this.Entity.AbgId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => AbgId);
        }
      }
    }
    
    public string BankName
    {
      
      get
      {
        return this.Entity != null ? this.Entity.BankName: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.BankName, value))
          {              
            this.Entity.BankName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => BankName);
        }
      }
    }
    
    public string BptId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.BptId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.BptId, value))
          {              
            this.Entity.BptId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => BptId);
        }
      }
    }
    
    /// <summary>
    /// A value that differs only in letter case or surrounding spaces counts as changed, since the
    /// string comparison is ordinal and exact.
    /// </summary>
    public string ShortCode
    {
      
      get
      {
        return this.Entity != null ? this.Entity.ShortCode: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.ShortCode, value))
          {              
            this.Entity.ShortCode = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => ShortCode);
        }
      }
    }

  }
}
