using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView()
        {
            // Builds the ribbon, side list and detail area; named fields are null before this.
            InitializeComponent();
        }
    }
}
