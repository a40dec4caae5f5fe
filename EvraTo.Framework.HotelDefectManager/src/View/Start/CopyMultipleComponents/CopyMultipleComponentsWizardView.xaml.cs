/*
 * Code-behind for the WPF user control hosting the copy-multiple-components wizard; its
 * constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.CopyMultipleComponents
{
    /// <summary>
    /// Interaction logic for CopyMultipleComponentsWizardView.xaml
    /// </summary>
    public partial class CopyMultipleComponentsWizardView : UserControl
    {
        public CopyMultipleComponentsWizardView()
        {
            InitializeComponent();
        }
    }
}
