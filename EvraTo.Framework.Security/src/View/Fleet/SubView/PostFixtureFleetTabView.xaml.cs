/*
 * Code-behind for a WPF tab user control whose whole behavior comes from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.View.Fleet.SubView;
public partial class PostFixtureFleetTabView : UserControl
{
    public PostFixtureFleetTabView()
    {
        InitializeComponent();
    }
}
