/*
 * Hosts the "Add Customer" dialog for a company's customer group mapping. RefreshAsync reads an
 * optional parameter dictionary and builds a new AddCustomerEditableCollectionViewModel from it.
 * It hands that collection this dialog's Close as the after-save callback, so a successful save
 * closes the dialog. Close clears dirty state at three levels before closing, and Cleanup tears
 * down the collection and drops the parent's refresh callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AddCustGroupMaintainerDialogViewModel : BaseNavigationViewModel
    {
        private Action _refreshList;
        private string _coyId;
        private string _chhId;
        private AddCustomerEditableCollectionViewModel _customerCompanyList;
        public AddCustomerEditableCollectionViewModel CustomerCompanyList
        {
            get { return _customerCompanyList; }
            set { Set(() => CustomerCompanyList, ref _customerCompanyList, value); }
        }
        /// <summary>
        /// The same format string goes to the base twice; RefreshAsync later replaces Title with
        /// the company id filled in.
        /// </summary>
        public AddCustGroupMaintainerDialogViewModel() : base("Add Customer - {0}", "Add Customer - {0}")
        {

        }
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            // With a null parameter only Refresh runs, so the fields and any existing collection
            // stay as they were.
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                // Each key is optional, and a missing key leaves the matching field at its earlier
                // value.
                if (param.ContainsKey("CoyId") == true)
                {
                    _coyId = param["CoyId"] as string;
                }

                if (param.ContainsKey("ChartHeaderId") == true)
                {
                    _chhId = param["ChartHeaderId"] as string;
                }

                if (param.ContainsKey("RefreshList") == true)
                {
                    _refreshList = (Action)param["RefreshList"];
                }

                List<CustGroupMappedResponse> childList = null;
                if (param.ContainsKey("CustomerList") == true)
                {
                    // If this stays null, the collection starts with an empty list of existing
                    // customer ids.
                    childList = param["CustomerList"] as List<CustGroupMappedResponse>;
                }

                Title = string.Format("Add Customer - {0}", _coyId);
                // The collection gets the parent's navigation context rather than this dialog's
                // own, and this dialog's Close as its close-after-save action.
                CustomerCompanyList = new AddCustomerEditableCollectionViewModel(NavigationContext.ParentNavigationContext, _coyId, _chhId, Close, _refreshList, childList);
            }

            Refresh(parameter);
        }

        public override void Close()
        {
            // Dirty flags are cleared on this view model, its navigation context and the parent
            // context before CloseAfterSave and base.Close run.
            ClearIsDirty();
            NavigationContext.ClearIsDirty();
            NavigationContext.ParentNavigationContext.ClearIsDirty();
            CloseAfterSave();
            base.Close();
        }

        public override void Cleanup()
        {
            if (CustomerCompanyList != null)
            {
                // The collection is cleaned up before the reference is dropped.
                CustomerCompanyList.Cleanup();
                CustomerCompanyList = null;
            }

            _refreshList = null;

            base.Cleanup();
        }
    }
}
