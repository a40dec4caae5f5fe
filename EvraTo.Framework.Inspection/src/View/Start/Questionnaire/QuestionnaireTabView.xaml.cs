/*
 * WPF user control whose content is defined solely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Questionnaire
{
    public partial class QuestionnaireTabView : UserControl
    {
        public QuestionnaireTabView()
        {
            // Builds the declared element tree.
            InitializeComponent();
        }
    }
}
