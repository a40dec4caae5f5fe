namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    #region NameSpaces

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for PerformanceEngineDetailsSubTabView.xaml
    /// </summary>
    public partial class PerformanceEngineDetailsSubTabView : UserControl
    {
        #region Constructors/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceEngineDetailsSubTabView"/> class.
        /// </summary>
        public PerformanceEngineDetailsSubTabView()
        {
            // Loads the markup for the engine details sub-tab. Any setup added later belongs after
            // this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
