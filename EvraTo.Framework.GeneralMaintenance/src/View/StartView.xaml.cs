/*
 * Code-behind for the start user control. It adds no behaviour: the constructor only builds the
 * visual content declared in the matching XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View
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
