namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleViaMOC
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RescheduleViaMocView.xaml
    /// </summary>
    public partial class RescheduleViaMocView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RescheduleViaMocView"/> class
        /// </summary>
        public RescheduleViaMocView()
        {
            // Builds the XAML tree and the named fields, including the due-date picker and the
            // associated jobs grid, before any use.
            this.InitializeComponent();
        }
    }
}
