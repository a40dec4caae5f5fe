using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for MapRankEquivalentDialogView.xaml
    /// </summary>
    public partial class MapRankEquivalentDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of MapRankEquivalentDialogView class.
        /// </summary>
        public MapRankEquivalentDialogView()
        {
            // Every element declared in the XAML markup is created here, so any code touching
            // named elements must come after this call.
            InitializeComponent();
        }
    }
}
