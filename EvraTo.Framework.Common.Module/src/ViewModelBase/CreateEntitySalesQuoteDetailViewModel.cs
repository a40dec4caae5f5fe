/*
 * Wraps a sales quote entity for a create, edit or copy screen. Each entity property forwards to
 * Entity, marks the model dirty on a real change and raises a change notice. The second
 * constructor registers the validation rules and starts loading the currency list. It also builds
 * the accounting company, customer and project lookups, whose selection callbacks fill in related
 * data. In edit or copy mode it seeds the lookups and starts three loads at once. The async loads
 * wrap each service call in AddIsBusy/RemoveIsBusy, ignore cancellation and do nothing with a null
 * result, and Cleanup releases the lookups and currency lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using EvraTo.Framework.Common.Model.NotificationContext;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CreateEntitySalesQuoteDetailViewModel : BaseEntityWrapper<CreateEntitySalesQuoteDetail>
	{
		/// <summary>
		/// Every entity property below follows one pattern. The getter gives null while Entity is
		/// null, and the setter then does nothing at all. When Entity is set, the model is marked
		/// dirty only if the value really differs, but the change notice is raised even when it
		/// does not.
		/// </summary>
		public string ReqDeliveryLocation
		{
			get => Entity?.ReqDeliveryLocation;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReqDeliveryLocation, value))
					{
						Entity.ReqDeliveryLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqDeliveryLocation);
				}
			}
		}

		public string CoyId
		{
			get => Entity?.CoyId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}

		public string QuoteName
		{
			get => Entity?.QuoteName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QuoteName, value))
					{
						Entity.QuoteName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => QuoteName);
				}
			}
		}

		public string CurId
		{
			get => Entity?.CurId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CurId, value))
					{
						Entity.CurId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurId);
				}
			}
		}

		public string CustCmpId
		{
			get => Entity?.CustCmpId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CustCmpId, value))
					{
						Entity.CustCmpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustCmpId);
				}
			}
		}

		public string CustReference
		{
			get => Entity?.CustReference;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CustReference, value))
					{
						Entity.CustReference = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustReference);
				}
			}
		}

		public string CustCoyId
		{
			get => Entity?.CustCoyId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CustCoyId, value))
					{
						Entity.CustCoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustCoyId);
				}
			}
		}

		public string CustOrderNumber
		{
			get => Entity?.CustOrderNumber;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CustOrderNumber, value))
					{
						Entity.CustOrderNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustOrderNumber);
				}
			}
		}

		/// <summary>
		/// Besides the usual forwarding, a real change here also moves ExpiryDate.
		/// </summary>
		public DateTime? ReqDeliveryDate
		{
			get => Entity?.ReqDeliveryDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReqDeliveryDate, value))
					{
						Entity.ReqDeliveryDate = value;
						AddConditionalIsDirty();
						// Called only inside the inequality check, so setting the same date again
						// does not overwrite an expiry date the user has edited.
						OnReqDeliveryDateChanged();
					}
					RaisePropertyChanged(() => ReqDeliveryDate);
				}
			}
		}

		public DateTime? ReqShipDate
		{
			get => Entity?.ReqShipDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReqShipDate, value))
					{
						Entity.ReqShipDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqShipDate);
				}
			}
		}

		public DateTime? ExpiryDate
		{
			get => Entity?.ExpiryDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ExpiryDate, value))
					{
						Entity.ExpiryDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExpiryDate);
				}
			}
		}

		public string Note
		{
			get => Entity?.Note;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Note, value))
					{
						Entity.Note = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Note);
				}
			}
		}

		public string SloId
		{
			get => Entity?.SloId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SloId, value))
					{
						Entity.SloId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SloId);
				}
			}
		}

		public string OrderNo
		{
			get => Entity?.OrderNo;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OrderNo, value))
					{
						Entity.OrderNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderNo);
				}
			}
		}

		public string ProjectId
		{
			get => Entity?.ProjectId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ProjectId, value))
					{
						Entity.ProjectId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectId);
				}
			}
		}

		/// <summary>
		/// Holds the text built by GetCompanyAddress, or null when no customer is chosen.
		/// </summary>
		private string _customerAddress;
		private List<Lookup> _currencyList;
		/// <summary>
		/// All currencies from the service; CurrencyList is the subset allowed for the selected
		/// accounting company.
		/// </summary>
		private List<Lookup> _fullCurrencyList;
		private CompanyLookupControlViewModel _customerLookup;
		private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
		private EntityProjectLookupControlViewModel _projectLookupControl;
		private bool _isProjectEditable;
		/// <summary>
		/// _isEdit and _isCopy decide whether the lookups are seeded from the entity and whether
		/// the company's default currency may replace CurId.
		/// </summary>
		private bool _isEdit = false;
		private bool _isSalesOrderLineAvailable;
		private bool _isCopy;
		private bool _isCopyNote;

		/// <summary>
		/// Only the dirty-marking flag comes from the caller; the other base arguments are fixed.
		/// </summary>
		public CreateEntitySalesQuoteDetailViewModel(CreateEntitySalesQuoteDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Chains to the first constructor with dirty marking on, then sets up the screen. None of
		/// the tasks it starts are awaited, so it returns before any data has arrived.
		/// </summary>
		public CreateEntitySalesQuoteDetailViewModel(CreateEntitySalesQuoteDetail entity, INavigationContext context, string coyName, bool isEdit, bool isCopy)
			: this(entity, context, true)
		{
			_isEdit = isEdit;
			_isCopy = isCopy;
			// Rules are added here once per instance; the base evaluates them by property name.
			CreateValidations();
			// Drops any earlier token before creating the one the currency load and later
			// GetCurrentCancellationToken calls use.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			var task = GetCurrencyLookup(token);
			// The project lookup is scoped to the CoyId the entity holds at construction;
			// AccountingCompany_SelectionChanged rescopes it later.
			ProjectLookupControl = new EntityProjectLookupControlViewModel(NavigationContext, ProjectLookupControl_SelectedItemChanged, CoyId);
			AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
			// Customer search is limited to customer, dual-purpose and freight companies with
			// activated accounting companies.
			CustomerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
			{
				CompanyTypes = new List<CompanyTypeEnum>
				{
					CompanyTypeEnum.Customer, CompanyTypeEnum.DualPurpose, CompanyTypeEnum.Freight
				},
				FetchAPValid = true,
				FetchOnlyActivatedAccountingCompanies = true,
				ShowCredit = true,
				FetchInterCompany = true
			}, CustomerLookup_SelectedItemChanged, false);

			if (this._isEdit || this._isCopy)
			{
				if (AccountingCompanyLookup != null)
				{
					// Builds the selection from the stored CoyId and the caller's coyName, so the
					// current company shows without a search.
					AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(
						new AccountingCompanyPreview()
						{
							AccountingCompanyId = CoyId,
							AccountingCompanyName = coyName,
						}, NavigationContext);
				}

				// Runs the customer, project and order-line loads concurrently. loadTask is not
				// awaited, so failures other than cancellation are not observed here.
				var loadTask = Task.WhenAll(new List<Task>
				{
					GetCompanyDetailsByCmpId(CustCmpId),
					GetEntProjectDetails(),
					SalesOrderLineAvailable(),
				});
			}
		}

		/// <summary>
		/// A selection with a non-blank id sets CoyId, starts the company-currency load without
		/// awaiting it, rescopes the project lookup and enables project editing. Anything else
		/// clears the company, the project selection, the currency and the filtered currency list.
		/// </summary>
		private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
		{
			if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
			{
				this.CoyId = selectedItem.AccountingCompanyId;
				if (!string.IsNullOrWhiteSpace(this.CoyId))
				{
					var task = GetCompanyDetailsByCoyId(this.CoyId);
					this.ProjectLookupControl.SetParameters(this.CoyId);
					IsProjectEditable = true;
				}
			}
			else
			{
				this.CoyId = null;
				IsProjectEditable = false;
				if (this.ProjectLookupControl != null)
					this.ProjectLookupControl.SelectedItem = null;
				this.CurId = null;
				if (this.CurrencyList != null && this.CurrencyList.Any())
				{
					// Empties and nulls the list so the currency picker shows nothing until
					// another company is chosen.
					this.CurrencyList.Clear();
					this.CurrencyList = null;
				}
			}
		}

		/// <summary>
		/// Copies the project's SopId into ProjectId; a null item or blank SopId clears it.
		/// </summary>
		private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
		{
			if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.SopId))
			{
				this.ProjectId = selectedItem.SopId;
			}
			else
			{
				this.ProjectId = null;
			}
		}

		/// <summary>
		/// Loads every currency, then rewrites each description as identifier plus description. For
		/// example, Identifier "AAA" with Description "Name" becomes "AAA - Name". If the call is
		/// cancelled, FullCurrencyList stays as it was, and the rewrite runs only on a non-empty
		/// list.
		/// </summary>
		private async Task GetCurrencyLookup(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				this.FullCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			if (this.FullCurrencyList != null && this.FullCurrencyList.Any())
			{
				this.FullCurrencyList = this.FullCurrencyList.Select(l => new Lookup()
				{
					Identifier = l.Identifier,
					Description = l.Identifier + " - " + l.Description
				}).ToList();
			}
		}
		/// <summary>
		/// Resolves an accounting company id to its company id, then loads that company's
		/// currencies. A blank id, a cancelled call or a result without CmpId stops the chain.
		/// </summary>
		private async Task GetCompanyDetailsByCoyId(string coyId)
		{
			if (!string.IsNullOrWhiteSpace(coyId))
			{
				CompanyDetailResponse companyDetails = null;
				AddIsBusy();
				try
				{
					companyDetails = await this.VMService.DataService.SSVesselPurchasingAPI.GetCompanyDetailFromCoyId(coyId, this.GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}

				if (companyDetails != null && !string.IsNullOrWhiteSpace(companyDetails.CmpId))
				{
					await GetSupplierCurrencies(companyDetails.CmpId);
				}
			}
		}

		/// <summary>
		/// Builds a multi-line customer address from the non-blank parts only. Town and postcode
		/// share one line, so town "T" with postcode "P" gives "T P\n". A town without a postcode
		/// ends in a space with no line break, and the state then follows on the same line.
		/// </summary>
		private async Task GetCompanyAddress(string cmpCoyId, string companyId)
		{
			CompanyAddress companyAddresses = null;
			this.AddIsBusy();
			try
			{
				companyAddresses = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyAddressByCoyCmpId(cmpCoyId, companyId, base.GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				this.RemoveIsBusy();
			}
			if (companyAddresses != null)
			{
				this.CustomerAddress = (!string.IsNullOrWhiteSpace(companyAddresses.CmpName) ? (companyAddresses.CmpName + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpAddress) ? (companyAddresses.CmpAddress + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpTown) ? (companyAddresses.CmpTown + " ") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpPostCode) ? (companyAddresses.CmpPostCode + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpState) ? (companyAddresses.CmpState + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpCountry) ? (companyAddresses.CmpCountry + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpTelephone) ? ("Tel: " + companyAddresses.CmpTelephone + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpEmail) ? ("Email: " + companyAddresses.CmpEmail + "\n") : "")
					+ (!string.IsNullOrWhiteSpace(companyAddresses.CmpVATNumber) ? ("VAT: " + companyAddresses.CmpVATNumber + "\n") : "");
			}
		}

		/// <summary>
		/// Narrows FullCurrencyList to the currencies the company allows. If FullCurrencyList has
		/// not loaded yet, or the id is blank, or the call is cancelled, CurrencyList and CurId are
		/// left as they are.
		/// </summary>
		private async Task GetSupplierCurrencies(string supplierCompanyId)
		{
			List<CmpCurrDetail> supplierCurrencyList = null;
			if (!string.IsNullOrWhiteSpace(supplierCompanyId))
			{
				AddIsBusy();
				try
				{
					supplierCurrencyList = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string>() { supplierCompanyId }, this.GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}
			}

			if (supplierCurrencyList != null && this.FullCurrencyList != null && this.FullCurrencyList.Any())
			{
				// Keeps the quote's current currency selectable even when the company no longer
				// lists it. For example, company currencies {EUR default, USD} with CurId "GBP"
				// give EUR, USD and GBP.
				if (!supplierCurrencyList.Any(x => x.CurId == this.CurId) && !string.IsNullOrWhiteSpace(this.CurId))
				{
					supplierCurrencyList.Add(new CmpCurrDetail()
					{
						CurId = this.CurId
					});
				}

				// The descending sort puts the default first in curList, but CurrencyList keeps
				// FullCurrencyList's order because Where preserves the source order.
				var curList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
				this.CurrencyList = this.FullCurrencyList.Where(x => curList.Contains(x.Identifier)).ToList();
				string defaultCurr = supplierCurrencyList.Where(x => x.CmcDefault == true).Select(x => x.CurId).FirstOrDefault();
				// The company default replaces CurId only when a new quote is being created; edit
				// and copy keep the stored currency.
				if (!string.IsNullOrWhiteSpace(defaultCurr) && !_isEdit && !_isCopy)
				{
					this.CurId = defaultCurr;
				}
			}
		}

		/// <summary>
		/// Rejects a customer whose accounting company equals the selected CoyId. It shows a
		/// warning and clears the lookup and address, leaving the stored customer ids unchanged. A
		/// valid choice stores both ids and starts the address load without awaiting it. Clearing
		/// the selection also clears the customer order number.
		/// </summary>
		public void CustomerLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
			{
				if (selectedItem.Entity.AccountingCompanyId == CoyId)
				{
					base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Customer and supplier cannot be same.");
					CustomerLookup.Clear();
					CustomerAddress = null;
				}
				else
				{
					this.CustCmpId = selectedItem.Entity.CompanyId;
					this.CustCoyId = selectedItem.Entity.AccountingCompanyId;
					var task = GetCompanyAddress(selectedItem.Entity.AccountingCompanyId, selectedItem.Entity.CompanyId);
				}
			}
			else
			{
				CustCmpId = null;
				CustCoyId = null;
				CustomerAddress = null;
				CustOrderNumber = null;
			}
		}

		/// <summary>
		/// Fetches the customer's name so that, in edit or copy mode, the lookup can show the
		/// stored CustCmpId and CustCoyId with a readable name; other fields of the response are
		/// not used.
		/// </summary>
		private async Task GetCompanyDetailsByCmpId(string cmpId)
		{
			CompanyRequestDetails cmpDetails = null;
			this.AddIsBusy();
			try
			{
				cmpDetails = await this.VMService.DataService.ShipsureMaintainerService.CompanyDetailsByCmpId(cmpId, base.GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				this.RemoveIsBusy();
			}
			if (cmpDetails != null)
			{
				if (CustomerLookup != null && (_isEdit || _isCopy))
				{
					CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(
						new CompanySearchResponse()
						{
							CompanyId = CustCmpId,
							CompanyName = cmpDetails.CompanyName,
							AccountingCompanyId = CustCoyId
						}, NavigationContext);
				}
			}
		}

		/// <summary>
		/// Rebuilds the project lookup selection from the stored ProjectId.
		/// </summary>
		private async Task GetEntProjectDetails()
		{
			// Because this starts as an empty instance, a blank ProjectId still gives the lookup
			// an item with null fields. Only a null service result leaves the lookup untouched.
			EntProjectDetail entProjectDetail = new EntProjectDetail();
			AddIsBusy();
			try
			{
				if (!string.IsNullOrWhiteSpace(this.ProjectId))
				{
					entProjectDetail = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectDetailsById(ProjectId, GetCurrentCancellationToken());
				}
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
			if (entProjectDetail != null)
			{
				if (this.ProjectLookupControl != null)
				{
					this.ProjectLookupControl.SelectedItem = new EntityProjectLookupViewModel(
							new EntityProjectLookupSearchResponse()
							{
								CoyId = entProjectDetail.CoyId,
								SopId = entProjectDetail.ProjectId,
								SopDesc = entProjectDetail.ProjectDesc

							}, base.NavigationContext);
				}
			}
		}

		/// <summary>
		/// Asks only whether the current order has lines, using CoyId and OrderNo from the entity.
		/// On cancellation IsSalesOrderLineAvailable keeps its earlier value, false for a new
		/// instance.
		/// </summary>
		private async Task SalesOrderLineAvailable()
		{
			SalesOrderRequest request = new SalesOrderRequest()
			{
				AccountingCompanyId = this.CoyId,
				OrderNumber = this.OrderNo,
				CheckCountOnly = true
			};
			AddIsBusy();
			try
			{
				IsSalesOrderLineAvailable = await VMService.DataService.SalesOrderServiceCoreAPI.IsSalesOrderLineAvailable(request,
				   GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Each rule returns an error message when its property is blank or null, and null when it
		/// is valid. Seven fields are made mandatory this way.
		/// </summary>
		private void CreateValidations()
		{
			this.ValidationRules.Add(GetPropertyName(() => CoyId), () =>
			{
				if (string.IsNullOrWhiteSpace(CoyId))
				{
					return "Accounting company is mandatory.";
				}
				return null;
			});

			this.ValidationRules.Add(GetPropertyName(() => QuoteName), () =>
			{
				if (string.IsNullOrWhiteSpace(QuoteName))
				{
					return "Quotation name is mandatory.";
				}
				return null;
			});

			this.ValidationRules.Add(GetPropertyName(() => CurId), () =>
			{
				if (string.IsNullOrWhiteSpace(CurId))
				{
					return "Currency is mandatory.";
				}
				return null;
			});


			this.ValidationRules.Add(GetPropertyName(() => CustCmpId), () =>
			{
				if (string.IsNullOrWhiteSpace(CustCmpId))
				{
					return "The customer company is mandatory.";
				}
				return null;
			});

			this.ValidationRules.Add(GetPropertyName(() => CustReference), () =>
			{
				if (string.IsNullOrWhiteSpace(CustReference))
				{
					return "The customer reference is mandatory.";
				}
				return null;
			});

			this.ValidationRules.Add(GetPropertyName(() => ReqDeliveryDate), () =>
			{
				if (ReqDeliveryDate == null)
				{
					return "The requested delivery date is mandatory.";
				}
				return null;
			});
			this.ValidationRules.Add(GetPropertyName(() => ExpiryDate), () =>
			{
				if (ExpiryDate == null)
				{
					return "The valid until date is mandatory.";
				}
				return null;
			});
		}

		/// <summary>
		/// Copies the sales order's general note into Note only when it is non-blank, so an empty
		/// or missing note leaves the current text in place. Setting Note this way marks the model
		/// dirty if the text differs.
		/// </summary>
		public async Task GetSalesOrderNotes()
		{
			SalesOrderGeneralDetail _generalDetailResponse = null;
			AddIsBusy();
			try
			{
				_generalDetailResponse = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(CoyId, OrderNo,
							   GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
			if (_generalDetailResponse != null && !string.IsNullOrWhiteSpace(_generalDetailResponse.Note))
			{
				this.Note = _generalDetailResponse.Note;
			}
		}

		/// <summary>
		/// Sets the expiry 30 days after the requested delivery date, replacing any earlier expiry;
		/// clearing the delivery date leaves the expiry as it was.
		/// </summary>
		private void OnReqDeliveryDateChanged()
		{
			if (this.ReqDeliveryDate != null)
			{
				this.ExpiryDate = this.ReqDeliveryDate.Value.AddDays(30);
			}
		}

		/// <summary>
		/// Releases the three lookups and both currency lists through their fields, so no change
		/// notices are raised, before the base cleanup runs.
		/// </summary>
		public override void Cleanup()
		{
			if (_customerLookup != null)
			{
				_customerLookup.Cleanup();
				_customerLookup = null;
			}

			if (_accountingCompanyLookup != null)
			{
				_accountingCompanyLookup.Cleanup();
				_accountingCompanyLookup = null;
			}

			if (this._projectLookupControl != null)
			{
				this._projectLookupControl.Cleanup();
				this._projectLookupControl = null;
			}

			if (this._currencyList != null)
			{
				this._currencyList.Clear();
				this._currencyList = null;
			}

			if (this._fullCurrencyList != null)
			{
				this._fullCurrencyList.Clear();
				this._fullCurrencyList = null;
			}
			base.Cleanup();
		}

        public string CustomerAddress
        {
            get { return _customerAddress; }
            set
            {
                // No equality check: every assignment raises a change notice, even with the same
                // text.
                _customerAddress = value;
                RaisePropertyChanged(() => CustomerAddress);
            }
        }

        /// <summary>
        /// The currencies offered for the selected accounting company; null until
        /// GetSupplierCurrencies fills it or after the company is cleared.
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }

        public List<Lookup> FullCurrencyList
        {
            get { return _fullCurrencyList; }
            set
            {
                _fullCurrencyList = value;
                RaisePropertyChanged(() => FullCurrencyList);
            }
        }

        public CompanyLookupControlViewModel CustomerLookup
        {
            get { return _customerLookup; }
            set
            {
                _customerLookup = value;
                RaisePropertyChanged(() => CustomerLookup);
            }
        }

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set
            {
                _accountingCompanyLookup = value;
                RaisePropertyChanged(() => AccountingCompanyLookup);
            }
        }

        public EntityProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set
            {
                _projectLookupControl = value;
                RaisePropertyChanged(() => ProjectLookupControl);
            }
        }

        /// <summary>
        /// True only after a valid accounting company has been chosen through the lookup callback,
        /// false after it is cleared.
        /// </summary>
        public bool IsProjectEditable
        {
            get { return _isProjectEditable; }
            set
            {
                _isProjectEditable = value;
                RaisePropertyChanged(() => IsProjectEditable);
            }
        }

        /// <summary>
        /// Set by SalesOrderLineAvailable in edit or copy mode; otherwise it stays false.
        /// </summary>
        public bool IsSalesOrderLineAvailable
        {
            get { return _isSalesOrderLineAvailable; }
            set
            {
                _isSalesOrderLineAvailable = value;
                RaisePropertyChanged(() => IsSalesOrderLineAvailable);
            }
        }
	}
}
