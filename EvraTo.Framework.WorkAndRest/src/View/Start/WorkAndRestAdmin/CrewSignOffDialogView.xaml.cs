/*
 * Code-behind for a WPF dialog view; its only logic is loading the layout declared in its XAML.
 */
namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewSignOffDialogView.xaml
    /// </summary>
    public partial class CrewSignOffDialogView
    {
        #region Constructor

        public CrewSignOffDialogView()
        {
            // Builds the elements from the markup; named elements stay null until this runs.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
