/*
 * Code-behind for a WPF UserControl with no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Interaction logic for AddEditCrew.xaml
    /// </summary>
    public partial class AddEditCrew : UserControl
    {
        public AddEditCrew()
        {
            // Loads the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
