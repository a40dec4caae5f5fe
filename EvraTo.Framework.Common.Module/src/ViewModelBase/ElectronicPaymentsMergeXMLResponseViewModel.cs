/*
 * Wraps an electronic payments merge XML response entity for binding, forwarding nine properties
 * to the same-named members of the inherited Entity: seven strings, a nullable DateTime and an
 * int. Each getter returns the type default while Entity is null, and each setter then does
 * nothing at all. With an entity present, a setter compares through Object.Equals and writes and
 * calls AddConditionalIsDirty only on a difference. It raises the change notification for its own
 * property every time. Only the implicit parameterless constructor exists.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class ElectronicPaymentsMergeXMLResponseViewModel : BaseEntityWrapper<ElectronicPaymentsMergeXMLResponse>
  {

    public string EpxId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.EpxId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.EpxId, value))
          {              
            this.Entity.EpxId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => EpxId);
        }
      }
    }
    
    public string CoyId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CoyId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CoyId, value))
          {              
            this.Entity.CoyId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CoyId);
        }
      }
    }
    
    /// <summary>
    /// Kept as a string, so values are compared as text: "7" and "07" differ and are stored as a
    /// change.
    /// </summary>
    public string PayRunNumber
    {
      
      get
      {
        return this.Entity != null ? this.Entity.PayRunNumber: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.PayRunNumber, value))
          {              
            this.Entity.PayRunNumber = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => PayRunNumber);
        }
      }
    }
    
    public string CoyName
    {
      
      get
      {
        return this.Entity != null ? this.Entity.CoyName: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.CoyName, value))
          {              
            this.Entity.CoyName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CoyName);
        }
      }
    }
    
    public string VesselName
    {
      
      get
      {
        return this.Entity != null ? this.Entity.VesselName: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.VesselName, value))
          {              
            this.Entity.VesselName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => VesselName);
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
    
    public Nullable<DateTime> CreatedOn
    {
      
      get
      {
        // With no entity the getter yields null, the same as an entity whose date was never set.
        return this.Entity != null ? this.Entity.CreatedOn: default(Nullable<DateTime>);
      }

      set
      {
        if (this.Entity!=null) 
        {
			// DateTime equality looks only at ticks, so a value with the same ticks but a
			// different DateTimeKind is treated as unchanged and is not written.
			if (!Object.Equals(this.Entity.CreatedOn, value))
          {              
            this.Entity.CreatedOn = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => CreatedOn);
        }
      }
    }
    
    /// <summary>
    /// Non-nullable int: a missing entity reads as 0, which the view cannot tell apart from a
    /// response reporting zero transactions.
    /// </summary>
    public int NoOfTransaction
    {
      
      get
      {
        return this.Entity != null ? this.Entity.NoOfTransaction: default(int);
      }

      set
      {
        if (this.Entity!=null) 
        {
			// Both ints are boxed before the comparison; equal values skip the write and the dirty
			// mark.
			if (!Object.Equals(this.Entity.NoOfTransaction, value))
          {              
            this.Entity.NoOfTransaction = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => NoOfTransaction);
        }
      }
    }
    
    /// <summary>
    /// As with the other strings, an assignment equal to the stored text only raises the
    /// notification.
    /// </summary>
    public string ServerName
    {
      
      get
      {
        return this.Entity != null ? this.Entity.ServerName: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.ServerName, value))
          {              
            this.Entity.ServerName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => ServerName);
        }
      }
    }

  }
}
