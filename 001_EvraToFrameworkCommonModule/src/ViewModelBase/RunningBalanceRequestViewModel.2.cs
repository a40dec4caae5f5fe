#region namespace
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
#endregion

#region Class RunningBalanceRequestViewModel
/// <summary>
/// Purpose : ViewModel class For Entity Model
/// </summary>
public class RunningBalanceRequestViewModel : BaseEntityWrapper<RunningBalanceRequest>
{
#region Public Properties

	/// <summary>
	/// Every property here follows one pattern. The getter reads through to the wrapped record. The
	/// setter writes to the record, marks it edited only when the value really changes, then
	/// notifies the screen.
	/// </summary>
	public System.DateTime FromDate
      {
          get
          {
              // With no record, the date reads as DateTime.MinValue instead of throwing.
              return this.Entity == null ? default(System.DateTime) : this.Entity.FromDate;
          }
          set
          {
              // With no record, the value is dropped and no change notification is raised.
              if (this.Entity != null)
              {
                  // DateTime.Equals compares ticks only, so a value that differs only in Kind
                  // (local or UTC) counts as unchanged and is not written to the record.
                  if (!this.Entity.FromDate.Equals(value))
                  {
                      // The record is written before the notification, so bindings that re-read
                      // the getter see the new value.
                      this.Entity.FromDate = value;
                      this.AddConditionalIsDirty();
                  }
                  // This is raised even when the value is unchanged, so the screen still re-reads
                  // the record after an edit that set the same value.
                  this.RaisePropertyChanged(() => this.FromDate);
              }
          }
      }

	public System.DateTime ToDate
      {
          get
          {
              return this.Entity == null ? default(System.DateTime) : this.Entity.ToDate;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!this.Entity.ToDate.Equals(value))
                  {
                      this.Entity.ToDate = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.ToDate);
              }
          }
      }

	public string AccId
      {
          get
          {
              return this.Entity == null ? null : this.Entity.AccId;
          }
          set
          {
              if (this.Entity != null)
              {
                  // object.Equals accepts null on either side and compares strings ordinally. So
                  // "a" to "A", or null to "", counts as a change and marks the record edited.
                  if (!object.Equals(this.Entity.AccId, value))
                  {
                      this.Entity.AccId = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.AccId);
              }
          }
      }

	public System.DateTime FinancialStartDate
      {
          get
          {
              return this.Entity == null ? default(System.DateTime) : this.Entity.FinancialStartDate;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!this.Entity.FinancialStartDate.Equals(value))
                  {
                      this.Entity.FinancialStartDate = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.FinancialStartDate);
              }
          }
      }

	public string ChartId
      {
          get
          {
              return this.Entity == null ? null : this.Entity.ChartId;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!object.Equals(this.Entity.ChartId, value))
                  {
                      this.Entity.ChartId = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.ChartId);
              }
          }
      }

	public System.DateTime? GLLineDateTran
      {
          get
          {
              // With no record this reads as null, the same as a record with no date set.
              return this.Entity == null ? default(System.DateTime?) : this.Entity.GLLineDateTran;
          }
          set
          {
              if (this.Entity != null)
              {
                  // Nullable Equals works when no value is set. Null to null is no change, while
                  // null to a date, or a date to null, is a change.
                  if (!this.Entity.GLLineDateTran.Equals(value))
                  {
                      this.Entity.GLLineDateTran = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.GLLineDateTran);
              }
          }
      }

	public string CoyId
      {
          get
          {
              return this.Entity == null ? null : this.Entity.CoyId;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!object.Equals(this.Entity.CoyId, value))
                  {
                      this.Entity.CoyId = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.CoyId);
              }
          }
      }

#endregion Public Properties

#region Constructors
        /// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public RunningBalanceRequestViewModel(RunningBalanceRequest entity, INavigationContext context)
			: this(entity, context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="entity">The Entity</param>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
        /// <param name="context"></param>
		public RunningBalanceRequestViewModel(RunningBalanceRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{

		}

		/// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public RunningBalanceRequestViewModel(INavigationContext context)
			: this(context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
		/// <param name="context"></param>
		public RunningBalanceRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new RunningBalanceRequest(), context, true, isStartMarkingDirty,true)
		{

		}

	  /// <summary>
	  /// Default Constructor
	  /// </summary>
	  public RunningBalanceRequestViewModel()
	  {
	  }
#endregion
}
#endregion

}
