/*
 * Code-behind for the overview user control; its constructor only builds the XAML-declared element
 * tree through InitializeComponent, adding no state or behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Overview
{
    /// <summary>
    /// Interaction logic for OverviewView.xaml
    /// </summary>
    public partial class OverviewView : UserControl
    {
        public OverviewView()
        {
            InitializeComponent();
        }

        private void OverviewHeaderControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
