/*
 * A WPF user control that holds no logic of its own; everything comes from its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers.Common;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewCombineDialogView.xaml
    /// </summary>
    public partial class CrewCombineDialogView : UserControl
    {
        public CrewCombineDialogView()
        {
            // Loads the markup, so nothing in the XAML exists before this line.
            InitializeComponent();
        }
    }
}
