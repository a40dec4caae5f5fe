/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML;
 * this class adds no state, fields or event handling.
 */
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;

using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    /// <summary>
    /// Interaction logic for ComponentCounterUpdateReadingsView.xaml
    /// </summary>
    public partial class ComponentCounterUpdateReadingsView :  UserControl
    {
        public ComponentCounterUpdateReadingsView()
        {
            InitializeComponent();
        }
    }
}
