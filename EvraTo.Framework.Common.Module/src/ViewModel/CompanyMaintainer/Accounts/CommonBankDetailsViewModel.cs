/*
 * Hosts the bank details tab for a company. The tab owns the collection view model and passes it
 * the company id and read-only flag. Refresh creates the collection on first use, stores the
 * parameter, sets the URL, loads the rows and starts an async check for an "EMPL" service. HasEMPL
 * can also be set by a "ServiceListHasEMPL" messenger notification, which the constructor
 * registers for and Cleanup unregisters. HasEMPL together with two security keys decides
 * ShowViewButton, and GetBankDetailActions builds a menu whose items are gated by security keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonBankDetailsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Private Fields
        /// <summary>
        /// Holds the last parameter that had an Entity; OnSelected and LoadServiceState read it.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;
        private CommonBankDetailsCollectionViewModel _bankDetails;
        private MenuItem _bankDetailsAction;
        /// <summary>
        /// Stays false until the service check or a message sets it, and while it is false
        /// ShowViewButton returns true regardless of permissions.
        /// </summary>
        private bool _hasEMPL;
        #endregion

        /// <summary>
        /// Both keys are read on every get. With HasEMPL true, view denied and modify granted, the
        /// result is true; with both denied, it is false.
        /// </summary>
        public bool ShowViewButton { get { bool canViewBankDetails = VMService.ModuleService.GetSecurityKey(null, "6A4A04C2-0F31-456B-B536-96E0B74C37ED").Permission;
                bool canModifyBankDetails = VMService.ModuleService.GetSecurityKey(null, "DA95F0D7-D4DB-4404-BEC8-D4C342FCCE2D").Permission; 
                if (!_hasEMPL)
                {
                    return true;
                }
                return canViewBankDetails || canModifyBankDetails;
            } }
        /// <summary>
        /// Stays true until the first Refresh that receives a parameter with an Entity.
        /// </summary>
        private bool _isInitialLoad = true;

        public CommonBankDetailsViewModel(INavigationContext navigationContext) : base(navigationContext, "BANK DETAILS", false)
        {
            if (IsInDesignMode)
            {
                // This collection is only for the designer; at runtime Refresh creates it.
                BankDetails = new CommonBankDetailsCollectionViewModel(NavigationContext);
            }
            // The messenger keeps this instance registered as a recipient until Cleanup
            // unregisters it.
            Messenger.Default.Register<NotificationMessage<bool>>(this, OnServiceListChanged);

        }

        #region Public Override Methods
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (BankDetails == null)
            {
                // Created once and reused on every later refresh.
                BankDetails = new CommonBankDetailsCollectionViewModel(NavigationContext);
            }

            // With a null parameter or a null Entity, nothing is updated and the previous state is
            // kept.
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);

                // CompanyId must be set before Refresh, because the collection loads nothing while
                // the id is blank.
                BankDetails.CompanyId = parameter.Entity.CmpId;
                // May be replaced when the collection's refresh reads the company's type details.
                BankDetails.IsReadOnly = parameter.IsFromCompanyMaintainer;
                BankDetails.Refresh();

                // async void and not awaited, so IsInitialLoad turns false before HasEMPL is
                // known.
                LoadServiceState();

                IsInitialLoad = false;
            }
        }

        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                // The URL is set again from the stored parameter on every selection.
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        private void OnServiceListChanged(NotificationMessage<bool> message)
        {
            // Other notifications of the same message type are ignored.
            if(message.Notification == "ServiceListHasEMPL")
            {
                HasEMPL = message.Content;
            }
        }

        private async void LoadServiceState()
        {
            try
            {
                List<SearchCompanyServicesByCompanyIdResponse> result = await VMService.DataService.ShipsureMaintainerService.GetServicesByCompanyIdV2(_currentParameter.Entity.CmpId);

                // A null result, or no service whose CMT_ID is "EMPL", gives false.
                bool hasEMPL = result != null && result.Any(x => x.CMT_ID == "EMPL");
                HasEMPL = hasEMPL;
            }
            catch
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// One key adds View, another adds Edit and Delete, and a third adds Validate IBAN; with
        /// none granted, the menu has no children. The commands come from BankDetails, so it must
        /// exist first.
        /// </summary>
        private MenuItem GetBankDetailActions()
        {
            MenuItem bankDetailAction = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey(null, "6A4A04C2-0F31-456B-B536-96E0B74C37ED").Permission)
            {
                var viewAction = new MenuItem("View", "View Bank Details", "ViewGeometry", BankDetails.ViewCommand) { EllipseSize = 16 };
                bankDetailAction.Items.Add(viewAction);
            }
            if (VMService.ModuleService.GetSecurityKey(null, "DA95F0D7-D4DB-4404-BEC8-D4C342FCCE2D").Permission)
            {
                var viewEdit = new MenuItem("Edit", "Edit Bank Details", "EditGeometry", BankDetails.EditCommand) { EllipseSize = 16 };
                bankDetailAction.Items.Add(viewEdit);
                var viewDelete = new MenuItem("Delete", "Delete Bank Details", "DeleteGeometry", BankDetails.DeleteCommand) { EllipseSize = 16 };
                bankDetailAction.Items.Add(viewDelete);
            }

            var permission = VMService.ModuleService.GetSecurityKey(null, "C957C4C6-433A-40EB-BF5B-F55EE6477D49").Permission;
            
            if (permission) 
            {
                var markAsTa = new MenuItem("Validate IBAN", "Validate IBAN Details", "MarkAsTAGeometry", BankDetails.ValidateIbanCommand) { EllipseSize = 16 };
                bankDetailAction.Items.Add(markAsTa);
            }
           
            return bankDetailAction;
        }
        #endregion

        #region Public Methods
        public override void Cleanup()
        {
            // Unregistering first stops later notifications from reaching an instance being torn
            // down.
            Messenger.Default.Unregister<NotificationMessage<bool>>(this, OnServiceListChanged);
            if (BankDetails != null)
            {
                // The child collection is cleaned up and released together with this tab.
                BankDetails.Cleanup();
                BankDetails = null;
            }
            if (BankDetailsAction != null)
            {
                BankDetailsAction.Cleanup();
                BankDetailsAction = null;
            }
            _currentParameter = null;
            base.Cleanup();
        }
        #endregion

        public CommonBankDetailsCollectionViewModel BankDetails
        {
            get { return _bankDetails; }
            set
            {
                _bankDetails = value;
                RaisePropertyChanged(() => BankDetails);
            }
        }

        public MenuItem BankDetailsAction
        {
            get { return _bankDetailsAction; }
            set
            {
                _bankDetailsAction = value;
                RaisePropertyChanged(() => BankDetailsAction);
            }
        }

        public bool HasEMPL
        {
            get { return _hasEMPL; }
            set
            {
                _hasEMPL = value;
                RaisePropertyChanged(() => HasEMPL);
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                _isInitialLoad = value;
                RaisePropertyChanged(() => IsInitialLoad);
            }
        }
    }
}
