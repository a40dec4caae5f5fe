/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout, adding no state
 * or event handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Resource.Events;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for BunkeringOfFuelEventSummaryView.xaml
    /// </summary>
    public partial class BunkeringOfFuelEventSummaryView : UserControl
    {
        public BunkeringOfFuelEventSummaryView()
        {
            // Builds the elements declared in the XAML and assigns its named fields, so it must
            // run before any of them are accessed.
            InitializeComponent();
        }
    }
}
