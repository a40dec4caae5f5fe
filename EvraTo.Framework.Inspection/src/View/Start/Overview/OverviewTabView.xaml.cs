/*
 * WPF user control code-behind whose constructor loads its layout from XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for OverviewTabView.xaml
    /// </summary>
    public partial class OverviewTabView : UserControl
    {
        public OverviewTabView()
        {
            // Named XAML elements stay null until this call loads the markup.
            InitializeComponent();
        }
    }
}
