namespace EvraTo.Framework.HazOcs.View.Summary
{
    #region Using Directives

    using System.Windows.Controls;

    using Common;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for AccidentSummaryView.xaml
    /// </summary>
    public partial class AccidentSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccidentSummaryView"/> class.
        /// </summary>
        public AccidentSummaryView()
        {
            // Builds the element tree from the XAML, so every named control stays null until this
            // call returns.
            InitializeComponent();
        }
    }
}
