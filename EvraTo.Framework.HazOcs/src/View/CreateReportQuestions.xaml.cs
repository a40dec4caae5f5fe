/*
 * Code-behind for the report questions control; registered without a view model, it only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for CreateReportQuestions.xaml
    /// </summary>
    public partial class CreateReportQuestions : UserControl
    {
        public CreateReportQuestions()
        {
            InitializeComponent();
        }
    }
}
