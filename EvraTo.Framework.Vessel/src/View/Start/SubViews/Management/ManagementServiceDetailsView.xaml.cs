/*
 * Code-behind for a WPF user control; all content comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    public partial class ManagementServiceDetailsView : UserControl
    {
        public ManagementServiceDetailsView()
        {
            InitializeComponent();
        }
    }
}
