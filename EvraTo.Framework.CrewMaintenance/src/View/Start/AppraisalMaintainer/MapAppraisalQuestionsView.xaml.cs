namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for MapAppraisalQuestionsView.xaml.
    /// </summary>
    public partial class MapAppraisalQuestionsView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MapAppraisalQuestionsView" /> class.
        /// </summary>
        public MapAppraisalQuestionsView()
        {
            // InitializeComponent loads the compiled XAML and builds the named elements; it must
            // run first, as anything touching those elements before it finds them null.
            this.InitializeComponent();
        }
    }
}
