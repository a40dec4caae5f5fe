/*
 * Backs a vessel-side chats tab for one hazardous occurrence. The constructor stores the
 * occurrence id and builds a CommonVChatListDetailViewModel that filters channels by an exact
 * match on the "HAZOCC" tag. After every chat refresh the title shows the item count as "CHATS
 * (n)", and Cleanup runs on the application dispatcher.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VChat;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.VChat
{
    public class HazoccVesselVChatTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        private string _hazoccId;
        private CommonVChatListDetailViewModel _vchatView;
        public CommonVChatListDetailViewModel VChatView
        {
            get
            {
                return _vchatView;
            }
            set
            {
                Set(() => VChatView, ref _vchatView, value);
            }
        }
        public HazoccVesselVChatTabViewModel(INavigationContext context, 
            string hazoccId) : base(context, "CHATS (0)", false)
        {
            _hazoccId = hazoccId;
            InitialiseVChatView();
        }

        private VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            // A blank id yields a null request instead of a filter on an empty tag value.
            if (!string.IsNullOrWhiteSpace(_hazoccId))
            {
                var request = new VChatChannelItemRequest()
                {
                    tags = new List<VChatChannelTags>()
                    {
                         new VChatChannelTags()
                         {
                              key = "HAZOCC",
                              exactMatch = true,
                              value = _hazoccId
                         }
                    },
                    Operator = "AND"
                };
                return request;
            }
            return null;
        }

        private void InitialiseVChatView()
        {
            if (_vchatView == null)
            {
                VChatView = new CommonVChatListDetailViewModel(NavigationContext, GetVChatChannelItemRequest());
                // The callback fires after each chat refresh and recomputes the title from the
                // current list.
                VChatView.OnVChatRefreshComplete = SetTitle;
            }
        }
        private void SetTitle()
        {
            if (_vchatView != null && _vchatView.VChats != null && _vchatView.VChats.Any())
                Title = "CHATS (" + _vchatView.VChats.ItemsCount.ToString() + ")";
            else
                Title = "CHATS (0)";
        }
        public override void Cleanup()
        {
            // Runs synchronously on the UI thread, so the chat list and the base are released
            // before Cleanup returns, whichever thread calls it.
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
