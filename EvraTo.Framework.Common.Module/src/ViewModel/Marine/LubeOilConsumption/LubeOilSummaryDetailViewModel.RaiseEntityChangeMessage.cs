using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public partial class LubeOilSummaryDetailViewModel
    {
        /// <summary>
        /// Tells the listeners in this navigation context that this summary changed.
        /// </summary>
        public void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            Messenger.Default.Send(new EntityChangedMessage<LubeOilSummaryDetailViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }
    }
}
