/*
 * Wraps a PaymentScheduleDetails entity and keeps Percent and Amount consistent against
 * TotalFundRequest: setting either one recalculates the other. Days, Percent and Amount write to
 * the entity only when the value changes, and then call AddConditionalIsDirty. The
 * _syncingFromAmount flag stops a percent derived from an amount from recalculating that amount.
 * AddValidationRules requires Days and Percent to be present and non-zero.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceService;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class PaymentScheduleDetailsViewModel : BaseEntityWrapper<PaymentScheduleDetails>
	{
		#region Properties


		private string _tranchIndex;
		private DateTime? _dueOn;
		private decimal? _totalFundRequest;
		private bool _syncingFromAmount;

		public int? Days
		{
			get
			{
				return Entity == null ? null : Entity.Days;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Days, value))
					{
						Entity.Days = value;
						AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => Days);
				}
			}
		}

		public decimal? Percent
		{
			get
			{
				// Entity.Percent of null reads as 0, so a missing percent shows as 0.00 rather
				// than null whenever an entity exists.
				return Entity != null ? Math.Round(Entity.Percent ?? 0, 2) : null;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Percent, value))
					{
						// The stored value is rounded to 2 places, while the equality check above
						// uses the unrounded value.
						Entity.Percent = Math.Round(value ?? 0, 2);
						AddConditionalIsDirty();
						OnPercentChanged();
					}
					this.RaisePropertyChanged(() => Percent);
				}
			}
		}

		public decimal? Amount
		{
			get
			{
				return Entity == null ? null : Entity.Amount;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Amount, value))
					{
						Entity.Amount = value;
						AddConditionalIsDirty();
						OnAmountChanged();
					}
					this.RaisePropertyChanged(() => Amount);
				}
			}
		}

		#endregion Properties

		#region Methods

		private void OnPercentChanged()
		{
			int hundred = 100;
			if (TotalFundRequest != null && !_syncingFromAmount)
			{
				// For example, TotalFundRequest 200000 and Percent 25 give 200000 * 0.25 = 50000.
				// Setting Amount leads back to OnAmountChanged, which gives 25 again, so the
				// equality checks end the exchange.
				var AmountNew = ((TotalFundRequest) * (Percent / hundred));
				if (Amount != AmountNew)
				{
					Amount = AmountNew;
				}
			}
		}

		private void OnAmountChanged()
		{
			int hundred = 100;
			if (TotalFundRequest != null && TotalFundRequest != 0)
			{
				// Skipped when TotalFundRequest is zero, as the division would fail.
				var PercentNew = ((Amount / TotalFundRequest) * hundred);
				if (Percent != PercentNew)
				{
					// Without this flag, Amount 33333 of 100000 gives 33.333, which is stored as
					// 33.33, and the Percent setter would then reset Amount to 33330.
					_syncingFromAmount = true;
					try
					{
						Percent = PercentNew;
					}
					finally
					{
						_syncingFromAmount = false;
					}
				}
			}
		}

		#endregion Methods
		#region Validators

		private void AddValidationRules()
		{
			AddPropertyValidation(() => Days, () =>
			{
				if (!Days.HasValue)
				{
					return "No. of days are missing";
				}
				// Days must have a value and must not be 0; negative values pass.
				if (Days == 0)
				{
					return "No. of days cannot be 0";
				}
				return string.Empty;
			});
			AddPropertyValidation(() => Percent, () =>
			{
				if (!Percent.HasValue)
				{
					return "Split By amount is missing";
				}
				// Because the getter turns a null entity value into 0, a missing percent reports
				// "cannot be 0" here rather than "missing".
				if (Percent == 0)
				{
					return "Split By amount cannot be 0";
				}
				return string.Empty;
			});
		}
		#endregion
	}
}
