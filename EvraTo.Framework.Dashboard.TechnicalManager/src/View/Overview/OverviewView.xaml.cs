/*
 * Code-behind for the overview view; the constructor only loads its XAML markup.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.Overview
{
    public partial class OverviewView
    {
        public OverviewView()
        {
            InitializeComponent();
        }
    }
}
