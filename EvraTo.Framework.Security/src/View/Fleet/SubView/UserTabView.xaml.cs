/*
 * Code-behind for a WPF tab user control.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.View.Fleet.SubView;
public partial class UserTabView : UserControl
{
    public UserTabView()
    {
        // Without this call the control would render empty.
        InitializeComponent();
    }
}
