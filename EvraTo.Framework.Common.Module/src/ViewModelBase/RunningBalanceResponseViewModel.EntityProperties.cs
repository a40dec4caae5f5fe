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
public partial class RunningBalanceResponseViewModel : BaseEntityWrapper<RunningBalanceResponse>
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
