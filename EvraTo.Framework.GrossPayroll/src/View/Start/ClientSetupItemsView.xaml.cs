namespace EvraTo.Framework.GrossPayroll.View.Start
{
    using System.Windows;
    /// <summary>
    /// Interaction logic for ClientSetupItemsView.xaml
    /// </summary>
    public partial class ClientSetupItemsView
    {
        public ClientSetupItemsView()
        {
            // Loads the XAML for the client setup list; named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
