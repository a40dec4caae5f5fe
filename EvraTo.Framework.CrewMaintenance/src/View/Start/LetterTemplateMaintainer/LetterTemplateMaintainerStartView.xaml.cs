/*
 * Code-behind for another WPF user control; everything it displays is declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for LetterTemplateMaintainerStartView.xaml
    /// </summary>
    public partial class LetterTemplateMaintainerStartView : UserControl
    {
        public LetterTemplateMaintainerStartView()
        {
            // Creates the XAML-declared elements before the control is shown or measured.
            InitializeComponent();
        }
    }
}
