/*
 * Code-behind for a WPF tab user control; its content and behavior are declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.View.Fleet.SubView;
public partial class OfficeTabView : UserControl
{
    public OfficeTabView()
    {
        InitializeComponent();
    }
}
