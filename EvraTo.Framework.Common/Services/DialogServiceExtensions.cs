using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Overloads of the dialog service's calls that take the Windows Forms button set.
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
        /// Shows the notification of kind <paramref name="MessageType"/> with the text <paramref name="Content"/>,
        /// for callers that name the arguments.
        /// </summary>
        public static Task AlertOnUI(this IDialogService dialogService, MessageType MessageType, string Content)
        {
            return dialogService.AlertOnUI(MessageType, Content);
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
