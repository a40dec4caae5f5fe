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
    }
}
