/*
 * Code-behind for a WPF view whose constructor builds the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for VesselGeneralView.xaml
    /// </summary>
    public partial class VesselGeneralView
    {
        #region Constructor

        public VesselGeneralView()
        {
            // The XAML-generated partial part supplies this method; without it the view's controls
            // and bindings are never created.
            InitializeComponent();
        }
    }
    #endregion
}
