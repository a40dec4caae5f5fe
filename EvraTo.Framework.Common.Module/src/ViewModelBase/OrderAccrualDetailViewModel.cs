/*
 * Wraps an order accrual record so its goods/service, freight and packaging balances can be
 * edited, checked and saved. Every entity-backed property writes through to the wrapped entity,
 * marks the wrapper dirty only on a real change and then raises change notification. OnInitialised
 * seeds empty balances from the outstanding amounts, registers the justification rule and works
 * out the proposed total and whether a justification is needed. ExecuteSave sends the edited
 * balances to the purchasing service. When the service reports a proposed accrual, it also posts a
 * memo to the returned recipient so they can authorise it.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class OrderAccrualDetailViewModel : BaseEntityWrapper<OrderAccrualDetail>
	{

		/// <summary>
		/// Called from OnIsDirtyChanged so an owning view model can re-evaluate its commands; it
		/// may be left null.
		/// </summary>
		public Action RaiseParentCommandChanges;

		/// <summary>
		/// These three fields are not stored on the entity; only the justification leaves this
		/// class, through the save request.
		/// </summary>
		private string _justification;
		private decimal? _proposedTotalAmount;
		private bool _isJustificationRequired;

		/// <summary>
		/// Like every entity-backed property below, setting it does nothing when there is no
		/// entity, marks dirty only when the value differs, and still raises notification when it
		/// is equal.
		/// </summary>
		public string AccountingCompanyId
		{
			get { return base.Entity != null ? base.Entity.AccountingCompanyId : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.AccountingCompanyId, value))
					{
						base.Entity.AccountingCompanyId = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyId);
				}
			}
		}

		public string OrderNumber
		{
			get { return base.Entity != null ? base.Entity.OrderNumber : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.OrderNumber, value))
					{
						base.Entity.OrderNumber = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderNumber);
				}
			}
		}

		/// <summary>
		/// Unlike the plain properties, the three balance setters also call a partial hook, and
		/// only after a real change.
		/// </summary>
		public decimal FreightBalance
		{
			get { return base.Entity != null ? base.Entity.FreightBalance : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.FreightBalance, value))
					{
						base.Entity.FreightBalance = value;
						base.AddConditionalIsDirty();
						OnFreightBalanceChanged();
					}
					RaisePropertyChanged(() => FreightBalance);
				}
			}
		}

		public decimal GoodsServiceBalance
		{
			get { return base.Entity != null ? base.Entity.GoodsServiceBalance : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.GoodsServiceBalance, value))
					{
						base.Entity.GoodsServiceBalance = value;
						base.AddConditionalIsDirty();
						OnGoodsServiceBalanceChanged();
					}
					RaisePropertyChanged(() => GoodsServiceBalance);
				}
			}
		}

		public bool IsProposedAccrual
		{
			get { return base.Entity != null ? base.Entity.IsProposedAccrual : false; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsProposedAccrual, value))
					{
						base.Entity.IsProposedAccrual = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsProposedAccrual);
				}
			}
		}

		/// <summary>
		/// The outstanding amounts are the reference values the balances are compared against, and
		/// they read as 0 when there is no entity.
		/// </summary>
		public decimal OutstandingGoodsServiceAmount
		{
			get { return base.Entity != null ? base.Entity.OutstandingGoodsServiceAmount : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.OutstandingGoodsServiceAmount, value))
					{
						base.Entity.OutstandingGoodsServiceAmount = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OutstandingGoodsServiceAmount);
				}
			}
		}

		public decimal OutstandingFreightDeliveryAmount
		{
			get { return base.Entity != null ? base.Entity.OutstandingFreightDeliveryAmount : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.OutstandingFreightDeliveryAmount, value))
					{
						base.Entity.OutstandingFreightDeliveryAmount = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OutstandingFreightDeliveryAmount);
				}
			}
		}

		public string RecipientEmailAddress
		{
			get { return base.Entity != null ? base.Entity.RecipientEmailAddress : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.RecipientEmailAddress, value))
					{
						base.Entity.RecipientEmailAddress = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecipientEmailAddress);
				}
			}
		}

		public string RecipientUserId
		{
			get { return base.Entity != null ? base.Entity.RecipientUserId : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.RecipientUserId, value))
					{
						base.Entity.RecipientUserId = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecipientUserId);
				}
			}
		}

		public string RecipientUser
		{
			get { return base.Entity != null ? base.Entity.RecipientUser : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.RecipientUser, value))
					{
						base.Entity.RecipientUser = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecipientUser);
				}
			}
		}

		public bool IsTopLevelAuthorisationRequired
		{
			get { return base.Entity != null ? base.Entity.IsTopLevelAuthorisationRequired : false; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsTopLevelAuthorisationRequired, value))
					{
						base.Entity.IsTopLevelAuthorisationRequired = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsTopLevelAuthorisationRequired);
				}
			}
		}

		public decimal PackagingBalance
		{
			get { return base.Entity != null ? base.Entity.PackagingBalance : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.PackagingBalance, value))
					{
						base.Entity.PackagingBalance = value;
						base.AddConditionalIsDirty();
						OnPackagingBalanceChanged();
					}
					RaisePropertyChanged(() => PackagingBalance);
				}
			}
		}

		public decimal OutstandingPackagingAmount
		{
			get { return base.Entity != null ? base.Entity.OutstandingPackagingAmount : 0M; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.OutstandingPackagingAmount, value))
					{
						base.Entity.OutstandingPackagingAmount = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OutstandingPackagingAmount);
				}
			}
		}


		/// <summary>
		/// Goes through the balance setters, so seeding also marks the wrapper dirty. Example:
		/// outstanding goods 500 and balance 0 gives a balance of 500, while a balance of 120 is
		/// kept. An outstanding amount of zero or less never seeds.
		/// </summary>
		private void OnInitialised()
		{
			if (OutstandingGoodsServiceAmount > 0 && GoodsServiceBalance == 0)
			{
				GoodsServiceBalance = OutstandingGoodsServiceAmount;
			}
			if (OutstandingFreightDeliveryAmount > 0 && FreightBalance == 0)
			{
				FreightBalance = OutstandingFreightDeliveryAmount;
			}
			if (OutstandingPackagingAmount > 0 && PackagingBalance == 0)
			{
				PackagingBalance = OutstandingPackagingAmount;
			}
			// The rule is registered before the update, so the Validate calls triggered by the
			// update already include the justification check.
			CreateValidationRules();
			UpdateTotalProposedAmount();
		}

		public string Justification
		{
			get { return _justification; }
			set
			{
				Set(() => Justification, ref _justification, value, validate: true);
			}
		}

		/// <summary>
		/// Nullable in type but never null; with no entity it is 0.
		/// </summary>
		public decimal? TotalOutStandingAmount
		{
			get
			{
				return OutstandingGoodsServiceAmount + OutstandingFreightDeliveryAmount + OutstandingPackagingAmount;
			}
		}

		/// <summary>
		/// Filled in by UpdateTotalProposedAmount; setting it re-runs validation when the value
		/// changes.
		/// </summary>
		public decimal? ProposedTotalAmount
		{
			get { return _proposedTotalAmount; }
			set { Set(() => ProposedTotalAmount, ref _proposedTotalAmount, value, validate: true); }
		}

		public bool IsJustificationRequired
		{
			get { return _isJustificationRequired; }
			set { Set(() => IsJustificationRequired, ref _isJustificationRequired, value, validate: true); }
		}

		/// <summary>
		/// Sets the field; when the value changed and <paramref name="validate"/> is set, the rules
		/// run again so the accrual's errors follow the edit.
		/// </summary>
		private bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue, bool validate)
		{
			// MvvmLight's Set returns false when the value is equal, so unchanged values skip
			// validation.
			if (!Set(propertyExpression, ref field, newValue))
			{
				return false;
			}

			if (validate)
			{
				Validate();
			}

			return true;
		}

		/// <summary>
		/// Example: outstanding goods 500, freight 50 and packaging 0 with balances of 600, 50 and
		/// 0 gives a total of 650. A justification is then required because 600 is more than 500.
		/// Balances at or below the outstanding amounts need none.
		/// </summary>
		private void UpdateTotalProposedAmount()
		{
			ProposedTotalAmount = GoodsServiceBalance + FreightBalance + PackagingBalance;
			IsJustificationRequired = (GoodsServiceBalance > OutstandingGoodsServiceAmount || FreightBalance > OutstandingFreightDeliveryAmount) || PackagingBalance > OutstandingPackagingAmount;
			// Re-raises Justification so bindings refresh its error state after the requirement
			// may have flipped.
			RaisePropertyChanged(() => Justification);
			
		}

		private void CreateValidationRules() 
		{
			// The rule is keyed by the Justification property name. It returns a message only when
			// a justification is required and the text is null or whitespace; returning null means
			// valid.
			ValidationRules.Add(ObservableObject.GetPropertyName(() => Justification), () => 
			{
				if (IsJustificationRequired && string.IsNullOrWhiteSpace(Justification))
				{
					return "Justification is mandatory.";
				}
				return null;
			});
		}

		protected override void OnIsDirtyChanged() 
		{
			RaiseParentCommandChanges?.Invoke();
		}

		/// <summary>
		/// A null entity falls through to the awaiting-authorisation message.
		/// </summary>
		protected override string GetSuccessSaveMessage(OrderAccrualDetail entity)
		{
			if (entity != null && !entity.IsProposedAccrual)
			{
				return "Accruals updated successfully.";
			}
			return "Accruals saved, awaiting authorisation.";
		}

		/// <summary>
		/// The request is built from the wrapper's current values, not from the entity argument.
		/// Recipient and flag fields are not sent.
		/// </summary>
		protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<OrderAccrualDetail>> ExecuteSave(OrderAccrualDetail entity, CancellationToken token) 
		{
			var accrualDetails = new ChangeAccrualRequest();
			accrualDetails.GoodsServiceBalance = GoodsServiceBalance;
			accrualDetails.FreightBalance = FreightBalance;
			accrualDetails.AccountingCompanyId = AccountingCompanyId;
			accrualDetails.OrderNumber = OrderNumber;
			accrualDetails.Justification = Justification;
			accrualDetails.PackagingBalance = PackagingBalance;

			OrderAccrualDetail result = null;
			// A null entity skips the service call entirely, so the method returns null.
			if (entity != null)
			{
				try
				{
					// If the call is cancelled, the exception is swallowed and result stays null,
					// which makes the method return null.
					result = await this.VMService.DataService.PurchasingDataserviceAPI.ChangeAccruals(accrualDetails, token);
				}
				catch (System.OperationCanceledException x) {}

				// Only proposed accruals need authorisation, so only they lead to a memo.
				if (result != null && result.IsProposedAccrual)
				{
					if (!string.IsNullOrWhiteSpace(result.RecipientUserId))
					{
						// The memo carries the justification text so the recipient sees why the
						// balance change is being asked for.
						var memo = new OrderNoteDetails();
						memo.CoyId = AccountingCompanyId;
						memo.OrdOrderNo = OrderNumber;
						memo.OntId = OrderMemoType.Memo.GetKeyValue();
						memo.MorTitle = OrderMemoTitle.ProposedAccruals.GetDescription();
						memo.MorMessage = "An accrual balance modification has been requested. Kindly provide your authorisation to update the balance.\nJustification:\n" + Justification;
						memo.MorTo = result.RecipientUser;
						memo.MorToUserId = result.RecipientUserId;

						// With no email address the memo is still saved, just without email
						// parameters, after the user is alerted.
						MemoEmailParameters emailParameter = null;
						if (!string.IsNullOrWhiteSpace(result.RecipientEmailAddress))
						{
							emailParameter = new MemoEmailParameters();
							emailParameter.Recipients = new List<string>();
							emailParameter.Recipients.Add(result.RecipientEmailAddress);
						}
						else
						{
							this.VMService.DialogService.Alert("Recipient's email address not found.");
						}
						memo.EmailParameters = emailParameter;
						// Asks the service to return the saved note; the returned memo is then
						// discarded.
						memo.RefetchAfterSave = true;
						try
						{
							var resultMemo = await this.VMService.DataService.PurchasingDataserviceAPI.SaveMemoOrderNote(memo, token);
						}
						catch (System.OperationCanceledException x) {}
					}
					else if (!result.IsTopLevelAuthorisationRequired)
					{
						// There is no alert when top-level authorisation is required, so that case
						// saves without a memo and without a message.
						this.VMService.DialogService.Alert("Recipient details not found.");
					}
				}
				
			}
			
			// Success depends only on the accrual call; a skipped or cancelled memo save does not
			// change it.
			if (result != null)
			{
				return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<OrderAccrualDetail>() {
					OperationSuccess = true,
					Result = result
				};
			}

			return null;
		}
		partial void OnFreightBalanceChanged();
		partial void OnGoodsServiceBalanceChanged();
		partial void OnPackagingBalanceChanged();
	}
}
