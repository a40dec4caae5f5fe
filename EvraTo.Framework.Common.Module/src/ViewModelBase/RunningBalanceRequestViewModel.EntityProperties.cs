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
public partial class RunningBalanceRequestViewModel : BaseEntityWrapper<RunningBalanceRequest>
{

#region Public Properties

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
