/*
 * WPF code-behind for a user control that only builds its content from the paired XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for CheckSparesView.xaml
    /// </summary>
    public partial class CheckSparesView : UserControl
    {
        public CheckSparesView() 
        {
            // Creates the XAML-defined elements and their bindings.
            InitializeComponent();
        }
    }
}
