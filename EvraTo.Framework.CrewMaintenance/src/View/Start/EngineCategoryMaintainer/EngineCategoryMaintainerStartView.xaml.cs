/*
 * Holds only the constructor of a WPF user control, whose layout lives in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.EngineCategoryMaintainer
{
    /// <summary>
    /// Interaction logic for EngineCategoryMaintainerStartView.xaml
    /// </summary>
    public partial class EngineCategoryMaintainerStartView : UserControl
    {
        public EngineCategoryMaintainerStartView()
        {
            // Runs first so that elements named in the XAML exist before the control is shown.
            InitializeComponent();
        }
    }
}
