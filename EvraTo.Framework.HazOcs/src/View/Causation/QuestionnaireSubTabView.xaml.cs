/*
 * WPF user control whose code-behind only constructs the view described by its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Causation
{
    /// <summary>
    /// Interaction logic for QuestionnaireSubTabView.xaml
    /// </summary>
    public partial class QuestionnaireSubTabView : UserControl
    {
        public QuestionnaireSubTabView()
        {
            // Loads the markup, which creates the named child controls this class can then
            // reference.
            InitializeComponent();
        }
    }
}
