/*
 * Exposes a fund request settings entity to a bound view. Each property reads through to the
 * wrapped entity and yields null or a default when none is present. On set it writes the entity,
 * calls AddConditionalIsDirty only when the value differs, then raises PropertyChanged.
 * IsCurrMandatory and AccountCodeCurrencyType live only in the view model and never mark it dirty;
 * the AccountCodeDetails setter feeds the second. AddValidationRules registers rules that read
 * several properties together, so periods, currency, account code and preparation day are judged
 * against each other rather than alone.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class FundReqSettingDetailsViewModel : BaseEntityWrapper<FundReqSettingDetails>
	{
		#region Private Members

		/// <summary>
		/// Set from outside and read only by the CurId rule, which demands a currency while this is
		/// true.
		/// </summary>
		private bool _isCurrMandatory;
		/// <summary>
		/// Copied from the chosen account code's ChartCurrencyType by the AccountCodeDetails setter
		/// so the account code rule can read it.
		/// </summary>
		private ChartDetailCurrencyType? _accountCodeCurrencyType;

		#endregion

		#region Properties

		/// <summary>
		/// Wraps the fund request settings entity. Setters mark the wrapper dirty only when the
		/// value really changes, but always raise PropertyChanged while an entity is present.
		/// </summary>
		public decimal? FloatInc
		{
			get => Entity?.FloatInc;
			set
			{
				if (Entity != null)
				{
					// Equals compares boxed values, so two nulls match and 1.0m against 1.00m also
					// matches. Setting 1.00 over 1.0 neither writes nor marks dirty, but still
					// notifies.
					if (!Equals(Entity.FloatInc, value))
					{
						Entity.FloatInc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FloatInc);
				}
			}
		}

		/// <summary>
		/// Required and nonzero only while IsFundReqAutomation is true, as enforced by the PrepDay
		/// rule below.
		/// </summary>
		public byte? PrepDay
		{
			get => Entity?.PrepDay;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PrepDay, value))
					{
						Entity.PrepDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PrepDay);
				}
			}
		}

		/// <summary>
		/// Checked together with EndPeriod by two mirrored rules, so changing either bound affects
		/// both fields' errors.
		/// </summary>
		public byte? StartPeriod
		{
			get => Entity?.StartPeriod;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StartPeriod, value))
					{
						Entity.StartPeriod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartPeriod);
				}
			}
		}

		public byte? EndPeriod
		{
			get => Entity?.EndPeriod;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EndPeriod, value))
					{
						Entity.EndPeriod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndPeriod);
				}
			}
		}

		public decimal? Recoverable
		{
			get => Entity?.Recoverable;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Recoverable, value))
					{
						Entity.Recoverable = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Recoverable);
				}
			}
		}

		public DateTime? DueDate
		{
			// Like the other getters this returns null without an entity, and a default
			// DateTime is shown as empty rather than as the minimum date.
			get => Entity != null && Entity.DueDate != default(DateTime) ? Entity.DueDate : null;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DueDate, value))
					{
						Entity.DueDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DueDate);
				}
			}
		}

		/// <summary>
		/// This setter writes the entity and calls AddConditionalIsDirty, so toggling
		/// escalations alone marks the settings as changed.
		/// </summary>
		public bool? IsDisableEscalations
		{
			get => Entity?.IsDisableEscalations;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsDisableEscalations, value))
					{
						Entity.IsDisableEscalations = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDisableEscalations);
				}
			}
		}

		public string InterVessAsAtDate
		{
			// Reads through ExtraInfo with no null check on it, so an entity is expected to carry
			// an ExtraInfo object.
			get => Entity?.ExtraInfo.InterVessAsAtDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ExtraInfo.InterVessAsAtDate, value))
					{
						Entity.ExtraInfo.InterVessAsAtDate = value;
						AddConditionalIsDirty();
					}
					// The notification is raised under the nested ExtraInfo member name, not under
					// InterVessAsAtDate.
					RaisePropertyChanged(() => ExtraInfo.InterVessAsAtDate);
				}
			}
		}

		public string OwnersAsAtDate
		{
			get => Entity?.ExtraInfo.OwnersAsAtDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ExtraInfo.OwnersAsAtDate, value))
					{
						Entity.ExtraInfo.OwnersAsAtDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExtraInfo.OwnersAsAtDate);
				}
			}
		}
		public bool? AllowBudgetRounding
		{
			get => Entity?.AllowBudgetRounding;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AllowBudgetRounding, value))
					{
						Entity.AllowBudgetRounding = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AllowBudgetRounding);
				}
			}
		}

		public bool? ExcludeZeroBudgetItems
		{
			get => Entity?.ExcludeZeroBudgetItems;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ExcludeZeroBudgetItems, value))
					{
						Entity.ExcludeZeroBudgetItems = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExcludeZeroBudgetItems);
				}
			}
		}

		#endregion

		#region Validation Rule

		/// <summary>
		/// Each rule returns an error message, or null when the value passes.
		/// </summary>
		private void AddValidationRules()
		{
			// Example: with From 3 and To empty, this rule passes because the lifted comparison is
			// false. The To rule below still returns "To period cannot be 0."
			AddPropertyValidation(() => StartPeriod, () =>
			{
				// A zero or empty From period is only rejected when a To period is set, so both
				// empty or both zero passes.
				if ((StartPeriod == null || StartPeriod == 0) && EndPeriod != null && EndPeriod != 0)
				{
					return "From period cannot be 0.";
				}
				// Lifted comparison on int? is false when either side is null, so a missing bound
				// never reports an ordering error. Equal periods pass.
				if (StartPeriod > EndPeriod)
				{
					// With From 6 and To 3 both rules fail, so the From and To fields each show
					// their own ordering message.
					return "From period should be less than To period.";
				}
				return null;
			});

			AddPropertyValidation(() => EndPeriod, () =>
			{
				if ((EndPeriod == null || EndPeriod == 0) && StartPeriod != null && StartPeriod != 0)
				{
					return "To period cannot be 0.";
				}
				if (EndPeriod < StartPeriod)
				{
					return "To period should be greater than From period.";
				}
				return null;
			});

			// Only null or empty counts as missing here, so a whitespace-only CurId passes. The
			// management office rule uses IsNullOrWhiteSpace instead.
			AddPropertyValidation(() => CurId, () =>
			{
				if (string.IsNullOrEmpty(CurId) && IsCurrMandatory)
				{
					return "Currency is mandatory.";
				}

				return null;
			});

			AddPropertyValidation(() => MgmtOfficeDetailId, () =>
			{
				return string.IsNullOrWhiteSpace(MgmtOfficeDetailId) ? "Management office is missing." : null;
			});

			AddPropertyValidation(() => AccountCodeDetails, () =>
			{
				// The currency type check runs before the null check, so a non-base currency type
				// gives the currency error even when no account code is selected.
				if (AccountCodeCurrencyType != null && AccountCodeCurrencyType != ChartDetailCurrencyType.BaseCurrency)
				{
					return "Only Multi-Currency Account Code is allowed.";
				}
				// Reached only when the currency type is null or BaseCurrency, which includes the
				// case where AccountCodeDetails was set to null and the type was cleared.
				return AccountCodeDetails == null ? "Fund Receive Account Code is missing." : null;
			});
			AddPropertyValidation(() => PrepDay, () =>
			{
				// The preparation day is only required while fund request automation is on.
				if (PrepDay == null && IsFundReqAutomation)
				{
					return "Preparation date is missing.";
				}
				else if (PrepDay == 0 && IsFundReqAutomation)
				{
					return "Preparation date cannot be zero.";
				}
				return null;
			});


			AddPropertyValidation(() => BudgetSplitId, () =>
			{
				// Only null fails here; an empty string id passes this rule.
				return BudgetSplitId == null ? "Budget Split is missing." : null;
			});

		}

		#endregion

        /// <summary>
        /// Plain view state: the setter always notifies, even for the same value, and never touches
        /// the entity or dirty tracking.
        /// </summary>
        public bool IsCurrMandatory
        {
            get { return _isCurrMandatory; }
            set
            {
                _isCurrMandatory = value;
                RaisePropertyChanged(() => IsCurrMandatory);
            }
        }

        /// <summary>
        /// Like IsCurrMandatory, this holds no entity data and does not mark the wrapper dirty when
        /// changed.
        /// </summary>
        public ChartDetailCurrencyType? AccountCodeCurrencyType
        {
            get { return _accountCodeCurrencyType; }
            set
            {
                _accountCodeCurrencyType = value;
                RaisePropertyChanged(() => AccountCodeCurrencyType);
            }
        }

        public FundReqSettingExtraInfo ExtraInfo
        {
            // Returns null when no entity is wrapped. The string properties that read through
            // ExtraInfo use Entity?. and so also yield null then.
            get { return Entity != null ? Entity.ExtraInfo : default(FundReqSettingExtraInfo); }
            set
            {
                if (Entity != null)
                {
                    // A reference type compared with object.Equals uses its own Equals, so a
                    // distinct but equal ExtraInfo may count as unchanged.
                    if (!object.Equals(Entity.ExtraInfo, value))
                    {
                        Entity.ExtraInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtraInfo);
                }
            }
        }

        /// <summary>
        /// The fund receive account code; its currency type is kept in AccountCodeCurrencyType for
        /// the validation.
        /// </summary>
        public ChartAccountCodeDetailResponse AccountCodeDetails
        {
            get { return Entity != null ? Entity.AccountCodeDetails : default(ChartAccountCodeDetailResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeDetails, value))
                    {
                        Entity.AccountCodeDetails = value;
                        AddConditionalIsDirty();
                    }
                    // Runs even when the value is unchanged, so the currency type is refreshed on
                    // every set while an entity exists. Assigning null clears it, which lets the
                    // account code rule fall through to the missing-code message.
                    // AccountCodeCurrencyType notifies before AccountCodeDetails does.
                    AccountCodeCurrencyType = value?.ChartCurrencyType;
                    RaisePropertyChanged(() => AccountCodeDetails);
                }
            }
        }

        public string CurId
        {
            get { return Entity != null ? Entity.CurId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public bool IsFundReqAutomation
        {
            // Without an entity this reads false, which switches off the PrepDay requirement in
            // the validation.
            get { return Entity != null ? Entity.IsFundReqAutomation : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFundReqAutomation, value))
                    {
                        Entity.IsFundReqAutomation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFundReqAutomation);
                }
            }
        }

        public string MgmtOfficeDetailId
        {
            // Validated as missing when null, empty or whitespace only.
            get { return Entity != null ? Entity.MgmtOfficeDetailId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MgmtOfficeDetailId, value))
                    {
                        Entity.MgmtOfficeDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MgmtOfficeDetailId);
                }
            }
        }

        public string BudgetSplitId
        {
            // Validated only against null, so an empty id is accepted by the rule.
            get { return Entity != null ? Entity.BudgetSplitId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSplitId, value))
                    {
                        Entity.BudgetSplitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSplitId);
                }
            }
        }
	}
}
