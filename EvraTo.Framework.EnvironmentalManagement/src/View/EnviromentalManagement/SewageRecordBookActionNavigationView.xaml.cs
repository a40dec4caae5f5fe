/*
 * A WPF user control whose code-behind holds only a constructor, so its layout and any interaction
 * are defined in the XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for SewageRecordBookActionNavigationView.xaml
    /// </summary>
    public partial class SewageRecordBookActionNavigationView : UserControl
    {
        public SewageRecordBookActionNavigationView()
        {
            // Builds the control's element tree from its markup; leave it as the constructor's
            // only required step.
            this.InitializeComponent();
        }
    }
}
