/*
 * WPF user control code-behind that holds no logic beyond loading its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for LetterTemplateMaintainerStartItemView.xaml
    /// </summary>
    public partial class LetterTemplateMaintainerStartItemView : UserControl
    {
        public LetterTemplateMaintainerStartItemView()
        {
            // Builds the element tree declared in XAML; named elements are null until this call
            // runs.
            InitializeComponent();
        }
    }
}
