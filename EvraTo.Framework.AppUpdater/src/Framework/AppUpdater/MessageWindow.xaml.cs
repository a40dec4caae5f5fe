/*
 * Shows a non-blocking message owned by the application's main window and decides how that window
 * ends. A success message closes the main window with CloseOnCompletion set. A warning also offers
 * a Cancel button that leaves the main window open and clears its IsBusy flag.
 */
using System.Windows;

namespace EvraTo.Framework.AppUpdater
{
    public enum MessageType
    {
        Success,
        Warning
    }
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : Window
    {
        private MessageType _warningType;
        public MessageWindow()
        {
            InitializeComponent();
        }
        public MessageWindow(string message, MessageType warningType)
        {
            InitializeComponent();
            this.TextBlockMessage.Text = message;
            Owner = Application.Current.MainWindow;
            this._warningType = warningType;
            if (warningType == MessageType.Warning)
            {
                this.ButtonCancel.Visibility = Visibility.Visible;
            }
            Show();
        }

        /// <summary>
        /// Close always closes the main window as well, with CloseOnCompletion set to true only for
        /// success messages and to false for warnings.
        /// </summary>
        private void CloseCommand(object sender, RoutedEventArgs e)
        {
            this.Close();
            (Application.Current.MainWindow as MainWindow).CloseOnCompletion = _warningType == MessageType.Success;
            (Application.Current.MainWindow as MainWindow).Close();
        }

        private void CancelCommand(object sender, RoutedEventArgs e)
        {
            this.Close();
            (Application.Current.MainWindow as MainWindow).IsBusy = false;
        }
    }
}
