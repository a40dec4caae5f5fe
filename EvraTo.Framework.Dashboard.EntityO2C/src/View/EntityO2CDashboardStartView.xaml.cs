/*
 * Code-behind for the dashboard's start screen. The constructor only loads the XAML layout, so
 * content and behaviour come from the markup and the view model registered with it.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Dashboard.EntityO2C.View
{
    /// <summary>
    /// Interaction logic for EntityO2CDashboardStartView.xaml
    /// </summary>
    public partial class EntityO2CDashboardStartView : UserControl
    {
        public EntityO2CDashboardStartView()
        {
            InitializeComponent();
        }
    }
}
