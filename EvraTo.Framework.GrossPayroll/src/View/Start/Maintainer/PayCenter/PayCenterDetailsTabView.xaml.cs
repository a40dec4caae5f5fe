/*
 * WPF user control code-behind whose constructor just loads the paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for PayCenterDetailsTabView.xaml
    /// </summary>
    public partial class PayCenterDetailsTabView : UserControl
    {
        public PayCenterDetailsTabView()
        {
            // Loads the XAML markup; controls named in it are unset until this runs.
            InitializeComponent();
        }
    }
}
