/*
 * Two tab view models that show the chats tied to a purchase order, one using the common chat list
 * and one using the vessel chat list. Each builds a channel filter from the company id and order
 * number given to its constructor and passes it to a detail view model it creates once. When that
 * detail view reports a finished refresh, the tab title is rewritten with the chat count. Cleanup
 * runs on the UI dispatcher and disposes the detail view before the base tab.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.TreeView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VChat;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Order chat tab backed by CommonVChatListDetailViewModel; its title always has the form
    /// "CHATS (n)".
    /// </summary>
    public class OrderVChatViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ViewOrderParamters>
    {
        private string _orderNumber;
        private string _accountingCompanyId;
        private CommonVChatListDetailViewModel _vchatView;
        public CommonVChatListDetailViewModel VChatView
        {
            get { return _vchatView; }
            set { Set(() => VChatView, ref _vchatView, value); }
        }
        /// <summary>
        /// The title starts at "CHATS (0)" until the first refresh calls SetTitle; the detail view
        /// is built here, so both ids must already be stored.
        /// </summary>
        public OrderVChatViewModel(INavigationContext context, string accountingCompanyId, string orderNumber) : base(context, "CHATS (0)", false)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            InitialiseVChatView();
        }
        private VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            // Whitespace-only values count as blank, and if either id is blank the method returns
            // null instead of a partial filter.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                // Both tags must match exactly and are joined with AND, so for company "01" and
                // order "PO5" only channels tagged with both values are requested.
                var request = new VChatChannelItemRequest
                {
                    tags = new List<VChatChannelTags>
                {
                    new VChatChannelTags { key= "COYID", exactMatch = true, value = _accountingCompanyId },
                    new VChatChannelTags { key= "ORDER", exactMatch = true, value = _orderNumber },
                },
                    Operator = "AND"
                };
                return request;
            }
            return null;                       
        }
        #region Detail View Model Initialisation

        private void InitialiseVChatView()
        {
            // The guard keeps a repeated call from replacing a detail view that already exists.
            if (_vchatView == null)
            {
                // Going through the property raises the change notification, and the SetTitle
                // callback ties the tab caption to each completed refresh.
                VChatView = new CommonVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
                {
                    OnVChatRefreshComplete = SetTitle
                };
            }
        }
        private void SetTitle()
        {
            // With three chats ItemsCount gives "CHATS (3)"; a missing view, a null list or an
            // empty list all give "CHATS (0)".
            if (_vchatView != null && _vchatView.VChats != null && _vchatView.VChats.Any())
            {
                Title = "CHATS (" + _vchatView.VChats.ItemsCount.ToString() + ")";
            }
            else
            {
                Title = "CHATS (0)";
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Invoke blocks until the lambda has run on the UI thread, so the child cleanup and
            // the base cleanup finish before this method returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if(_vchatView != null)
                {
                    _vchatView.Cleanup();
                    // After the field is cleared, any later SetTitle call falls through to "CHATS
                    // (0)".
                    _vchatView = null;
                }
                base.Cleanup();
            });
        }
    }

    /// <summary>
    /// Vessel variant with the same filter, title and cleanup logic, differing only in the detail
    /// view type it creates.
    /// </summary>
    public class OrderVesselVChatViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ViewOrderParamters>
    {
        private string _orderNumber;
        private string _accountingCompanyId;
        private EvraTo.Framework.Common.Module.ViewModel.Data.CommonVesselVChatListDetailViewModel _vchatView;
        public EvraTo.Framework.Common.Module.ViewModel.Data.CommonVesselVChatListDetailViewModel VChatView
        {
            get { return _vchatView; }
            set { Set(() => VChatView, ref _vchatView, value); }
        }
        public OrderVesselVChatViewModel(INavigationContext context, string accountingCompanyId, string orderNumber) : base(context, "CHATS (0)", false)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            InitialiseVChatView();
        }
        private VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            // Same rule as above: both ids must be non-blank, otherwise no request is built and
            // null is passed on.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                var request = new VChatChannelItemRequest
                {
                    tags = new List<VChatChannelTags>
                {
                    new VChatChannelTags { key= "COYID", exactMatch = true, value = _accountingCompanyId },
                    new VChatChannelTags { key= "ORDER", exactMatch = true, value = _orderNumber },
                },
                    Operator = "AND"
                };
                return request;
            }
            return null;
        }
        #region Detail View Model Initialisation

        private void InitialiseVChatView()
        {
            if (_vchatView == null)
            {
                // The vessel detail view gets the same AND filter and the same title callback.
                VChatView = new CommonVesselVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest())
                {
                    OnVChatRefreshComplete = SetTitle
                };
            }
        }
        private void SetTitle()
        {
            if (_vchatView != null && _vchatView.VChats != null && _vchatView.VChats.Any())
            {
                // The count comes from ItemsCount, so with five vessel chats the title reads
                // "CHATS (5)".
                Title = "CHATS (" + _vchatView.VChats.ItemsCount.ToString() + ")";
            }
            else
            {
                Title = "CHATS (0)";
            }
        }
        #endregion

        public override void Cleanup()
        {
            // The child is cleaned up and released before base.Cleanup, all inside one synchronous
            // UI-thread call.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (_vchatView != null)
                {
                    _vchatView.Cleanup();
                    _vchatView = null;
                }
                base.Cleanup();
            });
        }
    }
}
