/*
 * Wraps the parameters for a customer statement report as twelve boolean switches on a
 * CustomerStatementReportParameter entity, for binding by the UI. Four constructors decide where
 * the entity comes from: one creates a fresh entity and hands it to the base with a navigation
 * context and flags, another wraps an existing entity, and the parameterless one relies on the
 * base alone. Every switch reads false while Entity is null and ignores writes in that state. A
 * setter writes and calls AddConditionalIsDirty only when the new value differs from the stored
 * one. It raises the change notification for its own property on every write that reaches an
 * entity.
 */
#region References

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public class CustomerStatementReportParameterViewModel : BaseEntityWrapper<CustomerStatementReportParameter>
  {
        /// <summary>
        /// Sets no entity itself and chains to the base parameterless constructor, so whether
        /// Entity is populated depends on the base; while it is null every switch reads false and
        /// writes are lost.
        /// </summary>
        public CustomerStatementReportParameterViewModel()
        {
        }

        /// <summary>
        /// Shorthand for the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public CustomerStatementReportParameterViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Always builds a new CustomerStatementReportParameter, so every switch starts at that
        /// entity's own initial values; the caller controls only the fourth base argument, while
        /// the third and fifth are fixed at true.
        /// </summary>
        public CustomerStatementReportParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CustomerStatementReportParameter(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity through the base's two-argument overload, so the extra flags
        /// used by the other constructor are not passed here.
        /// </summary>
        public CustomerStatementReportParameterViewModel(CustomerStatementReportParameter entity, INavigationContext context)
            : base(entity, context)
        {
        }


    /// <summary>
    /// Example: with IsExportAsPdf already true, assigning true skips the write and
    /// AddConditionalIsDirty but still raises the notification; assigning false writes, marks
    /// dirty, then notifies.
    /// </summary>
    public bool IsExportAsPdf
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsExportAsPdf: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			// Object.Equals boxes both booleans before comparing; the result matches a plain
			// equality test for bool.
			if (!Object.Equals(this.Entity.IsExportAsPdf, value))
          {              
            this.Entity.IsExportAsPdf = value;
            this.AddConditionalIsDirty();
          }
          // Sits outside the inequality check, so bound controls are notified even when the value
          // is unchanged.
          this.RaisePropertyChanged(() => IsExportAsPdf);
        }
      }
    }
    
    public bool IsExportInBaseCur
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsExportInBaseCur: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsExportInBaseCur, value))
          {              
            this.Entity.IsExportInBaseCur = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsExportInBaseCur);
        }
      }
    }
    
    public bool IsCustomerColumnVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsCustomerColumnVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsCustomerColumnVisible, value))
          {              
            this.Entity.IsCustomerColumnVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsCustomerColumnVisible);
        }
      }
    }
    
    public bool IsDaysAgedColumnVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsDaysAgedColumnVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsDaysAgedColumnVisible, value))
          {              
            this.Entity.IsDaysAgedColumnVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsDaysAgedColumnVisible);
        }
      }
    }
    
    public bool IsTravelDateColumnVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsTravelDateColumnVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsTravelDateColumnVisible, value))
          {              
            this.Entity.IsTravelDateColumnVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsTravelDateColumnVisible);
        }
      }
    }
    
    public bool IsInvoiceTextColumnVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsInvoiceTextColumnVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsInvoiceTextColumnVisible, value))
          {              
            this.Entity.IsInvoiceTextColumnVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsInvoiceTextColumnVisible);
        }
      }
    }
    
    public bool IsCommentsColumnVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsCommentsColumnVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsCommentsColumnVisible, value))
          {              
            this.Entity.IsCommentsColumnVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsCommentsColumnVisible);
        }
      }
    }
    
    public bool IsBankDetailsVisible
    {
      
      get
      {
        return this.Entity != null ? this.Entity.IsBankDetailsVisible: default(bool);
      }

      set
      {
        if (this.Entity!=null) 
        {
			if (!Object.Equals(this.Entity.IsBankDetailsVisible, value))
          {              
            this.Entity.IsBankDetailsVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsBankDetailsVisible);
        }
      }
    }

    /// <summary>
    /// Follows the same order as the switches above: entity check, comparison, write and dirty
    /// mark, then notification, so listeners handling the notification see the entity already
    /// updated.
    /// </summary>
    public bool IsApInvoiceStatusVisible
    {

      get
      {
        return this.Entity != null ? this.Entity.IsApInvoiceStatusVisible : default(bool);
      }

      set
      {
        if (this.Entity != null)
        {
          if (!Object.Equals(this.Entity.IsApInvoiceStatusVisible, value))
          {
            this.Entity.IsApInvoiceStatusVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsApInvoiceStatusVisible);
        }
      }
    }

    public bool IsClientReferenceFieldVisible
    {

      get
      {
        return this.Entity != null ? this.Entity.IsClientReferenceFieldVisible : default(bool);
      }

      set
      {
        if (this.Entity != null)
        {
          if (!Object.Equals(this.Entity.IsClientReferenceFieldVisible, value))
          {
            this.Entity.IsClientReferenceFieldVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsClientReferenceFieldVisible);
        }
      }
    }

    public bool IsBeneficiaryFieldVisible
    {

      get
      {
        return this.Entity != null ? this.Entity.IsBeneficiaryFieldVisible : default(bool);
      }

      set
      {
        if (this.Entity != null)
        {
          if (!Object.Equals(this.Entity.IsBeneficiaryFieldVisible, value))
          {
            this.Entity.IsBeneficiaryFieldVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsBeneficiaryFieldVisible);
        }
      }
    }

    /// <summary>
    /// Like every switch here, an absent entity reads as false, so the view cannot tell a missing
    /// entity from a switch that is turned off.
    /// </summary>
    public bool IsDisplayBaseColumns
    {

      get
      {
        return this.Entity != null ? this.Entity.IsDisplayBaseColumns : default(bool);
      }

      set
      {
        if (this.Entity != null)
        {
          if (!Object.Equals(this.Entity.IsDisplayBaseColumns, value))
          {
            this.Entity.IsDisplayBaseColumns = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged(() => IsDisplayBaseColumns);
        }
      }
    }
  }
}
