/*
 * Code-behind for the overview view that Prism places into the overview region. It only loads the
 * XAML, and its header Loaded handler has an empty body.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.View.Overview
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
