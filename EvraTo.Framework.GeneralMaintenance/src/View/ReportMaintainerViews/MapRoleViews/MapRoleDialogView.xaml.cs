/*
 * Code-behind for a WPF user control whose layout is declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.MapRoleViews
{
    /// <summary>
    /// Interaction logic for MapRoleDialogView.xaml
    /// </summary>
    public partial class MapRoleDialogView : UserControl
    {

        public MapRoleDialogView()
        {
            // InitializeComponent loads the XAML markup and builds the control's elements, so
            // nothing declared there exists before this call.
            InitializeComponent();
        }
    }
}
