using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Overloads of the dialog service's calls: the Windows Forms button set, and the names a confirmation
    /// is called with.
    /// </summary>
    public static class DialogServiceExtensions
    {
        /// <summary>
        /// Shows <paramref name="messagePrompt"/> as a notification of kind <paramref name="type"/>; a
        /// notification is acknowledged with OK, so <paramref name="buttons"/> does not change what is shown.
        /// </summary>
        public static Task AlertOnUI(this IDialogService dialogService, MessageType type, System.Windows.Forms.MessageBoxButtons buttons, string messagePrompt)
        {
            return dialogService.AlertOnUI(type, messagePrompt);
        }

        /// <summary>
        /// Asks the user to confirm the text <paramref name="context"/>; <paramref name="onCompleted"/>
        /// receives the answer.
        /// </summary>
        public static void Confirm(this IDialogService dialogService, string context, System.Action<bool?> onCompleted)
        {
            dialogService.Confirm(context, onCompleted);
        }

        /// <summary>
        /// Shows the notification of kind <paramref name="MessageType"/> with the text <paramref name="Content"/>,
        /// for callers that name the arguments.
        /// </summary>
        public static Task AlertOnUI(this IDialogService dialogService, MessageType MessageType, string Content)
        {
            return dialogService.AlertOnUI(MessageType, Content);
        }

        /// <summary>
        /// Shows the notification of kind <paramref name="messageType"/> with the text <paramref name="message"/>,
        /// for callers that name the arguments message first.
        /// </summary>
        public static Task AlertOnUI(this IDialogService dialogService, string message, MessageType messageType)
        {
            return dialogService.AlertOnUI(messageType, message);
        }

        /// <summary>
        /// Shows the messages as one alert, one message a line.
        /// </summary>
        public static void Alert(this IDialogService dialogService, System.Collections.Generic.IEnumerable<string> messages)
        {
            dialogService.Alert(string.Join(System.Environment.NewLine, messages));
        }
    }
}
