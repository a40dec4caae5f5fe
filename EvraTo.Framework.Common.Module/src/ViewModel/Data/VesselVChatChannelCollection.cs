/*
 * Loads a vessel's chat channels for the stored request and exposes them through the base channel
 * collection. One fetch marks the collection busy, replaces the cancellation token, and awaits the
 * vessel service. It then either appends view models for the returned channels and selects the
 * first, or clears the selection when nothing came back.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VesselVChatChannelCollection : VChatChannelCollection
    {
        /// <summary>
        /// The vessel's channels the request names.
        /// </summary>
        public VesselVChatChannelCollection(EvraTo.Framework.Common.Model.VChat.VChatChannelItemRequest request, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(request, context)
        {
        }

        #region Public Methods        

        /// <summary>
        /// A new token is created for each call after the previous one is released. Cancellation is
        /// swallowed and busy is removed in finally, so a cancelled call still returns normally.
        /// </summary>
        public override async Task GetShipsureChannels()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            EvraTo.Framework.Common.Model.Marine.Common.InternetResponse<System.Collections.Generic.List<EvraTo.Framework.Common.Model.VChat.VChatChannelItemResponse>> response = null;
            try
            {
                // With no request, response stays null and control falls through to the branch
                // that clears the selection.
                if (_request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetShipsureChannels(_request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // AddRange appends to whatever items are already present. Each new item gets this
            // collection's OnViewChatClick handler.
            if (response?.Result != null && response.Result.Any())
            {
                AddRange(response.Result.Select(
                    x => new VChatChannelItemResponseViewModel(x, NavigationContext) { OnViewChatClick = OnViewChatClick }));
                SelectedChat = this.FirstOrDefault();
            }
            else
            {
                // Writes the backing field directly and raises both notifications by hand.
                // Cancelled, failed-null and empty results all end here.
                _selectedChat = null;
                RaisePropertyChanged(() => SelectedChat);
                RaiseOnSelectedChannelChanged();
            }
        }
        #endregion Public Methods
    }
}
