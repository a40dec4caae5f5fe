/*
 * Code-behind for a user control whose constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Overview
{
    /// <summary>
    ///     Interaction logic for OverviewView.xaml
    /// </summary>
    public partial class OverviewView : UserControl
    {
        public OverviewView()
        {
            InitializeComponent();
        }
    }
}
