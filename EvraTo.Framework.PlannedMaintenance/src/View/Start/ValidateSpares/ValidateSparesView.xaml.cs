namespace EvraTo.Framework.PlannedMaintenance.View.Start.ValidateSpares
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for <see cref="ValidateSparesView" /> XAML.
    /// </summary>
    public partial class ValidateSparesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateSparesView" /> class.
        /// </summary>
        public ValidateSparesView()
        {
            // Builds the matches grid and buttons from the XAML. The column and button fields stay
            // null before this call.
            this.InitializeComponent();
        }
    }
}
