/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for OverviewView.xaml
    /// </summary>
    public partial class OverviewView : UserControl
    {

        public OverviewView()
        {
            // Builds the controls declared in the markup.
            this.InitializeComponent();

        }
    }
}
