namespace EvraTo.Framework.Common.Module.ViewModelBase
{
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.CrewOnBoard;

	/// <summary>
	///	View model complementing the <see cref="OBCrewTransactionExtraDetails"/>
	/// </summary>
	public class OBCrewTransactionExtraDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<OBCrewTransactionExtraDetails>
	{
		#region Properties

		/// <summary>
		///	The TransactionDate property<br />
		///
		/// </summary>
		public DateTime? TransactionDate 
		{
			// Getters return null when there is no entity.
			get { return Entity?.TransactionDate; }
			set
			{
				if(null != Entity)
				{
					// Each Changing hook receives the incoming value by ref and may replace it.
					// The equality check and the stored value use whatever the hook leaves. The
					// hooks here are empty.
					OnTransactionDateChanging(ref value);
					// Only an actual change writes the entity and marks it dirty. The change
					// notification is raised either way.
					if(!object.Equals(Entity.TransactionDate, value))
					{
						Entity.TransactionDate = value;
						AddConditionalIsDirty();
						OnTransactionDateChanged();
					}
					RaisePropertyChanged(() => TransactionDate);
				}
			}
		}

		/// <summary>
		///	The PortDescription property<br />
		///
		/// </summary>
		public string PortDescription 
		{
			get { return Entity?.PortDescription; }
			set
			{
				if(null != Entity)
				{
					OnPortDescriptionChanging(ref value);
					if(!object.Equals(Entity.PortDescription, value))
					{
						Entity.PortDescription = value;
						AddConditionalIsDirty();
						OnPortDescriptionChanged();
					}
					RaisePropertyChanged(() => PortDescription);
				}
			}
		}

		/// <summary>
		///	The TransactionDescription property<br />
		///
		/// </summary>
		public string TransactionDescription 
		{
			get { return Entity?.TransactionDescription; }
			set
			{
				if(null != Entity)
				{
					OnTransactionDescriptionChanging(ref value);
					if(!object.Equals(Entity.TransactionDescription, value))
					{
						Entity.TransactionDescription = value;
						AddConditionalIsDirty();
						OnTransactionDescriptionChanged();
					}
					RaisePropertyChanged(() => TransactionDescription);
				}
			}
		}

		/// <summary>
		///	The AccountCurrency property<br />
		///
		/// </summary>
		public string AccountCurrency 
		{
			get { return Entity?.AccountCurrency; }
			set
			{
				if(null != Entity)
				{
					OnAccountCurrencyChanging(ref value);
					if(!object.Equals(Entity.AccountCurrency, value))
					{
						Entity.AccountCurrency = value;
						AddConditionalIsDirty();
						OnAccountCurrencyChanged();
					}
					RaisePropertyChanged(() => AccountCurrency);
				}
			}
		}

		/// <summary>
		///	The AccountAmount property<br />
		///
		/// </summary>
		public decimal? AccountAmount 
		{
			get { return Entity?.AccountAmount; }
			set
			{
				if(null != Entity)
				{
					OnAccountAmountChanging(ref value);
					// Boxed decimals compare by value, so 1.0 and 1.00 count as equal. Changing
					// only the scale leaves the entity's stored value and dirty state untouched.
					if(!object.Equals(Entity.AccountAmount, value))
					{
						Entity.AccountAmount = value;
						AddConditionalIsDirty();
						OnAccountAmountChanged();
					}
					RaisePropertyChanged(() => AccountAmount);
				}
			}
		}

		/// <summary>
		///	The CreditAmount property<br />
		///
		/// </summary>
		public decimal? CreditAmount 
		{
			get { return Entity?.CreditAmount; }
			set
			{
				if(null != Entity)
				{
					OnCreditAmountChanging(ref value);
					if(!object.Equals(Entity.CreditAmount, value))
					{
						Entity.CreditAmount = value;
						AddConditionalIsDirty();
						OnCreditAmountChanged();
					}
					RaisePropertyChanged(() => CreditAmount);
				}
			}
		}

