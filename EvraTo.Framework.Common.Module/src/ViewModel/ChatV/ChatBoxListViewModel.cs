/*
 * Holds chat box view models as an observable, change-notifying collection.
 */
using System.Collections.ObjectModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ChatV
{
    public class ChatBoxListViewModel : ObservableCollection<ChatBoxViewModel>
    {
    }
}
