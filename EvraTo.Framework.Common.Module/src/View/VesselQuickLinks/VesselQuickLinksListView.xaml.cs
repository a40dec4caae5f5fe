/*
 * Code-behind for a list view that exposes a DropDownHeight dependency property, which defaults to
 * 100 and can be bound from the markup. A click handler on the path drop-down puts the height back
 * to 100 when it has been collapsed to zero.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Unity;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Microsoft.Practices.Prism;

namespace EvraTo.Framework.Common.Module.View.VesselQuickLinks
{
    /// <summary>
    /// Interaction logic for VesselQuickLinksListView.xaml
    /// </summary>
    public partial class VesselQuickLinksListView
    {
        #region Constructors
 
        public VesselQuickLinksListView()
        {
            this.InitializeComponent();  
        }

        #endregion

        #region Methods

        /// <summary>
        /// This handler's name must match the event hookup in the XAML, or that hookup will not
        /// find it.
        /// </summary>
        private void PathDropDownWorkingList_OnClick(object sender, RoutedEventArgs e)
        {
            // The comparison is an exact match with zero, so a collapsed height of 0 becomes 100,
            // while any other value, such as 40, is left unchanged.
            if (this.DropDownHeight == 0)
            {
                this.DropDownHeight = 100;
            }
        }
        
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The default metadata of 100.0 is the same value the click handler restores, so a reset
        /// brings back the starting height.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register("DropDownHeight", typeof(double), typeof(VesselQuickLinksListView), new PropertyMetadata(100.0));
        public double DropDownHeight
        {
            get
            {
                return (double)GetValue(DropDownHeightProperty);
            }
            set
            {
                SetValue(DropDownHeightProperty, value);
            }
        }

        #endregion
    }
}
