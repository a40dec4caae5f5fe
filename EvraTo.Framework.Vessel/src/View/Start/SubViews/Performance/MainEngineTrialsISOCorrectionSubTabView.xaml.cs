namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    #region NameSpaces

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for MainEngineTrialsISOCorrectionSubTabView.xaml
    /// </summary>
    public partial class MainEngineTrialsISOCorrectionSubTabView : UserControl
    {
        #region Constructors/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainEngineTrialsISOCorrectionSubTabView"/> class.
        /// </summary>
        public MainEngineTrialsISOCorrectionSubTabView()
        {
            // InitializeComponent loads the XAML for this sub-tab and connects its named elements,
            // so it must run before any code that uses them.
            this.InitializeComponent();
        }

        #endregion
    }
}