		/// <summary>
		///	The DebitAmount property<br />
		///
		/// </summary>
		public decimal? DebitAmount 
		{
			get { return Entity?.DebitAmount; }
			set
			{
				if(null != Entity)
				{
					OnDebitAmountChanging(ref value);
					if(!object.Equals(Entity.DebitAmount, value))
					{
						Entity.DebitAmount = value;
						AddConditionalIsDirty();
						OnDebitAmountChanged();
					}
					RaisePropertyChanged(() => DebitAmount);
				}
			}
		}

		/// <summary>
		///	The InputCurrency property<br />
		///
		/// </summary>
		public string InputCurrency 
		{
			get { return Entity?.InputCurrency; }
			set
			{
				if(null != Entity)
				{
					OnInputCurrencyChanging(ref value);
					if(!object.Equals(Entity.InputCurrency, value))
					{
						Entity.InputCurrency = value;
						AddConditionalIsDirty();
						OnInputCurrencyChanged();
					}
					RaisePropertyChanged(() => InputCurrency);
				}
			}
		}

		/// <summary>
		///	The InputAmount property<br />
		///
		/// </summary>
		public decimal? InputAmount 
		{
			get { return Entity?.InputAmount; }
			set
			{
				if(null != Entity)
				{
					OnInputAmountChanging(ref value);
					if(!object.Equals(Entity.InputAmount, value))
					{
						Entity.InputAmount = value;
						AddConditionalIsDirty();
						OnInputAmountChanged();
					}
					RaisePropertyChanged(() => InputAmount);
				}
			}
		}

		/// <summary>
		///	The ExRateInputToAmount property<br />
		///
		/// </summary>
		public decimal? ExRateInputToAmount 
		{
			get { return Entity?.ExRateInputToAmount; }
			set
			{
				if(null != Entity)
				{
					OnExRateInputToAmountChanging(ref value);
					if(!object.Equals(Entity.ExRateInputToAmount, value))
					{
						Entity.ExRateInputToAmount = value;
						AddConditionalIsDirty();
						OnExRateInputToAmountChanged();
					}
					RaisePropertyChanged(() => ExRateInputToAmount);
				}
			}
		}

