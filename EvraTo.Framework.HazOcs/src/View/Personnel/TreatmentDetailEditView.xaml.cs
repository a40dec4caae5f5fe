/*
 * Code-behind for the treatment detail edit control, with no logic beyond loading its XAML in the
 * constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel
{
    /// <summary>
    /// Interaction logic for TreatmentDetailEditView.xaml
    /// </summary>
    public partial class TreatmentDetailEditView : UserControl
    {
        public TreatmentDetailEditView()
        {
            InitializeComponent();
        }
    }
}
