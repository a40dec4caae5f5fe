/*
 * Shows a vessel's chat channel list by swapping a VesselVChatChannelCollection in for the list
 * the base detail view model builds, wired so that viewing a chat opens its channel and selection
 * changes reach this view model.
 */
using System;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonVesselVChatListDetailViewModel : VChat.CommonVChatListDetailViewModel
    {
        public CommonVesselVChatListDetailViewModel(INavigationContext context, EvraTo.Framework.Common.Model.VChat.VChatChannelItemRequest request)
            : base(context, request)
        {
        }

        protected override VChatChannelCollection GetVChatsListObject()
        {

            // Built from the base's channel request and navigation context, so it queries the same
            // channels the base would.
            return new VesselVChatChannelCollection(this.GetVChatChannelItemRequest(), this.NavigationContext)
            {
                OnViewChatClick = new Action<string>(this.OpenChannel),
                OnSelectedChannelChanged = new Action<VChatChannelItemResponseViewModel>(this.OnSelectedChatChanged)
            };


        }


    }
  
}
