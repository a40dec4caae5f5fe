/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    /// <summary>
    /// Interaction logic for InadequacyDetailsView.xaml
    /// </summary>
    public partial class InadequacyDetailsView : UserControl
    {
        public InadequacyDetailsView()
        {
            InitializeComponent();
        }
    }
}
