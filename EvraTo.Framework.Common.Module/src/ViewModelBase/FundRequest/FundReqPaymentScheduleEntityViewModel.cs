using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// View Model class of the FundReqPaymentScheduleRequest entity.
    /// </summary>
    public class FundReqPaymentScheduleEntityViewModel : BaseEntityWrapper<FundReqPaymentScheduleRequest>
    {
        #region Code Generated Properties
		/// <summary>
		/// Property representing the FrdId entity property
		/// </summary>
		public string FrdId
		{
			// Only FrdId is backed by the request entity. The other properties of this view model
			// exist on it alone.
			get { return this.Entity != null ? this.Entity.FrdId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FrdId, value))
					{
						this.Entity.FrdId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => FrdId);
				}
			}			
		}
		
		#endregion
		
		#region Fields
		/// <summary>
		/// StatusId, Currency and Amount are held here only. Changing them never updates the
		/// request entity or marks it dirty.
		/// </summary>
		private string _statusId;
		private string _currency;
		private decimal? _amount;

		#endregion

		#region Properties
		public string StatusId
		{
			get { return _statusId; }
			set { Set(() => StatusId, ref _statusId, value); }
		}
		public string Currency
		{
			get { return _currency; }
			set { Set(() => Currency, ref _currency, value); }
		}
		/// <summary>
		/// Set compares decimals by value, so assigning 10.0 where 10.00 is held raises no
		/// notification.
		/// </summary>
		public decimal? Amount
		{
			get { return _amount; }
			set { Set(() => Amount, ref _amount, value); }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqPaymentScheduleEntityViewModel"/> class.
		/// </summary>
		/// <param name="entity">The Model.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqPaymentScheduleEntityViewModel(FundReqPaymentScheduleRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqPaymentScheduleEntityViewModel"/> class.
		/// </summary>
		/// <param name="entity">The datamodel.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqPaymentScheduleEntityViewModel(FundReqPaymentScheduleRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqPaymentScheduleEntityViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqPaymentScheduleEntityViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqPaymentScheduleEntityViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqPaymentScheduleEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new FundReqPaymentScheduleRequest(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		/// <summary>
		/// Passes no entity to the base constructor. While none is attached, FrdId reads null and
		/// ignores assignments.
		/// </summary>
		public FundReqPaymentScheduleEntityViewModel()
		{
		}
		#endregion
	}
}
