/*
 * A WPF user control whose constructor only builds the layout declared in its XAML, with no other
 * members.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for EumrvDetailsItemsView.xaml
    /// </summary>
    public partial class EumrvDetailsItemsView : UserControl
    {
        public EumrvDetailsItemsView()
        {
            InitializeComponent();
        }
    }
}
