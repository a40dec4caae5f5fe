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

#region Class RunningBalanceResponseViewModel
/// <summary>
/// Purpose : ViewModel class For Entity Model
/// </summary>
public class RunningBalanceResponseViewModel : BaseEntityWrapper<RunningBalanceResponse>
{
#region Public Properties

	/// <summary>
	/// These are result fields, but their setters still mark the record edited, the same as the
	/// request wrappers do.
	/// </summary>
	public int CurrencyType
      {
          get
          {
              // With no record, numbers read as zero, which looks the same as a real zero result.
              return this.Entity == null ? default(int) : this.Entity.CurrencyType;
          }
          set
          {
              if (this.Entity != null)
              {
                  // Setting the same integer again raises the notification but leaves the edited
                  // state as it was.
                  if (!this.Entity.CurrencyType.Equals(value))
                  {
                      this.Entity.CurrencyType = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.CurrencyType);
              }
          }
      }

	public int DistinctCurrencies
      {
          get
          {
              return this.Entity == null ? default(int) : this.Entity.DistinctCurrencies;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!this.Entity.DistinctCurrencies.Equals(value))
                  {
                      this.Entity.DistinctCurrencies = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.DistinctCurrencies);
              }
          }
      }

	public decimal RunningBalanceBase
      {
          get
          {
              return this.Entity == null ? default(decimal) : this.Entity.RunningBalanceBase;
          }
          set
          {
              if (this.Entity != null)
              {
                  // decimal.Equals ignores scale, so 1.0m and 1.00m are equal. A change of scale
                  // alone is neither written nor marked as an edit, and the record keeps its old
                  // scale.
                  if (!this.Entity.RunningBalanceBase.Equals(value))
                  {
                      this.Entity.RunningBalanceBase = value;
                      this.AddConditionalIsDirty();
                  }
                  // The lambda form lets MVVM Light read the property name from the expression, so
                  // renaming the property keeps the notification in step.
                  this.RaisePropertyChanged(() => this.RunningBalanceBase);
              }
          }
      }

	public decimal RunningBalanceOrig
      {
          get
          {
              return this.Entity == null ? default(decimal) : this.Entity.RunningBalanceOrig;
          }
          set
          {
              if (this.Entity != null)
              {
                  if (!this.Entity.RunningBalanceOrig.Equals(value))
                  {
                      this.Entity.RunningBalanceOrig = value;
                      this.AddConditionalIsDirty();
                  }
                  this.RaisePropertyChanged(() => this.RunningBalanceOrig);
              }
          }
      }

#endregion Public Properties

#region Constructors
        /// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public RunningBalanceResponseViewModel(RunningBalanceResponse entity, INavigationContext context)
			: this(entity, context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="entity">The Entity</param>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
        /// <param name="context"></param>
		public RunningBalanceResponseViewModel(RunningBalanceResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{

		}

		/// <summary>
        /// Constructor for ViewModel that starts marking dirty
        /// </summary>
        /// <param name="context"></param>
        public RunningBalanceResponseViewModel(INavigationContext context)
			: this(context, true)
        {
        }


		/// <summary>
        /// Constructor for ViewModel
		/// </summary>
		/// <param name="isStartMarkingDirty">start marking the entire viewmodel(with children) dirty or not</param>
		/// <param name="context"></param>
		public RunningBalanceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new RunningBalanceResponse(), context, true, isStartMarkingDirty,true)
		{

		}

	  /// <summary>
	  /// Default Constructor
	  /// </summary>
	  public RunningBalanceResponseViewModel()
	  {
	  }
#endregion
}
#endregion

}
