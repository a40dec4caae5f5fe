/*
 * WPF user control whose constructor does nothing beyond loading its XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    public partial class AddEditSurveysDialogView : UserControl
    {
        public AddEditSurveysDialogView()
        {
            InitializeComponent();
        }
    }
}
