namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for OverviewSearchDialogView.xaml
    /// </summary>
    public partial class OverviewSearchDialogView : UserControl
    {
        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewSearchDialogView" /> class.
        /// </summary>
        public OverviewSearchDialogView()
        {
            // Loads the XAML and assigns the named elements, so no named control may be touched
            // before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
