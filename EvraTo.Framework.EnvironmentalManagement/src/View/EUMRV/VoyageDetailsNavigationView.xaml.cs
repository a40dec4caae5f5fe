/*
 * WPF user control whose constructor only calls InitializeComponent to load its XAML layout, with
 * no other logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    public partial class VoyageDetailsNavigationView : UserControl
    {
        public VoyageDetailsNavigationView()
        {
            InitializeComponent();    
        }
    }
}
