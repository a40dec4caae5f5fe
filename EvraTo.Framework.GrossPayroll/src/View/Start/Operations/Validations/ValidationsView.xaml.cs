/*
 * WPF code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Validations
{
    /// <summary>
    /// Interaction logic for ValidationsView.xaml
    /// </summary>
    public partial class ValidationsView : UserControl
    {
        public ValidationsView()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
