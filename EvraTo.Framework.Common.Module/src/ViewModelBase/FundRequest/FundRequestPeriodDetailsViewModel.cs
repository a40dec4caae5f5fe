/*
 * Wraps the budget period details of a fund request. Setters write through to Entity and mark the
 * wrapper dirty only on a real change. Changing the override days or the override amount also
 * notifies listeners through the PeriodDaysChanged action. The days path passes false and the
 * amount path passes true, so a listener can tell the two apart. A validation rule requires
 * positive override days while the override period is enabled.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class FundRequestPeriodDetailsViewModel : BaseEntityWrapper<FundRequestPeriodDetails>
	{
		#region Private Members

		private int? _overrideDays;
		private int _frPeriod;
		#endregion

		#region Public Events

		public Action<bool> PeriodDaysChanged;
		public Action IsExcludeFromFundReqChanged;

		#endregion

		#region Properties

		public DateTime? ManagementStartDate
		{
			// With no Entity this returns default(DateTime), not null, unlike RunCostEnd.
			get => Entity != null ? Entity.ManagementStartDate : default(DateTime);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ManagementStartDate, value))
					{
						Entity.ManagementStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ManagementStartDate);
				}
			}
		}

		public DateTime? ManagementEndDate
		{
			get => Entity != null ? Entity.ManagementEndDate : default(DateTime);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ManagementEndDate, value))
					{
						Entity.ManagementEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ManagementEndDate);
				}
			}
		}

		public int? OverrideBudgetDays
		{
			get => Entity != null ? Entity.OverrideBudgetDays : 0;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OverrideBudgetDays, value))
					{
						Entity.OverrideBudgetDays = value;
						AddConditionalIsDirty();
						// Runs only when the value actually changed, and before the
						// property-changed notification.
						OnOverrideBudgetDaysChanged();
					}
					RaisePropertyChanged(() => OverrideBudgetDays);
				}
			}
		}

		/// <summary>
		/// True only when BudgetStatus equals the key for BudgetStatus.Pending.
		/// </summary>
		public bool IsDraftStatus => Entity != null && !string.IsNullOrWhiteSpace(Entity.BudgetStatus)
			&& Entity.BudgetStatus == EnumsHelper.GetKeyValue(BudgetStatus.Pending);

		public DateTime? BudgetStartDate => Entity?.BudgetStartDate;

		public DateTime? BudgetEndDate => Entity?.BudgetEndDate;

		public DateTime? RunCostEnd
		{
			get => Entity?.RunCostEnd;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RunCostEnd, value))
					{
						Entity.RunCostEnd = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RunCostEnd);
				}
			}
		}

		public decimal? FrmOverrideBudgetAmount
		{
			get => Entity?.FrmOverrideBudgetAmount;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FrmOverrideBudgetAmount, value))
					{
						Entity.FrmOverrideBudgetAmount = value;
						AddConditionalIsDirty();
						OnFrmOverrideBudgetAmountChanged();
					}
					RaisePropertyChanged(() => FrmOverrideBudgetAmount);
				}
			}
		}

		#endregion

		#region Private Methods
		
		private void OnIsExcludeVesselFromFundRequestChanged()
		{
			IsExcludeFromFundReqChanged?.Invoke();
		}

		private void OnIsOverrideBudgetPeriodChanged()
		{
			// Resetting through the setter sends OverrideDays back to FRPeriod, but only if the
			// days were non-zero before.
			if (!IsOverrideBudgetPeriod)
			{
				OverrideBudgetDays = 0;
			}
			// The alert is shown whether the override was turned on or off.
			VMService.DialogService.Alert("Please adjust the Rounded budget manually, as you are overriding the budget days.");
		}

		private void OnOverrideBudgetDaysChanged()
		{
			// For example, 45 gives OverrideDays 45, while 0 gives FRPeriod. A null value is not
			// equal to 0, so it copies null.
			if (OverrideBudgetDays != 0)
			{
				OverrideDays = OverrideBudgetDays;
			}
			else
			{
				OverrideDays = FRPeriod;
			}
			PeriodDaysChanged?.Invoke(false);
		}

		private void OnInitialised()
		{
			AddPropertyValidation(() => OverrideBudgetDays, () =>
			{
				// Null and zero fail this rule; negative values are not caught here.
				if (IsOverrideBudgetPeriod && (OverrideBudgetDays == null || OverrideBudgetDays == 0))
				{
					return "Override budget days should be greater than zero";
				}
				return null;
			});

		}

		private void OnFrmOverrideBudgetAmountChanged()
		{
			// A null amount compares as not greater than zero, so the flag becomes false.
			if (FrmOverrideBudgetAmount > 0)
			{
				IsRoundingBudgetChanged = true;
			}
			else
			{
				IsRoundingBudgetChanged = false;
			}
			// Listeners are told only when one is attached and the wrapper is dirty.
			if (PeriodDaysChanged != null && IsDirty)
			{
				PeriodDaysChanged(true);
			}
		}
		#endregion
		#region Private Members

		private bool _isRoundingBudgetChanged;

		#endregion
	}
}
