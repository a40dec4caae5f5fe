/*
 * Code-behind for a WPF user control; it only loads the content described in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for WorkAndRestCrewView.xaml
    /// </summary>
    public partial class WorkAndRestCrewView : UserControl
    {
        public WorkAndRestCrewView()
        {
            // Named XAML elements are null until this runs.
            InitializeComponent();
        }
    }
}
