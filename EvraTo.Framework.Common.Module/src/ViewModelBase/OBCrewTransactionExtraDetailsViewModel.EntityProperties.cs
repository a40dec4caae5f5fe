namespace EvraTo.Framework.Common.Module.ViewModelBase
{
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.CrewOnBoard;

	/// <summary>
	///	View model complementing the <see cref="OBCrewTransactionExtraDetails"/>
	/// </summary>
	public partial class OBCrewTransactionExtraDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<OBCrewTransactionExtraDetails>
	{

		#region Properties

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
