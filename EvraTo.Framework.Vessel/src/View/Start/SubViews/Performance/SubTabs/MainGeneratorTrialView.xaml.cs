using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorTrialView.xaml
    /// </summary>
    public partial class MainGeneratorTrialView : UserControl
    {
        #region <=====---[ Constructors ]---=====>

        /// <summary>
        /// main generator trial view
        /// </summary>
        public MainGeneratorTrialView()
        {
            // Instantiates the trial list layout from XAML, including its action buttons; named
            // elements exist only after this call, so later initialization goes below it.
            InitializeComponent();
        }

        #endregion
    }
}
