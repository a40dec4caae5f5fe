/*
 * Wraps a dispute invoice request entity for binding, exposing seven string properties and one
 * boolean that forward to the same-named members of the inherited Entity. Each getter guards
 * against a missing entity, reading null for strings and false for IsDisputeResolved. Each setter
 * likewise does nothing without an entity. Otherwise it compares with Object.Equals, writes and
 * calls AddConditionalIsDirty only when the value differs, and then raises the change notification
 * regardless. No constructor is declared, so only the implicit parameterless one is available.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class DisputeInvoiceRequestViewModel : BaseEntityWrapper<DisputeInvoiceRequest>
  {

    /// <summary>
    /// Comparison is ordinal and case-sensitive: changing "ab" to "AB" counts as a difference, so
    /// it is written and marks dirty.
    /// </summary>
    public string InvoiceHeaderId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.InvoiceHeaderId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			// Object.Equals accepts null on either side, so clearing the value to null or setting
			// it from null needs no extra check; null and an empty string count as different.
			if (!Object.Equals(this.Entity.InvoiceHeaderId, value))
          {              
            this.Entity.InvoiceHeaderId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => InvoiceHeaderId);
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
    
    public string RecipientUserId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.RecipientUserId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.RecipientUserId, value))
          {              
            this.Entity.RecipientUserId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => RecipientUserId);
        }
      }
    }
    
    public string RecipientCompanyId
    {
      
      get
      {
        return this.Entity != null ? this.Entity.RecipientCompanyId: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.RecipientCompanyId, value))
          {              
            this.Entity.RecipientCompanyId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => RecipientCompanyId);
        }
      }
    }
    
    /// <summary>
    /// The setter stores the text as given, with no format check or trimming, so a value with
    /// surrounding spaces differs from the same value without them.
    /// </summary>
    public string RecipientEmail
    {
      
      get
      {
        return this.Entity != null ? this.Entity.RecipientEmail: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.RecipientEmail, value))
          {              
            this.Entity.RecipientEmail = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => RecipientEmail);
        }
      }
    }
    
    public string RecipientName
    {
      
      get
      {
        return this.Entity != null ? this.Entity.RecipientName: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.RecipientName, value))
          {              
            this.Entity.RecipientName = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => RecipientName);
        }
      }
    }
    
    public string Reason
    {
      
      get
      {
        return this.Entity != null ? this.Entity.Reason: default(string);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.Reason, value))
          {              
            this.Entity.Reason = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => Reason);
        }
      }
    }
    
    /// <summary>
    /// Reads false both when the entity is absent and when the dispute flag is false on a present
    /// entity.
    /// </summary>
    public bool IsDisputeResolved
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsDisputeResolved: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsDisputeResolved, value))
          {              
            this.Entity.IsDisputeResolved = value;
            this.AddConditionalIsDirty();
          }
          // Raised even when the value was unchanged, so assigning the same flag again still
          // notifies listeners.
          this.RaisePropertyChanged(() => IsDisputeResolved);
        }
      }
    }

  }
}
