using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for TOMTypeLookupView.xaml
    /// </summary>
    public partial class TOMTypeLookupView : UserControl
    {
        public TOMTypeLookupView()
        {
            // Builds the type name search, status filter, type grid and buttons from XAML.
            InitializeComponent();
        }
    }
}
