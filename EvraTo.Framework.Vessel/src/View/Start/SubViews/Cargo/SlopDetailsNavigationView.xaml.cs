/*
 * Code-behind for a WPF user control for slop details navigation, with no logic of its own beyond
 * loading its paired XAML markup when constructed.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Util;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for SlopDetailsNavigationView.xaml
    /// </summary>
    public partial class SlopDetailsNavigationView : UserControl
    {
        public SlopDetailsNavigationView()
        {
            // Loads the paired XAML and builds its elements; without this call the control renders
            // empty and named elements stay null.
            InitializeComponent();
        }
    }
}
