using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// RegimeLogsView is the view interface for the Work&Rest Regime History.
    /// </summary>
    public partial class RegimeLogsView : UserControl
    {
        #region Constructor(s)

        /// <summary>
        /// Creates an instance of RegimeLogsView.
        /// </summary>
        public RegimeLogsView()
        {
            // Builds the regime history grid from the XAML; VGridRegimeHistory and its four
            // columns are null before this call.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
