/*
 * Code-behind for a WPF tab user control defined by XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.View.Fleet.SubView;
public partial class PayrollFleetTabView : UserControl
{
    public PayrollFleetTabView()
    {
        // Loads the XAML tree so the control has content to display.
        InitializeComponent();
    }
}
