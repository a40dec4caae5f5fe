/*
 * Code-behind for a WPF user control, with no logic beyond loading its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View.Start.Tasks
{
    /// <summary>
    /// Interaction logic for PortTaskBoardView.xaml
    /// </summary>
    public partial class PortTaskBoardView : UserControl
    {
        public PortTaskBoardView()
        {
            // Builds the visual tree from the markup.
            InitializeComponent();
        }
    }
}
