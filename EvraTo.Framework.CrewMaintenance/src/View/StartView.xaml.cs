/*
 * Code-behind for a WPF user control whose constructor only builds the elements declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.CrewMaintenance.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
