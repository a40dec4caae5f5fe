/*
 * Shows the read-only details of one pay centre together with its bank file templates and an edit
 * action. The tab reloads through Refresh, which also receives messenger messages that carry a pay
 * centre with the refresh token string; the registration is made in the constructor and removed in
 * Cleanup. Every reload fetches the pay centre by id from the service and replaces the shown
 * detail and bank list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PayCenterDetailsTabViewModel : TabItemViewModel<CostCenterDetailViewModel>
    {
        #region Private Variables
        private string _cenId;
        /// <summary>
        /// Nullable, but Refresh sets it to true or false; it stays null until the first refresh
        /// with a parameter.
        /// </summary>
        private bool? _isBankTemplateVisible;
        private CostCenterDetailViewModel _payCenterDetail;
        private bool _isEditable;
        private List<PayrollBankTemplate> _bankFileMappingList;
        private RelayCommand _editCommand;
        #endregion

        #region Public Properties

        public bool? IsBankTemplateVisible
        {
            get
            {
                return _isBankTemplateVisible;
            }
            set
            {
                Set(() => IsBankTemplateVisible, ref _isBankTemplateVisible, value);
            }
        }

        public CostCenterDetailViewModel PayCenterDetail
        {
            get
            {
                return _payCenterDetail;
            }
            set
            {
                Set(() => PayCenterDetail, ref _payCenterDetail, value);
            }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        public List<PayrollBankTemplate> BankFileMappingList
        {
            get
            {
                return _bankFileMappingList;
            }
            set
            {
                Set(() => BankFileMappingList, ref _bankFileMappingList, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditRecord));
            }
        }
        #endregion

        #region Constructor
        public PayCenterDetailsTabViewModel(INavigationContext NavigationContext)
            : base(NavigationContext, "PAY CENTRE DETAILS", false)
        {
            Messenger.Default.Register<CostCenterDetailViewModel>(this,
            "PayCenterRefreshToken", Refresh);

            // The edit permission is read once, at construction, from a module security key, and
            // refreshes do not check it again.
            IsEditable = VMService.ModuleService.GetSecurityKey("GrossPayroll",
                "FA6C6DDA-0917-4266-A1A6-9DC36FE2C1D3").Permission;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The bank list is cleared in place before the reload. A null parameter keeps the previous
        /// pay centre id and reloads that centre. Bank templates are hidden when IsAps or
        /// IsShipManOffice is true, and a null flag counts as false: IsAps null with
        /// IsShipManOffice true gives false.
        /// </summary>
        public override void Refresh(CostCenterDetailViewModel parameter)
        {
            if (BankFileMappingList != null)
            {
                BankFileMappingList.Clear();
            }

            if (parameter != null)
            {
                _cenId = parameter.CenId;
                IsBankTemplateVisible = !((parameter.IsAps.HasValue && parameter.IsAps.Value) || (parameter.IsShipManOffice.HasValue && parameter.IsShipManOffice.Value));
            }

            if (!string.IsNullOrWhiteSpace(_cenId))
            {
                GetPaycenterDetails(_cenId);
            }
        }

        /// <summary>
        /// A cancelled or empty result keeps whatever detail was shown before; only when none
        /// exists yet is a blank view model created, so bindings always have an object. The bank
        /// list comes from the loaded entity's BankFiles.
        /// </summary>
        private async Task GetPaycenterDetails(string cenId)
        {
            CostCenterDetail result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterDetailById(cenId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                PayCenterDetail = new CostCenterDetailViewModel(result, NavigationContext);
                BankFileMappingList = PayCenterDetail.Entity.BankFiles;
            }

            if (PayCenterDetail == null)
            {
                PayCenterDetail = new CostCenterDetailViewModel();
            }
        }

        private void EditRecord()
        {
            // Opens the add/edit view for the pay centre id kept from the last refresh.
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditPayCenterMaintairDetailsView(NavigationContext, _cenId);
        }

        /// <summary>
        /// Unregisters from the messenger first, so messages carrying the refresh token no longer
        /// reach Refresh, and then releases the detail and the bank list.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<CostCenterDetailViewModel>(this, "PayCenterRefreshToken", Refresh);

            if (PayCenterDetail != null)
            {
                PayCenterDetail.Cleanup();
                PayCenterDetail = null;
            }

            if (BankFileMappingList != null)
            {
                BankFileMappingList.Clear();
                BankFileMappingList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
