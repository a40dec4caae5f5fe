/*
 * Manages one editable line of a temporary vessel sales invoice on top of the base detail view
 * model, adjusting its entity and wiring an account lookup, auxiliary lookups, validations and
 * amount calculations. The constructor fills defaults from a parameter object, negates amounts for
 * reverse invoices, binds the account lookup and registers validations while _isLoaded is set.
 * Picking an account sets the line currency, fetches the account's auxiliary flags, recounts the
 * required auxiliaries (which creates or drops the auxiliary lookups) and records whether any are
 * missing in the entity's attribute bits. Quantity, rate and discount hooks rebuild the subtotal
 * and line total, and total or currency changes fetch rates and convert the total into USD, EUR,
 * header, base and local amounts. The header-currency amount then drives tax percentage and tax
 * amount, which report back through the tax callback; Cleanup releases the child view models and
 * the cached rates.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using VessInvoiceHeaderTemporaryMainTypes = EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
	public class VesselInvoiceDetailTemporaryMainWrapperViewModel : VessInvoiceDetailTemporaryViewModel
	{
		#region Variables.

		/// <summary>
		/// Set to true at the start of the constructor and back to false once BindLookControls and
		/// AddValidations return. An account selection handled inside that window takes the branch
		/// of GetAuxiliaryFlag that rebuilds the flags from the entity's stored auxiliary codes
		/// rather than the plain fetch branch.
		/// </summary>
		private bool _isLoaded;
		/// <summary>
		/// Cache of currency rates that grows across GetCurrencyRate calls; only currencies not
		/// already cached are requested again, and Cleanup empties it.
		/// </summary>
		private List<CurrencyHistoryDetail> _rateEntityList;
		private string _chartHeaderId;
		private string _coyId;
		/// <summary>
		/// Account and auxiliary holder handed to each new AuxiliaryLookupsViewModel. Its AccountId
		/// follows the chosen account, and CheckAccountFlagCount seeds its vessel and group ids
		/// when they are empty.
		/// </summary>
		private GeneralLedgerVoucherAccount _accountEntity;
		private string _customerId;
		private string _customerAccountingCompanyId;
		/// <summary>
		/// Target currency for LineItemLocal in CalculateAmounts; filled from the constructor
		/// parameter and also added to the rate request in GetCurrencyRate.
		/// </summary>
		public string LocalCurrency;
		/// <summary>
		/// Called from AfterTaxAmountChanged only when a tax amount and a non-zero header-currency
		/// amount exist; replaced by AddTaxAction and cleared in Cleanup.
		/// </summary>
		private Action _onTaxUpdated;
		private decimal? _subTotal;
		private bool _isAuxMissing;
		private string _baseCurrency;
		private bool _isCurrencyReadOnly;
		private int _auxiliaryCount;
		private ChartDetailAccountLookupControlViewModel _accountLookup;
		private string _headerCurrency;
		private AuxiliaryLookupsViewModel _auxiliaryLookups;
		private ApplicableAccountAuxiliariesViewModel _accountFlag;
		private bool _isAuxiliaryVisible;
		private UnitOfMeasureMain _selectedUnitOfMeasure;
		private TaxCodeAndRateViewModel _selectedTaxCode;
		private bool _isMasterInvoice;
		private RelayCommand _getAuxiliariesCommand;
		private RelayCommand _clearCommand;
		#endregion End Variables.

		#region Properties.

		/// <summary>
		/// Holds quantity times rate minus the discount, written by the two discount hooks and then
		/// copied into LineItemTotal by CalculateLineItemTotal.
		/// </summary>
		public decimal? SubTotal
		{
			get
			{
				return _subTotal;
			}
			set
			{
				Set<decimal?>(() => SubTotal, ref _subTotal, value);
			}
		}

		public bool IsAuxMissing
		{
			get
			{
				return _isAuxMissing;
			}
			set
			{
				Set<bool>(() => IsAuxMissing, ref _isAuxMissing, value);
			}
		}

		public string BaseCurrency
		{
			get
			{
				return _baseCurrency;
			}
			set
			{
				Set<string>(() => BaseCurrency, ref _baseCurrency, value);
			}
		}
		public bool IsCurrencyReadOnly
		{
			get
			{
				return _isCurrencyReadOnly;
			}
			set
			{
				Set<bool>(() => IsCurrencyReadOnly, ref _isCurrencyReadOnly, value);
			}
		}

		public int AuxiliaryCount
		{
			get
			{
				return _auxiliaryCount;
			}
			set
			{
				Set<int>(() => AuxiliaryCount, ref _auxiliaryCount, value);
			}
		}
		public EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel AccountLookup
		{
			get
			{
				return _accountLookup;
			}
			set
			{
				Set<ChartDetailAccountLookupControlViewModel>(() => AccountLookup, ref _accountLookup, value);
			}
		}

		public string HeaderCurrency
		{
			get
			{
				return _headerCurrency;
			}
			set
			{
				Set<string>(() => HeaderCurrency, ref _headerCurrency, value);
			}
		}

		public EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls.AuxiliaryLookupsViewModel AuxiliaryLookups
		{
			get
			{
				return _auxiliaryLookups;
			}
			set
			{
				Set<AuxiliaryLookupsViewModel>(() => AuxiliaryLookups, ref _auxiliaryLookups, value);
			}
		}
		/// <summary>
		/// Recounts the auxiliaries before checking for missing ones. The order matters because the
		/// recount may rebuild AuxiliaryLookups through IsAuxiliaryVisible, and CheckForAuxMissing
		/// queries those lookups.
		/// </summary>
		public ApplicableAccountAuxiliariesViewModel AccountFlag
		{
			get
			{
				return _accountFlag;
			}
			set
			{
				Set<ApplicableAccountAuxiliariesViewModel>(() => AccountFlag, ref _accountFlag, value);
				CheckAccountFlagCount();
				CheckForAuxMissing();
			}
		}

		/// <summary>
		/// Replaced with a new list on each CheckAccountFlagCount run and filled with the
		/// descriptions of every auxiliary the account flags as applicable.
		/// </summary>
		public List<string> AvailableAuxiliary { get; set; }

		/// <summary>
		/// The rebuild below is not tied to Set reporting a change, so setting true again still
		/// cleans up the existing lookups and creates fresh ones. Setting false cleans them up and
		/// drops them.
		/// </summary>
		public bool IsAuxiliaryVisible
		{
			get
			{
				return _isAuxiliaryVisible;
			}
			set
			{
				Set<bool>(() => IsAuxiliaryVisible, ref _isAuxiliaryVisible, value);
				if (value)
				{
					if (AuxiliaryLookups != null)
					{
						AuxiliaryLookups.Cleanup();
					}
					// The new lookups share _accountEntity and the current flags, and report each
					// selection back through OnChangeOfAuxiliarySelectedItem.
					AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, _accountEntity, _accountFlag,
						NavigationContext, OnChangeOfAuxiliarySelectedItem, "Aux Codes", false);
				}
				else
				{
					if (AuxiliaryLookups != null)
					{
						AuxiliaryLookups.Cleanup();
						AuxiliaryLookups = null;
					}
				}
			}
		}
		public UnitOfMeasureMain SelectedUnitOfMeasure
		{
			get
			{
				return _selectedUnitOfMeasure;
			}
			set
			{
				// LineItemUom is copied only when the selection actually changes; a null selection
				// clears it.
				if (Set<UnitOfMeasureMain>(() => SelectedUnitOfMeasure, ref _selectedUnitOfMeasure, value))
				{
					LineItemUom = SelectedUnitOfMeasure != null ? SelectedUnitOfMeasure.UnitOfMeasureDesciption : null;
				}
			}
		}

		public TaxCodeAndRateViewModel SelectedTaxCode
		{
			get
			{
				return _selectedTaxCode;
			}
			set
			{
				// The chosen tax code's id is mirrored into the entity's TaxCode, and a null
				// selection clears TaxCode.
				Set<TaxCodeAndRateViewModel>(() => SelectedTaxCode, ref _selectedTaxCode, value);
				if (SelectedTaxCode != null)
				{
					TaxCode = SelectedTaxCode.TaxCodeId;
				}
				else
				{
					TaxCode = null;
				}
			}
		}

		/// <summary>
		/// Read-only view of the base class's IsMarkDirty flag.
		/// </summary>
		public bool IsMarkDirtySet
		{
			get
			{
				return IsMarkDirty;
			}
		}

		/// <summary>
		/// Created lazily on first read; Cleanup drops it so a later read builds a new command.
		/// </summary>
		public RelayCommand GetAuxiliariesCommand
		{
			get
			{
				if (_getAuxiliariesCommand == null)
					_getAuxiliariesCommand = new RelayCommand(GetAuxiliaryDetails);
				return _getAuxiliariesCommand;
			}
		}

		/// <summary>
		/// Created lazily on first read and bound to ClearTax; Cleanup drops it.
		/// </summary>
		public RelayCommand ClearCommand
		{
			get
			{
				if (_clearCommand == null)
					_clearCommand = new RelayCommand(ClearTax);
				return _clearCommand;
			}
		}

		#endregion End Properties.

		#region Constructor & Destructor.
		/// <summary>
		/// Attribute definitions used by CheckForAuxMissing; when this is null or empty, no
		/// missing-auxiliary bit is written.
		/// </summary>
		public List<TableAttribute> InvoiceDetailAttributesList = null;
		public VesselInvoiceDetailTemporaryMainWrapperViewModel(VesselInvoiceDetailTemporaryMainWrapperParameters parameter)
			: base(parameter.Entity, parameter.Context, parameter.IsStartMarkDirty)
		{
			_isMasterInvoice = parameter.IsMasterInvoice;
			_isLoaded = true;
			LocalCurrency = parameter.LocalCurrency;
			// An existing line date is kept. Otherwise the invoice date is used, and failing that
			// today's date at midnight (a line created at 15:40 gets today 00:00).
			base.Entity.LineItemDate = base.Entity.LineItemDate == null ? parameter.InvoiceDate.HasValue ?
					parameter.InvoiceDate.Value : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) : base.Entity.LineItemDate.Value;

			_customerId = parameter.CustomerCompanyId;
			_customerAccountingCompanyId = parameter.CustomerCoyId;
			// Created before the entity check so _accountEntity and its Auxiliary are non-null
			// whether or not an entity was passed, until Cleanup nulls them.
			_accountEntity = new GeneralLedgerVoucherAccount();
			_accountEntity.Auxiliary = new AuxiliaryDetail();

			if (parameter.Entity != null)
			{
				_accountEntity.AccountId = parameter.Entity.AccountId;
				_accountEntity.Auxiliary = SetAuxiliaryDetails(parameter.Entity);
				// A reverse invoice negates each amount field while nulls stay null, so a rate of
				// 12.5 becomes -12.5. Quantity is left as is, which makes the quantity-times-rate
				// subtotal negative.
				if (parameter.IsReverseInvoice)
				{
					base.Entity.LineItemRate = base.Entity.LineItemRate == null ? null : -base.Entity.LineItemRate;
					base.Entity.LineItemBase = base.Entity.LineItemBase == null ? null : -base.Entity.LineItemBase;
					base.Entity.LineItemEur = base.Entity.LineItemEur == null ? null : -base.Entity.LineItemEur;
					base.Entity.LineItemHcur = base.Entity.LineItemHcur == null ? null : -base.Entity.LineItemHcur;
					base.Entity.LineItemLocal = base.Entity.LineItemLocal == null ? null : -base.Entity.LineItemLocal;
					base.Entity.LineItemTotal = base.Entity.LineItemTotal == null ? null : -base.Entity.LineItemTotal;
					base.Entity.LineItemUsd = base.Entity.LineItemUsd == null ? null : -base.Entity.LineItemUsd;
					base.Entity.DiscountAmount = base.Entity.DiscountAmount == null ? null : -base.Entity.DiscountAmount;
					base.Entity.TaxAmount = base.Entity.TaxAmount == null ? null : -base.Entity.TaxAmount;
				}
			}
			InvoiceDetailAttributesList = parameter.InvoiceDetailAttributesList;
			IsTaxLine = parameter.IsTaxLine;
			_baseCurrency = parameter.BaseCurrency;
			_headerCurrency = parameter.HeaderCurrency;
			_chartHeaderId = parameter.ChartHeaderId;
			_coyId = parameter.CoyId;
			// BindLookControls reads _chartHeaderId and IsTaxLine, so both must already be
			// assigned above. It runs async void, so work after its first await can finish after
			// the constructor returns, when _isLoaded is already false.
			BindLookControls();
			AddValidations();
			_isLoaded = false;
			// A tax line never lets the user edit the currency.
			IsCurrencyReadOnly = IsCurrencyReadOnly || IsTaxLine;
			_onTaxUpdated = parameter.OntaxUpdated;

			// A null quantity converts to 0. Quantity 3 at rate 20 gives a maximum discount of 60,
			// and a null rate leaves the maximum null.
			Decimal qty = Convert.ToDecimal(LineItemQty);
			decimal? rate = LineItemRate;
			MaxDiscountAmount = rate == null ? null : qty * (decimal)rate;
			IsLineTotalNeg = (LineItemTotal < 0);

			// Derives the stored tax percentage from the reloaded tax amount and header-currency
			// amount, and fires the tax callback when both are usable.
			AfterTaxAmountChanged();
		}

		/// <summary>
		/// The new ids are used by the next auxiliary-flag request sent from GetAuxiliaryFlag.
		/// </summary>
		public void SetCustomerDetails(string customerId, string customerAccountingCompanyId)
		{
			_customerId = customerId;
			_customerAccountingCompanyId = customerAccountingCompanyId;
		}

		/// <summary>
		/// Copies only the non-empty auxiliary codes from the stored line; empty ones stay unset on
		/// the new AuxiliaryDetail.
		/// </summary>
		private AuxiliaryDetail SetAuxiliaryDetails(VessInvoiceHeaderTemporaryMainTypes.VessInvoiceDetailTemporary invoiceDetail)
		{
			AuxiliaryDetail auxiliaryDetail = new AuxiliaryDetail();
			if (!string.IsNullOrEmpty(invoiceDetail.IndAuxVessel))
			{
				auxiliaryDetail.VesselManagementId = invoiceDetail.IndAuxVessel;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndAuxGen1))
			{
				auxiliaryDetail.General1Id = invoiceDetail.IndAuxGen1;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndClaims))
			{
				auxiliaryDetail.ClaimsId = invoiceDetail.IndClaims;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndAuxGen3))
			{
				auxiliaryDetail.General3Id = invoiceDetail.IndAuxGen3;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndSeasonal))
			{
				auxiliaryDetail.SeasonalId = invoiceDetail.IndSeasonal;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndNationality))
			{
				auxiliaryDetail.NationalityId = invoiceDetail.IndNationality;
			}
			if (!string.IsNullOrEmpty(invoiceDetail.IndRank))
			{
				auxiliaryDetail.CrewRankId = invoiceDetail.IndRank;
			}
			return auxiliaryDetail;
		}

		public VesselInvoiceDetailTemporaryMainWrapperViewModel() : base() { }
		#endregion End Constructor & Destructor.

		#region Methods.

		/// <summary>
		/// Writes the field directly and raises the change itself, so the notification goes out
		/// even when the value is unchanged.
		/// </summary>
		public void SetAuxMissingAttributeValue(bool value)
		{
			_isAuxMissing = value;
			RaisePropertyChanged(() => IsAuxMissing);
		}
		/// <summary>
		/// Async void command handler that does nothing unless a chart, an account holder, at least
		/// one required auxiliary and existing lookups are all present.
		/// </summary>
		private async void GetAuxiliaryDetails()
		{
			// Call only when all the required values are present.
			if (!string.IsNullOrEmpty(_chartHeaderId) && _accountEntity != null && AuxiliaryCount > 0 && _auxiliaryLookups != null)
			{
				await AuxiliaryLookups.GetAuxiliaries();
			}
		}

		/// <summary>
		/// Cleans up the selected tax code before clearing it; the setter then also clears TaxCode.
		/// </summary>
		public void ClearTax()
		{
			if (SelectedTaxCode != null)
			{
				SelectedTaxCode.Cleanup();
				SelectedTaxCode = null;
			}
		}


		/// <summary>
		/// Does nothing when no auxiliary lookups exist, that is, when the account needs no
		/// auxiliaries.
		/// </summary>
		public void RestoreAuxiliary()
		{
			if (_auxiliaryLookups != null)
			{
				_auxiliaryLookups.RestoreAuxiliary();
			}
		}

		/// <summary>
		/// Branches on the type carried by selectedAux, not the auxType argument. Vessel, general,
		/// claims and seasonal store the short code, while nationality and rank store the
		/// identifier; each value goes both to the line and to the lookups' shared auxiliary
		/// detail, and other types change nothing.
		/// </summary>
		private void OnChangeOfAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper selectedAux)
		{
			if (selectedAux != null)
			{
				switch (selectedAux.AuxType)
				{
					case Auxiliary.V:
						IndAuxVessel = selectedAux.Entity.ShortCode;
						AuxiliaryLookups.Entity.Auxiliary.VesselManagementId = selectedAux.Entity.ShortCode;
						break;
					case Auxiliary.G1:
						IndAuxGen1 = selectedAux.Entity.ShortCode;
						AuxiliaryLookups.Entity.Auxiliary.General1Id = selectedAux.Entity.ShortCode;
						break;
					case Auxiliary.K:
						IndClaims = selectedAux.Entity.ShortCode;
						AuxiliaryLookups.Entity.Auxiliary.ClaimsId = selectedAux.Entity.ShortCode;
						break;
					case Auxiliary.G3:
						IndAuxGen3 = selectedAux.Entity.ShortCode;
						AuxiliaryLookups.Entity.Auxiliary.General3Id = selectedAux.Entity.ShortCode;
						break;
					case Auxiliary.S:
						IndSeasonal = selectedAux.Entity.ShortCode;
						AuxiliaryLookups.Entity.Auxiliary.SeasonalId = selectedAux.Entity.ShortCode;
						break;
					case Auxiliary.N:
						IndNationality = selectedAux.Entity.Identifier;
						AuxiliaryLookups.Entity.Auxiliary.NationalityId = selectedAux.Entity.Identifier;
						break;
					case Auxiliary.C:
						IndRank = selectedAux.Entity.Identifier;
						AuxiliaryLookups.Entity.Auxiliary.CrewRankId = selectedAux.Entity.Identifier;
						break;
				}
			}
			else
			{
				// With no selection, every line code is re-read from its lookup's current
				// selection, and any lookup without a selection yields null.
				IndAuxVessel = (AuxiliaryLookups != null && AuxiliaryLookups.VesselLookup != null
						&& AuxiliaryLookups.VesselLookup.SelectedItem != null) ? AuxiliaryLookups.VesselLookup.SelectedItem.Entity.ShortCode : null;
				IndAuxGen1 = (AuxiliaryLookups != null && AuxiliaryLookups.General1Lookup != null
					&& AuxiliaryLookups.General1Lookup.SelectedItem != null) ? AuxiliaryLookups.General1Lookup.SelectedItem.Entity.ShortCode : null;
				IndClaims = (AuxiliaryLookups != null && AuxiliaryLookups.InsuranceClaimsLookup != null
					&& AuxiliaryLookups.InsuranceClaimsLookup.SelectedItem != null) ? AuxiliaryLookups.InsuranceClaimsLookup.SelectedItem.Entity.ShortCode : null;
				IndAuxGen3 = (AuxiliaryLookups != null && AuxiliaryLookups.General3Lookup != null
					&& AuxiliaryLookups.General3Lookup.SelectedItem != null) ? AuxiliaryLookups.General3Lookup.SelectedItem.Entity.ShortCode : null;
				IndSeasonal = (AuxiliaryLookups != null && AuxiliaryLookups.SeasonalLookup != null
					&& AuxiliaryLookups.SeasonalLookup.SelectedItem != null) ? AuxiliaryLookups.SeasonalLookup.SelectedItem.Entity.ShortCode : null;
				IndNationality = (AuxiliaryLookups != null && AuxiliaryLookups.NationalityLookup != null
					&& AuxiliaryLookups.NationalityLookup.SelectedItem != null) ? AuxiliaryLookups.NationalityLookup.SelectedItem.Entity.ShortCode : null;
				IndRank = (AuxiliaryLookups != null && AuxiliaryLookups.RankLookup != null
					&& AuxiliaryLookups.RankLookup.SelectedItem != null) ? AuxiliaryLookups.RankLookup.SelectedItem.Entity.ShortCode : null;
			}
			// Check for aux missing.
			CheckForAuxMissing();
		}

		/// <summary>
		/// Gets auxiliary flag for the account.
		/// </summary>
		/// <returns></returns>
		private async Task GetAuxiliaryFlag()
		{
			// During construction the flags are rebuilt from the codes already stored on the line
			// and checked at once. Otherwise the flags are fetched, wrapped into AccountFlag, and
			// the auxiliary lists are loaded afterwards.
			if (!_isLoaded)
			{
				// Get aux flag.
				try
				{
					// An empty AccountId skips the request, leaving AccountFlag as it was.
					if (!string.IsNullOrEmpty(AccountId))
					{
						AddIsBusy();
						AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
						auxRequest.AccountId = AccountId;
						auxRequest.AccountingCompanyId = _coyId;
						auxRequest.CustomerCompanyId = _customerId;
						auxRequest.CustomerAccountingCompanyId = _customerAccountingCompanyId;

						ApplicableAccountAuxiliaries accountFlagEntity = await VMService.DataService
							.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, CreateCurrentCancelationToken());
						if (accountFlagEntity != null)
						{
							// Assigning AccountFlag runs its setter, which recounts the
							// auxiliaries and may rebuild AuxiliaryLookups before the call below
							// loads them.
							AccountFlag = new ApplicableAccountAuxiliariesViewModel(accountFlagEntity, NavigationContext, false);
						}
					}
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (AuxiliaryLookups != null)
				{
					await AuxiliaryLookups.GetAuxiliaries();
				}
			}
			else
			{
				// Requires the account holder, its auxiliary detail and the entity; if any is
				// missing, no flags are set.
				if (_accountEntity != null && _accountEntity.Auxiliary != null && Entity != null)
				{
					AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
					auxRequest.AccountId = AccountId;
					auxRequest.AccountingCompanyId = _coyId;
					auxRequest.CustomerCompanyId = _customerId;
					auxRequest.CustomerAccountingCompanyId = _customerAccountingCompanyId;

					ApplicableAccountAuxiliaries accountFlagEntity = null;
					AddIsBusy();
					try
					{
						accountFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, CreateCurrentCancelationToken());
					}
					catch (OperationCanceledException)
					{
					}
					finally
					{
						RemoveIsBusy();
					}

					if (accountFlagEntity != null)
					{
						// Seeds the flags view model with the line's stored codes so the lookups
						// open with the existing selections.
						AuxiliaryDetailViewModel invAuxDetail = new AuxiliaryDetailViewModel(NavigationContext, false);
						invAuxDetail.VesselManagementId = Entity.IndAuxVessel;
						invAuxDetail.General3Id = Entity.IndAuxGen3;
						invAuxDetail.ClaimsId = Entity.IndClaims;
						invAuxDetail.SeasonalId = Entity.IndSeasonal;
						invAuxDetail.NationalityId = Entity.IndNationality;
						invAuxDetail.CrewRankId = Entity.IndRank;
						invAuxDetail.General1Id = Entity.IndAuxGen1;
						ApplicableAccountAuxiliariesViewModel retrievedAux = new ApplicableAccountAuxiliariesViewModel(invAuxDetail, NavigationContext, AccountingCompanyType.T);
						// Copies the fetched applicability flags onto the view model built from
						// the stored codes.
						retrievedAux.AuxVessel = accountFlagEntity.AuxVessel;
						retrievedAux.AuxGeneral3 = accountFlagEntity.AuxGeneral3;
						retrievedAux.AuxClaims = accountFlagEntity.AuxClaims;
						retrievedAux.AuxSeasonal = accountFlagEntity.AuxSeasonal;
						retrievedAux.AuxNationality = accountFlagEntity.AuxNationality;
						retrievedAux.AuxRank = accountFlagEntity.AuxRank;
						retrievedAux.AuxGeneral1 = accountFlagEntity.AuxGeneral1;
						AccountFlag = retrievedAux;

						// Check if auxiliary is missing.
						CheckAuxIsMissing(accountFlagEntity, invAuxDetail);
					}
				}
			}
		}

		// Check if any auxiliary missing.
		private void CheckAuxIsMissing(ApplicableAccountAuxiliaries retrievedAllAuxCount, AuxiliaryDetailViewModel invAuxiliaryDetail)
		{
			if (invAuxiliaryDetail != null && retrievedAllAuxCount != null)
			{
				SetAuxMissingAttributeValue((retrievedAllAuxCount.AuxClaims.Value && string.IsNullOrEmpty(invAuxiliaryDetail.ClaimsId))
					|| (retrievedAllAuxCount.AuxSeasonal.Value && string.IsNullOrEmpty(invAuxiliaryDetail.SeasonalId))
						|| (retrievedAllAuxCount.AuxNationality.Value && string.IsNullOrEmpty(invAuxiliaryDetail.NationalityId))
							|| (retrievedAllAuxCount.AuxRank.Value && string.IsNullOrEmpty(invAuxiliaryDetail.CrewRankId))
								|| (retrievedAllAuxCount.Vessel.Value && string.IsNullOrEmpty(invAuxiliaryDetail.VesselManagementId))
									|| (retrievedAllAuxCount.AuxGeneral1.Value && string.IsNullOrEmpty(invAuxiliaryDetail.General1Id))
										|| (retrievedAllAuxCount.AuxGeneral3.Value && string.IsNullOrEmpty(invAuxiliaryDetail.General3Id))
							);
			}
		}


		/// <summary>
		/// Calculates all currency fields.
		/// </summary>
		/// <param name="rateEntityList"></param>
		public void CalculateAmounts(List<CurrencyHistoryDetail> rateEntityList)
		{
			// A null or empty rate list changes nothing: no rounding, no conversion and no
			// notifications.
			if (rateEntityList != null && rateEntityList.Any())
			{

				// Rates are looked up per currency, and LocalCurrencyRate is the rate of the
				// line's own CurrencyId. Every conversion below is total × target rate / line
				// rate, so a total of 100 with a line rate of 2 and a target rate of 1 gives
				// 50.00.
				var USD = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).FirstOrDefault();
				var EUR = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR)).FirstOrDefault();
				var LocalCurrencyRate = rateEntityList.Where(x => x.CurId == base.CurrencyId).FirstOrDefault();
				var HeaderCurrecnyRate = rateEntityList.Where(x => x.CurId == _headerCurrency).FirstOrDefault();
				var BaseCurrencyRate = rateEntityList.Where(x => x.CurId == _baseCurrency).FirstOrDefault();
				var AppCurLocalRate = rateEntityList.Where(x => x.CurId == LocalCurrency).FirstOrDefault();

				// The line total is rounded to two places before it is used as the source of every
				// conversion.
				base.Entity.LineItemTotal = base.LineItemTotal == null ? null : Math.Round((decimal)base.LineItemTotal, 2);

				// A line already in the target currency copies the total; otherwise the amount is
				// converted only when both rates exist. When they don't, the previous value is
				// kept and then turned into zero by the rounding step if it was null.
				if (base.CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.USD))
				{
					base.Entity.LineItemUsd = LineItemTotal;
				}
				else if (USD != null && USD.CrhRate.HasValue && LocalCurrencyRate != null && LocalCurrencyRate.CrhRate.HasValue)
				{
					// Each rate is turned into a decimal by formatting it to a string and parsing
					// it back with a float number style.
					base.Entity.LineItemUsd = (LineItemTotal * decimal.Parse(USD.CrhRate.Value.ToString(), NumberStyles.Float)) /
										(decimal.Parse(LocalCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float));
				}

				if (base.CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR))
				{
					base.Entity.LineItemEur = LineItemTotal;
				}
				else if (EUR != null && EUR.CrhRate.HasValue && LocalCurrencyRate != null && LocalCurrencyRate.CrhRate.HasValue)
				{
					base.Entity.LineItemEur = LineItemTotal * decimal.Parse(EUR.CrhRate.Value.ToString(), NumberStyles.Float) /
										(decimal.Parse(LocalCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float));
				}

				if (base.CurrencyId == _headerCurrency)
				{
					base.Entity.LineItemHcur = LineItemTotal;
				}
				else if (HeaderCurrecnyRate != null && HeaderCurrecnyRate.CrhRate.HasValue && LocalCurrencyRate != null && LocalCurrencyRate.CrhRate.HasValue)
				{
					base.Entity.LineItemHcur = LineItemTotal * decimal.Parse(HeaderCurrecnyRate.CrhRate.Value.ToString(), NumberStyles.Float) / (decimal.Parse(LocalCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float));
				}

				if (base.CurrencyId == _baseCurrency)
				{
					base.Entity.LineItemBase = LineItemTotal;
				}
				else if (BaseCurrencyRate != null && BaseCurrencyRate.CrhRate.HasValue && LocalCurrencyRate != null && LocalCurrencyRate.CrhRate.HasValue)
				{
					base.Entity.LineItemBase = LineItemTotal * decimal.Parse(BaseCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float) / (decimal.Parse(LocalCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float));
				}

				// A line already in LocalCurrency keeps its current local amount instead of taking
				// the total.
				if (base.CurrencyId == LocalCurrency)
				{
					base.Entity.LineItemLocal = base.LineItemLocal;
				}
				else if (AppCurLocalRate != null && AppCurLocalRate.CrhRate.HasValue && LocalCurrencyRate != null && LocalCurrencyRate.CrhRate.HasValue)
				{
					base.Entity.LineItemLocal = LineItemTotal * decimal.Parse(AppCurLocalRate.CrhRate.Value.ToString(), NumberStyles.Float) / (decimal.Parse(LocalCurrencyRate.CrhRate.Value.ToString(), NumberStyles.Float));
				}

				// Any converted amount still null becomes zero, and the rest are rounded to two
				// places.
				base.Entity.LineItemHcur = base.Entity.LineItemHcur == null ? decimal.Zero : Math.Round((decimal)base.Entity.LineItemHcur, 2);
				base.Entity.LineItemUsd = base.Entity.LineItemUsd == null ? decimal.Zero : Math.Round((decimal)base.Entity.LineItemUsd, 2);
				base.Entity.LineItemEur = base.Entity.LineItemEur == null ? decimal.Zero : Math.Round((decimal)base.Entity.LineItemEur, 2);
				base.Entity.LineItemLocal = base.Entity.LineItemLocal == null ? decimal.Zero : Math.Round((decimal)base.Entity.LineItemLocal, 2);
				base.Entity.LineItemBase = base.Entity.LineItemBase == null ? decimal.Zero : Math.Round((decimal)base.Entity.LineItemBase, 2);

				// Only LineItemHcur is announced here. Discount and then tax are recalculated
				// afterwards, so the tax works from the freshly converted header-currency amount.
				RaisePropertyChanged(() => LineItemHcur);
				AfterDiscountPercentageChanged();
				AfterTaxPercentageChanged();
			}
		}

		/// <summary>
		/// Gets the currency rate
		/// </summary>
		public async Task GetCurrencyRate()
		{
			// Collects USD, EUR and the line, header, base and local currencies, drops duplicates
			// and those already cached, and fetches only the rest. Conversion runs afterwards even
			// when nothing was fetched or the fetch was cancelled.
			if (_rateEntityList == null)
			{
				_rateEntityList = new List<CurrencyHistoryDetail>();
			}
			List<string> currencyIds = new List<string>();
			currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.USD));
			currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.EUR));

			if (!string.IsNullOrEmpty(CurrencyId))
			{
				currencyIds.Add(CurrencyId);
			}

			if (!string.IsNullOrEmpty(_headerCurrency))
			{
				currencyIds.Add(_headerCurrency);
			}

			if (!string.IsNullOrEmpty(_baseCurrency))
			{
				currencyIds.Add(_baseCurrency);
			}

			if (!string.IsNullOrEmpty(LocalCurrency))
			{
				currencyIds.Add(LocalCurrency);
			}

			// Duplicates collapse here; for example, a line in USD with equal header and base
			// currencies needs only USD, EUR and that one other id.
			currencyIds = currencyIds.Distinct().ToList();

			currencyIds.RemoveAll(x => _rateEntityList.Any(y => y.CurId == x));

			if (currencyIds.Any())
			{
				try
				{
					// Each fetch gets a fresh cancellation token after the current one is
					// released. Rates are requested as effective at the current time, not at the
					// line date.
					ReleaseCurrentCancelationToken();
					CancellationToken token = CreateCurrentCancelationToken();
					List<CurrencyHistoryDetail> result =
					await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, DateTime.Now, token);

					if (result != null)
					{
						_rateEntityList.AddRange(result.ToList());
					}
				}
				catch (OperationCanceledException)
				{
				}
			}
			CalculateAmounts(_rateEntityList);
		}

		// Bind all look and filess.
		public async void BindLookControls()
		{
			AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "Vessel Sales Invoicing");
			AccountLookup.Filter = new ChartAccountDetailRequest()
			{
				ChartHeaderId = _chartHeaderId,
				FetchOnlyActiveAccounts = true,
				ChdPosting = EnumsHelper.GetKeyValue(AccountType.Detail),
				IsZPDiscarded = true, // Show only Non-Z Accounts.
				IsDebtorAccountRequired = !IsTaxLine, // Show only if it isn't tax line.
				RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing",
					"E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null ?
					!VMService.ModuleService.GetSecurityKey("SalesInvoicing",
					"E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false,
				IsAccountTaxOutRequired = IsTaxLine // Show only Tax Out Accounts if it is tax line row.
			};

			// Set account if already present..
			if (!string.IsNullOrWhiteSpace(AccountId))
			{
				// A known account is preselected with a stub carrying only the account and chart
				// ids.
				AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(
					new ChartAccountDetailResponse() { AccountId = AccountId, ChartHeaderId = _chartHeaderId },
					NavigationContext);
			}
			else
			{
				// For a new tax line with no account, the first page of up to two accounts
				// matching the filter is requested, sorted by AccId. Asking for two is enough to
				// tell a single match from several, and the account is chosen only when exactly
				// one comes back.
				if (IsTaxLine)
				{
					PagedRequest request = new PagedRequest();
					PagingSortsFieldCore sortRequest = new PagingSortsFieldCore();
					sortRequest.ColumnName = "AccId";
					sortRequest.EntityName = "AccId";
					sortRequest.SortDirection = SortDirection.Ascending;
					request.PageNumber = 1;
					request.PageSize = 2;

					AccountLookup.Filter.SearchParameter = "%%";
					AccountLookup.Filter.SortDetail = sortRequest;
					PagedResponse<List<ChartAccountDetailResponse>> accounts = null;
					try
					{
						accounts = await VMService.DataService.AccountsServiceCoreAPI
							.GetChartAccountDetailListPaged(
							new CorePagedRequest<ChartAccountDetailRequest>(request, AccountLookup.Filter), GetCurrentCancellationToken()
						);
					}
					catch (OperationCanceledException)
					{
					}

					if (accounts != null && accounts.Result != null && accounts.Result.Count == 1)
					{
						AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(accounts.Result.FirstOrDefault(), NavigationContext);
					}
				}
			}
		}


		// Function called after the account lookup selected item is changed.
		private async void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
		{
			IsCurrencyReadOnly = false;
			if (selectedItem != null)
			{
				if (!string.IsNullOrEmpty(selectedItem.ChartCurrencyId))
				{
					base.CurrencyId = selectedItem.ChartCurrencyId;
					if (string.IsNullOrEmpty(HeaderCurrency) || selectedItem.ChartCurrencyId == HeaderCurrency)
					{
						IsCurrencyReadOnly = true;
					}
				}
				else if (selectedItem.ChartCurrencyType == ChartDetailCurrencyType.M)
				{
					if (string.IsNullOrEmpty(BaseCurrency) || string.IsNullOrEmpty(HeaderCurrency) || BaseCurrency == HeaderCurrency)
					{
						IsCurrencyReadOnly = true;
						base.CurrencyId = BaseCurrency;
					}
				}

				// The account ids are synced from the lookup's current selection, so a cleared
				// lookup clears them even when a selected item was passed in.
				if (AccountLookup.SelectedItem != null)
				{
					_accountEntity.AccountId = selectedItem.AccountId;
					base.AccountId = selectedItem.AccountId;
				}
				else
				{
					_accountEntity.AccountId = null;
					base.AccountId = null;
				}
				// Auxiliary flags are refreshed only when an account was selected.
				await GetAuxiliaryFlag();
			}
			else
			{
				// A null selection clears only the line's AccountId; _accountEntity keeps the
				// previous account.
				base.AccountId = null;
			}

			// Applied last so that a tax line stays read-only whatever the account branch decided.
			IsCurrencyReadOnly = IsCurrencyReadOnly || IsTaxLine;
		}


		// Count number of required auxiliaries required.
		private void CheckAccountFlagCount()
		{
			_auxiliaryCount = 0;
			AvailableAuxiliary = new List<string>();
			if (AccountFlag != null)
			{
				if (AccountFlag.AuxClaims != null && AccountFlag.AuxClaims != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.K));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxGeneral1 != null && AccountFlag.AuxGeneral1 != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.G1));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxGeneral3 != null && AccountFlag.AuxGeneral3 != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.G3));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxNationality != null && AccountFlag.AuxNationality != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.N));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxRank != null && AccountFlag.AuxRank != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.C));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxSeasonal != null && AccountFlag.AuxSeasonal != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.S));
					_auxiliaryCount++;
				}
				if (AccountFlag.AuxVessel != null && AccountFlag.AuxVessel != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.V));
					_auxiliaryCount++;
				}
				if (AccountFlag.Vessel != null && AccountFlag.Vessel != false)
				{
					if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrEmpty(_accountEntity.Auxiliary.EntityVesselId))
					{
						_accountEntity.Auxiliary.EntityVesselId = AccountFlag.VesselId;
					}
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.EntityVessel));
					_auxiliaryCount++;
				}
				if (AccountFlag.Department != null && AccountFlag.Department != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Department));
					_auxiliaryCount++;
				}

				if (AccountFlag.Employee != null && AccountFlag.Employee != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Employee));
					_auxiliaryCount++;
				}

				if (AccountFlag.Project != null && AccountFlag.Project != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Project));
					_auxiliaryCount++;
				}

				if (AccountFlag.Group != null && AccountFlag.Group != false)
				{
					if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrEmpty(_accountEntity.Auxiliary.GroupId))
					{
						_accountEntity.Auxiliary.GroupId = AccountFlag.AuxGroupId;
					}

					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Group));
					_auxiliaryCount++;
				}

				if (AccountFlag.Expense != null && AccountFlag.Expense != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Expense));
					_auxiliaryCount++;
				}

				if (AccountFlag.Aux7 != null && AccountFlag.Aux7 != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Aux7));
					_auxiliaryCount++;
				}

				if (AccountFlag.Aux8 != null && AccountFlag.Aux8 != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Aux8));
					_auxiliaryCount++;
				}

				if (AccountFlag.Aux9 != null && AccountFlag.Aux9 != false)
				{
					AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Aux9));
					_auxiliaryCount++;
				}

				// The count field was written directly, so its change has to be announced here.
				RaisePropertyChanged(() => AuxiliaryCount); 
				IsAuxiliaryVisible = _auxiliaryCount > 0;
			}
		}

		#region CHECK FOR AUX MISSING.
		/// <summary>
		/// Runs only when attribute definitions exist. It sets or clears the IS_AUX_MISSING bit in
		/// the entity's Attribute value according to the lookups, and missing lookups count as
		/// nothing missing. It then refreshes the missing flag and the command states.
		/// </summary>
		public void CheckForAuxMissing()
		{
			if (InvoiceDetailAttributesList != null && InvoiceDetailAttributesList.Any())
			{
				AttributeManager<TemporaryInvoiceDetailAttribute> invoiceAttribute = new AttributeManager<TemporaryInvoiceDetailAttribute>(InvoiceDetailAttributesList, Attribute);
				if (AuxiliaryLookups != null && AuxiliaryLookups.IsSalesAuxiliaryMissing())
				{
					invoiceAttribute.AddAttribute(TemporaryInvoiceDetailAttribute.IS_AUX_MISSING);
					SetAuxMissingAttributeValue(true);
				}
				else
				{
					invoiceAttribute.RemoveAttribute(TemporaryInvoiceDetailAttribute.IS_AUX_MISSING);
					SetAuxMissingAttributeValue(false);
				}

				base.Entity.Attribute = (int)invoiceAttribute.CurrentAttributeValue;
				RaiseCommandChanges();
			}
		}
		#endregion END CHECK FOR AUX MISSING.

		#region VALIDATION RELATED.
		/// <summary>
		/// Registers per-property validation messages, and a null return means the value is valid.
		/// The account rule requires a fixed-currency account to match the header currency. It
		/// flags a multi-currency account when both base and header currencies are set and differ.
		/// </summary>
		private void AddValidations()
		{
			AddPropertyValidation(() => AccountId, () =>
			{
				if (!string.IsNullOrWhiteSpace(AccountId))
				{
					if (AccountLookup != null && AccountLookup.SelectedItem != null)
					{
						if (!string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId))
						{
							if (!string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId)
								&& !string.IsNullOrEmpty(HeaderCurrency)
								&& AccountLookup.SelectedItem.ChartCurrencyId != HeaderCurrency)
							{
								return "Invoice detail line currency should be same as header currency for single & base currency account type";
							}
						}
						else if (AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.M)
						{
							if (!string.IsNullOrEmpty(BaseCurrency) && !string.IsNullOrEmpty(HeaderCurrency) && BaseCurrency != HeaderCurrency)
							{
								return "Invoice detail line currency should be same as header currency for single & base currency account type";
							}
						}
					}
				}
				else
				{
					return "Account Code is missing.";
				}

				return null;

			});
			AddPropertyValidation(() => CurrencyId, () =>
			{

				if (string.IsNullOrWhiteSpace(CurrencyId))
				{
					return "Currency is Missing.";
				}

				return null;

			});

			AddPropertyValidation(() => LineItemDate, () =>
			{

				// A master invoice may leave the line date empty.
				if (!LineItemDate.HasValue && !_isMasterInvoice)
				{
					return "Date is missing.";
				}

				return null;

			});

			AddPropertyValidation(() => LineItemDesc, () =>
			{

				if (string.IsNullOrWhiteSpace(LineItemDesc))
				{
					return "Description is missing.";
				}

				return null;

			});

			AddPropertyValidation(() => LineItemQty, () =>
			{

				// Quantity must be present and strictly positive, so 0 and -1 are both rejected.
				if (LineItemQty == null)
				{
					return "Quantity is Missing.";
				}
				else if (LineItemQty != null && LineItemQty <= 0)
				{
					return "Quantity should be greater than 0.";
				}
				else
				{
					return null;
				}

			});

			AddPropertyValidation(() => LineItemRate, () =>
			{

				if (LineItemRate == null)
				{
					return "Rate is Missing.";
				}
				else
				{
					return null;
				}

			});


			AddPropertyValidation(() => DiscountPercentage, () =>
			{

				if (DiscountPercentage > 100)
				{
					return "Discount percentage cannot be greater than 100.";
				}

				return null;

			});
		}
		#endregion END VALIDATION RELATED.

		/// <summary>
		/// The line total is the discounted subtotal without tax.
		/// </summary>
		private void CalculateLineItemTotal()
		{
			LineItemTotal = SubTotal;
		}

		/// <summary>
		/// Replaces the tax callback that was set from the constructor parameter.
		/// </summary>
		public void AddTaxAction(Action onTaxUpdated)
		{
			_onTaxUpdated = onTaxUpdated;
		}
		#region Overriden Methods
		/// <summary>
		/// Rates are fetched and all converted amounts recalculated before the negative-total flag
		/// is refreshed.
		/// </summary>
		protected override async void AfterLineItemTotalChanged()
		{
			await GetCurrencyRate(); // Get currency rate and call the conversion method.
			IsLineTotalNeg = (LineItemTotal < 0);
		}
		/// <summary>
		/// Rebuilds the subtotal from quantity × rate, derives the discount amount from the
		/// percentage, and stores the rounded result as the line total. Quantity 4 at rate 25 gives
		/// 100; 10% then gives a discount of 10 and a total of 90.00. A null percentage leaves the
		/// stored discount amount untouched and the subtotal undiscounted.
		/// </summary>
		protected override void AfterDiscountPercentageChanged()
		{
			// Calculate Discount amount.
			decimal discAmt = 0;
			Decimal qty = Convert.ToDecimal(LineItemQty);
			decimal? rate = LineItemRate;

			SubTotal = rate == null ? null : qty * (decimal)rate;

			if (DiscountPercentage != null && SubTotal != null)
			{
				discAmt = (decimal)DiscountPercentage * (decimal)SubTotal / 100;

				if (discAmt != DiscountAmount)
				{
					// The amount is written to the entity field rather than through the property,
					// with the change raised by hand.
					base.Entity.DiscountAmount = discAmt;
					RaisePropertyChanged(() => DiscountAmount);
				}
			}

			SubTotal = SubTotal == null ? null : Math.Round((decimal)SubTotal - discAmt, 2);
			CalculateLineItemTotal();
		}

		/// <summary>
		/// Derives the discount percentage from the amount and subtracts the amount from the
		/// subtotal. A subtotal of 200 with a discount of 30 gives 15% and a total of 170, and the
		/// result is not rounded here.
		/// </summary>
		protected override void AfterDiscountAmountChanged()
		{
			// Calculate Discount amount.
			decimal discPercentage = 0;
			Decimal qty = Convert.ToDecimal(LineItemQty);
			decimal? rate = LineItemRate;

			SubTotal = rate == null ? null : qty * (decimal)rate;

			if (DiscountAmount != null && SubTotal != null && SubTotal != decimal.Zero)
			{
				// The percentage is derived from the pre-discount subtotal. A zero subtotal (zero
				// quantity or rate) leaves the percentage as it is.
				discPercentage = (decimal)DiscountAmount * 100 / (decimal)SubTotal;

				if (discPercentage != DiscountPercentage)
				{
					base.Entity.DiscountPercentage = discPercentage;
					RaisePropertyChanged(() => DiscountPercentage);
				}
			}

			// Clearing the discount amount also clears the percentage.
			if (DiscountAmount == null)
			{
				DiscountPercentage = null;
			}

			SubTotal = SubTotal == null ? null : SubTotal - (DiscountAmount == null ? decimal.Zero : (decimal)DiscountAmount);
			CalculateLineItemTotal();
		}

		/// <summary>
		/// A new line currency needs new rates before the amounts are converted again.
		/// </summary>
		protected override async void AfterCurrencyIdChanged()
		{
			await GetCurrencyRate(); // Get currency rate and call the conversion method.
		}

		/// <summary>
		/// The tax percentage is taken against the header-currency amount; a tax of 15 on 300 gives
		/// 5%. Without a tax amount or with a zero header amount, neither the percentage nor the
		/// callback is touched.
		/// </summary>
		protected override void AfterTaxAmountChanged()
		{
			decimal taxPercent = 0;

			if (TaxAmount != null && LineItemHcur != null && LineItemHcur != 0)
			{
				taxPercent = (decimal)TaxAmount * 100 / (decimal)LineItemHcur;

				if (taxPercent != TaxPercentage)
				{
					TaxPercentage = taxPercent;
				}

				if (_onTaxUpdated != null)
				{
					_onTaxUpdated();
				}
			}
		}
		/// <summary>
		/// The tax amount is the percentage of the header-currency amount, so 5% of 300 gives 15.
		/// Only a changed amount is written, and then AfterTaxAmountChanged is run directly.
		/// </summary>
		protected override void AfterTaxPercentageChanged()
		{
			decimal taxAmt = 0;

			if (TaxPercentage != null && LineItemHcur != null)
			{
				taxAmt = (decimal)TaxPercentage * (decimal)LineItemHcur / 100;

				if (taxAmt != TaxAmount)
				{
					// Call tax amount changed method only if value differes.
					TaxAmount = taxAmt;
					AfterTaxAmountChanged();
				}
			}
		}
		/// <summary>
		/// Tax code rates are fractions scaled to a percentage here, so 0.05 becomes 5. With no tax
		/// code the percentage is reset to 0.
		/// </summary>
		protected override void AfterTaxCodeChanged()
		{
			if (SelectedTaxCode != null)
			{
				TaxPercentage = SelectedTaxCode.TaxRate == null ? null : (decimal)SelectedTaxCode.TaxRate * 100;
			}
			else
			{
				TaxPercentage = new decimal(0.0);
			}
		}

		/// <summary>
		/// Rates and conversions are refreshed first, then the maximum discount is recomputed as
		/// quantity × rate, or null when the rate is null.
		/// </summary>
		protected override async void AfterQtyOrRateChanged()
		{
			await GetCurrencyRate(); // Get currency rate and call the conversion method.
			Decimal qty = Convert.ToDecimal(LineItemQty);
			decimal? rate = LineItemRate;

			MaxDiscountAmount = rate == null ? null : qty * (decimal)rate;
		}
		#endregion

		/// <summary>
		/// Cleans up and drops the child view models, clears the rate cache and nulls the callback
		/// and commands before the base cleanup runs. Most fields are cleared directly without
		/// notifications; SelectedTaxCode goes through its setter, which also clears TaxCode.
		/// </summary>
		public override void Cleanup()
		{
			if (_accountLookup != null)
			{
				_accountLookup.Cleanup();
				_accountLookup = null;
			}

			if (_auxiliaryLookups != null)
			{
				_auxiliaryLookups.Cleanup();
				_auxiliaryLookups = null;
			}

			if (_accountFlag != null)
			{
				_accountFlag.Cleanup();
				_accountFlag = null;
			}

			if (_selectedUnitOfMeasure != null)
			{
				_selectedUnitOfMeasure = null;
			}

			_getAuxiliariesCommand = null;

			if (_rateEntityList != null)
			{
				_rateEntityList.Clear();
				_rateEntityList = null;
			}

			if (_accountEntity != null)
			{
				_accountEntity = null;
			}
			if (InvoiceDetailAttributesList != null)
			{
				InvoiceDetailAttributesList = null;
			}

			if (SelectedTaxCode != null)
			{
				SelectedTaxCode = null;
			}

			_onTaxUpdated = null;
			_clearCommand = null;
			base.Cleanup();
		}
		#endregion
	}
}
