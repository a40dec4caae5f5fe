/*
 * Code-behind for a WPF user control that carries no logic of its own beyond loading its XAML
 * markup.
 */
using EvraTo.Framework.Resource.View;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm
{
    /// <summary>
    /// Interaction logic for LandingFormItemsTabView.xaml
    /// </summary>
    public partial class LandingFormItemsTabView : UserControl
    {
        public LandingFormItemsTabView()
        {
            // Builds the elements declared in the XAML; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
