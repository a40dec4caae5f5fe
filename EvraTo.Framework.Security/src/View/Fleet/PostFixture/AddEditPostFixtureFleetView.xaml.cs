/*
 * Code-behind for a WPF user control whose layout and behavior are declared in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.PostFixture;
/// <summary>
/// Interaction logic for AddEditPostFixtureFleetView.xaml
/// </summary>
public partial class AddEditPostFixtureFleetView : UserControl
{
    public AddEditPostFixtureFleetView()
    {
        // Builds the control from XAML; any x:Name fields stay null until this runs.
        InitializeComponent();
    }
}
