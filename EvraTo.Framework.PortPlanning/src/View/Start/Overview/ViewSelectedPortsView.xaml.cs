namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ViewSelectedPortsView.xaml
    /// </summary>
    public partial class ViewSelectedPortsView : UserControl
    {
        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSelectedPortsView" /> class.
        /// </summary>
        public ViewSelectedPortsView()
        {
            // Loads the XAML and wires the named elements; they stay null until this call returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