		/// <summary>
		/// Read-only summary, built on each read from InputCurrency, InputAmount, AccountCurrency
		/// and ExRateInputToAmount. Nothing is stored in the entity for it.
		/// </summary>
		public string Currency 
		{
			get
			{
				// A non-blank InputCurrency gives the converted form. Math.Round uses banker's
				// rounding and does not pad decimals, and Convert.ToString formats with the
				// current culture. For example, InputCurrency "USD", InputAmount 12.345,
				// AccountCurrency "EUR" and rate 0.9 give "USD 12.34 @ EUR 0.9", with a decimal
				// comma under some cultures.
				if(!String.IsNullOrWhiteSpace(InputCurrency))
				{
					// A null amount or rate concatenates as empty but keeps its surrounding
					// spaces, giving "USD  @ EUR " when both are missing.
					return InputCurrency + " " + (InputAmount.HasValue ? Convert.ToString(Math.Round(InputAmount.Value,2)) : null) + " @ " + AccountCurrency + " " +(ExRateInputToAmount.HasValue ? Convert.ToString(Math.Round(ExRateInputToAmount.Value,2)) : null);
				}
				else
				{
					// Without an input currency, only AccountCurrency and the rounded InputAmount
					// are shown. For example, "EUR" and 5.678 give "EUR 5.68", and a null amount
					// gives "EUR ".
					return AccountCurrency + " " + (InputAmount.HasValue ? Convert.ToString(Math.Round(InputAmount.Value,2)) : null);
				}
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public OBCrewTransactionExtraDetailsViewModel(OBCrewTransactionExtraDetails entity, INavigationContext context)
			: base(entity, context, /* isStartInEditMode= */ true, /* isStartMarkingDirty= */ true)
		{
			// Starts in edit mode, unlike the other constructors that take a context.
			OnInitialised();
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public OBCrewTransactionExtraDetailsViewModel(OBCrewTransactionExtraDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, /* isStartInEditMode= */ false, isStartMarkingDirty, /* isUpdatable= */ true)
		{
			// isStartMarkingDirty is passed through, and the entity is wrapped outside edit mode.
			OnInitialised();
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public OBCrewTransactionExtraDetailsViewModel(INavigationContext context)
			: base(new OBCrewTransactionExtraDetails (), context, /* isStartInEditMode= */ false, /* isStartMarkingDirty= */ true)
		{
			// Only this constructor creates its own entity, so only it runs OnCreated, and it does
			// so before OnInitialised.
			OnCreated();
			OnInitialised();
		}
		
		/// <summary>
		/// Parameterless Constructor
		/// </summary>
		public OBCrewTransactionExtraDetailsViewModel() : base()
		{
		}
		
		#endregion
		
		#region Event Handlers
		/// <summary>
		/// Runs at the end of every constructor except the parameterless one. It is empty.
		/// </summary>
		private void OnInitialised()
		{
		}
		/// <summary>
		/// Runs only for a freshly created entity. The parameterless constructor calls neither
		/// hook.
		/// </summary>
		private void OnCreated()
		{
		}
		/// <summary>
		/// This method will be called after ExRateInputToAmount has been successfully set.
		/// </summary>
		private void OnExRateInputToAmountChanged()
		{
		}
		/// <summary>
		/// This method will be called when ExRateInputToAmount is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnExRateInputToAmountChanging(ref decimal? value)
		{
		}
		/// <summary>
		/// This method will be called after InputAmount has been successfully set.
		/// </summary>
		private void OnInputAmountChanged()
		{
		}
		/// <summary>
		/// This method will be called when InputAmount is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnInputAmountChanging(ref decimal? value)
		{
		}
		/// <summary>
		/// This method will be called after InputCurrency has been successfully set.
		/// </summary>
		private void OnInputCurrencyChanged()
		{
		}
		/// <summary>
		/// This method will be called when InputCurrency is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnInputCurrencyChanging(ref string value)
		{
		}
		/// <summary>
		/// This method will be called after DebitAmount has been successfully set.
		/// </summary>
		private void OnDebitAmountChanged()
		{
		}
		/// <summary>
		/// This method will be called when DebitAmount is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnDebitAmountChanging(ref decimal? value)
		{
		}
		/// <summary>
		/// This method will be called after CreditAmount has been successfully set.
		/// </summary>
		private void OnCreditAmountChanged()
		{
		}
		/// <summary>
		/// This method will be called when CreditAmount is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnCreditAmountChanging(ref decimal? value)
		{
		}
		/// <summary>
		/// This method will be called after AccountAmount has been successfully set.
		/// </summary>
		private void OnAccountAmountChanged()
		{
		}
		/// <summary>
		/// This method will be called when AccountAmount is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnAccountAmountChanging(ref decimal? value)
		{
		}
		/// <summary>
		/// This method will be called after AccountCurrency has been successfully set.
		/// </summary>
		private void OnAccountCurrencyChanged()
		{
		}
		/// <summary>
		/// This method will be called when AccountCurrency is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnAccountCurrencyChanging(ref string value)
		{
		}
		/// <summary>
		/// This method will be called after TransactionDescription has been successfully set.
		/// </summary>
		private void OnTransactionDescriptionChanged()
		{
		}
		/// <summary>
		/// This method will be called when TransactionDescription is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnTransactionDescriptionChanging(ref string value)
		{
		}
		/// <summary>
		/// This method will be called after PortDescription has been successfully set.
		/// </summary>
		private void OnPortDescriptionChanged()
		{
		}
		/// <summary>
		/// This method will be called when PortDescription is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnPortDescriptionChanging(ref string value)
		{
		}
		/// <summary>
		/// This method will be called after TransactionDate has been successfully set.
		/// </summary>
		private void OnTransactionDateChanged()
		{
		}
		/// <summary>
		/// This method will be called when TransactionDate is being set.
		/// This method can be used to validate the value.
		/// </summary>
		private void OnTransactionDateChanging(ref DateTime? value)
		{
		}
		
		#endregion
	}
}
