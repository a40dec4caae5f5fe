namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SelectPortDialogView.xaml
    /// </summary>
    public partial class SelectPortDialogView : UserControl
    {
        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPortDialogView" /> class.
        /// </summary>
        public SelectPortDialogView()
        {
            // Loads the XAML and wires the named elements; GridViewPorts and the buttons stay null
            // until it runs.
            this.InitializeComponent();
        }

        #endregion
    }
}
