namespace EvraTo.Framework.GrossPayroll.View.Start
{
    using System.Windows;
    /// <summary>
    /// Interaction logic for ClientSetupItemView.xaml
    /// </summary>
    public partial class ClientSetupItemView
    {
        public ClientSetupItemView()
        {
            // Loads the XAML for one client's tabs and status; named elements exist only after
            // this call.
            this.InitializeComponent();
        }
    }
}
