/*
 * Lets the user change the customer's purchase-order number on a sales order in a dialog. Refresh
 * reads the company id and order number from a dictionary parameter, loads the order's customer
 * details, and then looks up the customer's company name. Edits to the PO number raise command
 * changes, which mark the dialog dirty and so enable Save once the initial load is over. Save
 * sends the new number; on success it alerts, broadcasts a list-refresh message and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer;
using CompanyMaintainer = EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// ViewModel for editing the custOrderNumber (PO Number).
    /// </summary>
    public class EntitySalesQuoteEditPoDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Company id and order number taken from Refresh; Save sends both back unchanged.
        /// </summary>
        private string _coyId;
        private string _orderNo;
        private SalesOrderCustomerDetail _customerDetails;

        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                Set(() => CustomerName, ref _customerName, value);
            }
        }

        private string _custCoyId;
        public string CustCoyId
        {
            get { return _custCoyId; }
            set
            {
                Set(() => CustCoyId, ref _custCoyId, value);
            }
        }
        
        private string _custOrderNumber;
        public string CustOrderNumber
        {
            get { return _custOrderNumber; }
            set
            {
                // Only a real change raises command changes; assigning the same value again does
                // nothing.
                if (Set(() => CustOrderNumber, ref _custOrderNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the Save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public EntitySalesQuoteEditPoDialogViewModel()
            : base("Edit PO Number", "Edit PO Number")
        {
        }

        /// <summary>
        /// Stays true until the first Refresh with a dictionary parameter has loaded the customer
        /// details, so values assigned during that load are not taken as user edits.
        /// </summary>
        private bool _isInitialLoad = true;

        protected override async void Refresh(object parameter)
        {
            // A missing or non-dictionary parameter skips the load and only runs the base refresh;
            // a missing key leaves the id or order number null.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                _coyId = param.ContainsKey("AccountingCompanyId") ? Convert.ToString(param["AccountingCompanyId"]) : null;
                _orderNo = param.ContainsKey("OrderNumber") ? Convert.ToString(param["OrderNumber"]) : null;

                // The previous token is released before a new one is made for this load, and the
                // company lookup later reads it as the current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                await Task.WhenAll(new Task[] { GetCustomerDetails(token) });

                _isInitialLoad = false;
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Gets customer details for the given sales order
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task GetCustomerDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled request leaves _customerDetails as it was before this call, so
                // details from an earlier load may be applied again.
                _customerDetails = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderCustomerDetail(_coyId, _orderNo, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (_customerDetails != null)
            {
                CustCoyId = _customerDetails.CustCoyId;
                CustOrderNumber = _customerDetails.CustOrderNumber;
                await GetCompanyDetailsByCmpId(_customerDetails.CustCmpId);
            }
        }

        /// <summary>
        /// Gets company details by cmpId
        /// </summary>
        /// <param name="cmpId"></param>
        /// <returns></returns>
        private async Task GetCompanyDetailsByCmpId(string cmpId)
        {
            CompanyMaintainer.CompanyRequestDetails cmpDetails = null;

            AddIsBusy();
            try
            {
                cmpDetails = await VMService.DataService.ShipsureMaintainerService.CompanyDetailsByCmpId(cmpId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (cmpDetails != null)
            {
                CustomerName = cmpDetails.CompanyName;
            }
        }

        /// <summary>
        /// Save is enabled only after RaiseCommandChanges has marked the dialog dirty, that is,
        /// after a PO-number edit that follows the initial load.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        private async void Save()
        {
            // A cancelled save leaves result null, which falls through to the error alert.
            DataServices.Shared.Contracts.UpdateResponse<bool> result = null;

            var request = new SaveCustomerPoNumberRequest()
            {
                CoyId = _coyId,
                SloOrderNo = _orderNo,
                SloCustOrderNumber = CustOrderNumber
            };

            AddIsBusy();
            try
            {
                result = await VMService.DataService.SalesOrderServiceCoreAPI.SaveCustomerPoNumber(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Customer PO number updated successfully.");
                // Send refresh notification to the parent list
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshList");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to update customer PO number.");
            }
        }

        public override void RaiseCommandChanges()
        {
            // Dirty marking needs two things: the Save command must exist, which happens once
            // SaveCommand is read, and the initial load must be over. For example, the PO number
            // set by GetCustomerDetails during Refresh arrives while _isInitialLoad is still true,
            // so Save stays disabled.
            if (_saveCommand != null)
            {
                if (!_isInitialLoad)
                {
                    AddIsDirty();
                    _saveCommand.RaiseCanExecuteChanged();
                }
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
