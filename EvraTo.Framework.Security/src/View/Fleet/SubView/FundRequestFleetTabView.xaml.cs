/*
 * Code-behind for a WPF tab user control with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.View.Fleet.SubView;
public partial class FundRequestFleetTabView : UserControl
{
    public FundRequestFleetTabView()
    {
        InitializeComponent();
    }
}
