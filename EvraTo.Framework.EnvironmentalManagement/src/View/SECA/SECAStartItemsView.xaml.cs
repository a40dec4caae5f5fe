/*
 * Gives a WPF user control only a constructor, leaving its content and any behavior to markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for SECAStartItemsView.xaml
    /// </summary>
    public partial class SECAStartItemsView : UserControl
    {
        public SECAStartItemsView()
        {
            InitializeComponent();
        }
    }
}
