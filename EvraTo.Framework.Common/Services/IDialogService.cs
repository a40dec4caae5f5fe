using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Shows alerts, confirmations, file dialogs and registered views as dialogs.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows <paramref name="messagePrompt"/> as a notification of kind <paramref name="type"/>.
        /// </summary>
        Task AlertOnUI(MessageType type, string messagePrompt);

        /// <summary>
        /// Shows <paramref name="messagePrompt"/> as an information notification.
        /// </summary>
        Task AlertOnUI(string messagePrompt);

        /// <summary>
        /// Asks <paramref name="messagePrompt"/> as a yes/no question and returns the answer.
        /// </summary>
        MessageDialog QuestionOnUI(MessageType type, string messagePrompt);

        /// <summary>
        /// Shows a message the user must acknowledge.
        /// </summary>
        void Alert(string message);

        /// <summary>
        /// Shows an alert described by <paramref name="parameters"/>.
        /// </summary>
        void Alert(DialogParameters parameters);

        /// <summary>
        /// Asks the user to confirm; the parameters' Closed action receives the answer.
        /// </summary>
        void Confirm(DialogParameters parameters);

        /// <summary>
        /// Asks the user to confirm <paramref name="message"/>; <paramref name="closed"/> receives the answer.
        /// </summary>
        void Confirm(string message, Action<bool?> closed);

        /// <summary>
        /// Shows a dialog with the buttons of <paramref name="parameters"/>; the pressed button's action runs.
        /// </summary>
        void Custom(DialogParametersExtended parameters);

        /// <summary>
        /// Lets the user choose files to open; <paramref name="callback"/> receives the result and the parameters with the chosen files.
        /// </summary>
        void OpenFileDialog(FileDialogParameters parameters, Action<bool?, FileDialogParameters> callback);

        /// <summary>
        /// Lets the user choose where to save; <paramref name="callback"/> receives the result and the parameters with the chosen file.
        /// </summary>
        void SaveFileDialog(FileDialogParameters parameters, Action<bool?, FileDialogParameters> callback);

        /// <summary>
        /// Lets the user choose a folder; <paramref name="callback"/> receives the result and the parameters with the chosen folder.
        /// </summary>
        void FolderBrowserDialog(FolderDialogParameters parameters, Action<System.Windows.Forms.DialogResult, FolderDialogParameters> callback);

        /// <summary>
        /// Opens a registered view as a dialog in a context opened from <paramref name="navigationContext"/>;
        /// the view model is built with <paramref name="overrides"/>.
        /// </summary>
        void ShowInContext(string modulePath, string viewName, ResolverOverride overrides, INavigationContext navigationContext);

        /// <summary>
        /// Opens a registered view as a dialog in a context opened from <paramref name="navigationContext"/>,
        /// passing <paramref name="parameter"/> to its view model.
        /// </summary>
        void ShowInContext(string modulePath, string viewName, object parameter, INavigationContext navigationContext);
    }
}
