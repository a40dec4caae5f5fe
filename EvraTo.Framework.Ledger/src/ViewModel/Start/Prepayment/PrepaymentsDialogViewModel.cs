/*
 * Dialog that hosts two prepayment tabs for one accounting company: a prepayment tab first, then
 * the generated vouchers tab. Initialise builds the tabs; RefreshAsync later reads "CoyId" from a
 * dictionary parameter and loads the company through the accounts service. It then hands the
 * resulting AccountingCompanyDetail to every tab as its Parameter and selects the first tab. The
 * prepayment tab reports its selection state back through OnTabSelection into
 * IsPrepaymentTabSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Prepayment;

public class PrepaymentsDialogViewModel : BaseNavigationViewModel
{
	private string _coyDisplayName;

	private bool _isCoyInactive;

	private string _coyType;

	private bool _isPrepaymentTabSelected;

	private TabCollectionViewModel _items;

	/// <summary>
	/// Stays null until GetAccCompany finds a company; tabs receive whatever value it holds.
	/// </summary>
	private AccountingCompanyDetail _acccompanyDetail = null;

	public string CoyDisplayName
	{
		get
		{
			return _coyDisplayName;
		}
		set
		{
			Set(() => CoyDisplayName, ref _coyDisplayName, value);
		}
	}

	public bool IsPrepaymentTabSelected
	{
		get
		{
			return _isPrepaymentTabSelected;
		}
		set
		{
			Set(() => IsPrepaymentTabSelected, ref _isPrepaymentTabSelected, value);
		}
	}

	public TabCollectionViewModel Items
	{
		get
		{
			return _items;
		}
		set
		{
			Set(() => Items, ref _items, value);
		}
	}

	public AccountingCompanyDetail AcccompanyDetail
	{
		get
		{
			return _acccompanyDetail;
		}
		set
		{
			Set(() => AcccompanyDetail, ref _acccompanyDetail, value);
		}
	}

	public PrepaymentsDialogViewModel()
		: base("Prepayments", "Prepayments", (BaseIconViewModel)null)
	{
	}

	protected override void Initialise()
	{
		// Tab order matters: RefreshAsync selects the first tab, which is the
		// PrepaymentTabViewModel.
		Items = new TabCollectionViewModel(base.NavigationContext, new TabItemViewModel[]
		{
			new PrepaymentTabViewModel(base.NavigationContext, OnTabSelection),
			new GeneratedPrepaymentsTabViewModel(base.NavigationContext)
		});
		base.Initialise();
	}

	public override async Task RefreshAsync(object parameter)
	{
		// Any other parameter type skips the lookup, and the tabs get the previous company detail.
		if (parameter != null && parameter is Dictionary<string, string>)
		{
			Dictionary<string, string> _parameter = parameter as Dictionary<string, string>;
			string _coyId = null;
			if (_parameter.ContainsKey("CoyId"))
			{
				_coyId = _parameter["CoyId"].ToString();
			}
			if (!string.IsNullOrWhiteSpace(_coyId))
			{
				// The title and description both become "Prepayments - " followed by the id, for
				// example "Prepayments - C01".
				base.Title = (base.Description = "Prepayments - " + _coyId);
			}
			await GetAccCompany(_coyId);
		}
		// Items is null before Initialise, in which case no tab receives the company.
		if (Items != null && Items.Any())
		{
			foreach (TabItemViewModel item in Items)
			{
				item.Parameter = _acccompanyDetail;
			}
			Items.First().IsSelected = true;
		}
	}

	private async Task GetAccCompany(string coyId)
	{
		// A missing or blank id leaves the company detail and display name unchanged.
		if (string.IsNullOrWhiteSpace(coyId))
		{
			return;
		}
		AccCompanyDetail entity = null;
		ReleaseCurrentCancelationToken();
		CancellationToken cancelToken = CreateCurrentCancelationToken();
		try
		{
			this.AddIsBusy();
			entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, cancelToken);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			this.RemoveIsBusy();
		}
		// A cancelled lookup leaves entity null, so nothing is updated.
		if (entity != null)
		{
			AcccompanyDetail = new AccountingCompanyDetail
			{
				BaseCurrency = entity.CoyCurr,
				AccountingCompanyId = entity.CoyId,
				AccountingCompanyName = ((entity.CoyCmpName != null) ? entity.CoyCmpName.Trim() : entity.CoyCmpName),
				AccountingCompanyType = entity.CoyCoyType,
				IsInactive = (entity.CoyInactive == 1)
			};
			CoyDisplayName = $"{entity.CoyId} - {entity.CoyCmpName?.Trim()}";
			_isCoyInactive = entity.CoyInactive == 1;
			// This stores the enum's key value for CoyCoyType, as a string.
			_coyType = EnumsHelper.GetKeyValue<AccountingCompanyType>(entity.CoyCoyType);
		}
	}

	private void OnTabSelection(bool isPrepaymentTabSelected)
	{
		IsPrepaymentTabSelected = isPrepaymentTabSelected;
	}
}
