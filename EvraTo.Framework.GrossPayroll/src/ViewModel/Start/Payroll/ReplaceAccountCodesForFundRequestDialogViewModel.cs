/*
 * Dialog that picks one active posting-level account from a given chart and passes it back to the
 * caller. Refresh reads the chart header id and a callback from the parameters, then builds an
 * account lookup filtered to that chart. Each selection in the lookup re-queries the replace
 * command. Running the command hands the selected item to the callback and closes the dialog.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

#endregion Namespaces

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
	public class ReplaceAccountCodesForFundRequestDialogViewModel : BaseNavigationViewModel
	{
		#region Event Implementation

		/// <summary>
		/// Callback supplied by the opener through the SaveExecuted parameter; it receives the
		/// selected lookup item.
		/// </summary>
		private Action<object> _saveExecuted;

		#endregion Event Implementation

		#region Private Member

		private string _chartHeaderId;
		private ChartDetailAccountLookupControlViewModel _accountLookup;

		#endregion Private Member

		#region Public Member

		#region Properties

		public ChartDetailAccountLookupControlViewModel AccountLookup
		{
			get
			{
				return _accountLookup;
			}
			set
			{
				Set(() => AccountLookup, ref _accountLookup, value);
			}
		}

		#endregion Properties

		#region Command Properties

		public RelayCommand ReplaceAccountCodesCommand
		{
			get
			{
				// Enabled only while the lookup has a selected item.
				return _replaceAccountCodesCommand ?? (_replaceAccountCodesCommand = new RelayCommand(ReplaceAccountCodes, CanReplaceAccountCodes));
			}
		}

		#endregion Command Properties

		#endregion Public Member

		#region Constructor

		public ReplaceAccountCodesForFundRequestDialogViewModel()
			: base("Replace Selected Account Codes", "Replace Selected Account Codes")
		{
		}

		#endregion Constructor

		#region Private Methods

		private void ExtractParameters(object parameter)
		{
			// Anything other than a string-keyed dictionary leaves both fields unset.
			var parameters = parameter != null ? parameter as Dictionary<string, object> : null;
			if (parameters != null)
			{
				if (parameters.ContainsKey("ChartHeaderId"))
				{
					_chartHeaderId = parameters["ChartHeaderId"] as string;
				}

				if (parameters.ContainsKey("SaveExecuted"))
				{
					_saveExecuted = parameters["SaveExecuted"] as Action<object>;
				}
			}
		}

		private void InitialiseAccountLookup()
		{
			// Each selection triggers RaiseCommandChanges so the replace button's enabled state
			// follows the lookup. The filter limits results to active, non-paying accounts of code
			// posting type within _chartHeaderId.
			AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, (ChartAccountDetailResponseViewModel selectedItem) => { RaiseCommandChanges(); }, "CreateInvoiceChartHeaderId")
			{
				AllowLookup = true,
				Filter = new ChartAccountDetailRequest
				{
					ChartHeaderId = _chartHeaderId,
					ChdPosting = AccountType.Code.GetKeyValue(),
					IsPayingAccount = false,
					FetchOnlyActiveAccounts = true
				}
			};
		}
		#endregion Private Methods

		#region Methods

		/// <summary>
		/// Uses for get Data and other initialisation
		/// </summary>
		/// <param name="parameter"></param>
		protected override void Refresh(object parameter)
		{
			// Parameters must be extracted before the lookup is built, because its filter reads
			// _chartHeaderId.
			ExtractParameters(parameter);
			InitialiseAccountLookup();
			base.Refresh(parameter);
		}
		#endregion Methods

		#region Commands Generated

		private RelayCommand _replaceAccountCodesCommand;

		private bool CanReplaceAccountCodes()
		{
			return AccountLookup != null && AccountLookup.SelectedItem != null;
		}

		private void ReplaceAccountCodes()
		{
			// Rechecked because Execute can be called without CanExecute. With no callback,
			// nothing happens and the dialog stays open.
			if (CanReplaceAccountCodes() && _saveExecuted != null)
			{
				_saveExecuted.Invoke(AccountLookup.SelectedItem);

				CloseAfterSave();
			}
		}

		public override void RaiseCommandChanges()
		{
			if (_replaceAccountCodesCommand != null)
			{
				_replaceAccountCodesCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// To free the resources used by the viewmodel
		/// </summary>
		public override void Cleanup()
		{
			// Drops the command and callback so the dialog keeps no reference to its opener, and
			// cleans up the lookup it created.
			_replaceAccountCodesCommand = null;

			if (_saveExecuted != null)
			{
				_saveExecuted = null;
			}

			if (AccountLookup != null)
			{
				AccountLookup.Cleanup();
				AccountLookup = null;
			}

			base.Cleanup();
		}

		#endregion Commands Generated
	}
}
