/*
 * Exposes a ScrollViewer's measurements to bindings and lets a bound value set its scroll
 * position, in a wizard step that shows supplier items in a Telerik tile view. The size and scroll
 * handlers copy the viewer's viewport height, scrollable height and vertical offset into
 * dependency properties on the view. The attached VerticalOffsetValue property works the other
 * way, scrolling whichever ScrollViewer it is set on. A preview mouse handler selects the tile
 * that contains a click.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.Diagrams;
using System.Windows.Threading;
using EvraTo.Framework.Resource.EventArgsClasses;
using EvraTo.Framework.Resource.Enums;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddSupplierDetailsWizardStepView.xaml
    /// </summary>
    public partial class AddSupplierDetailsWizardStepView : UserControl
    {
        /// <summary>
        /// AddSupplierDetailsWizardStepView for Add Supplier Details Step
        /// </summary>
        public AddSupplierDetailsWizardStepView()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// Viewport height of the handled ScrollViewer, written by both handlers below; it stays
        /// 0.0 until one of them runs.
        /// </summary>
        public double ViewPortHeight
        {
            get
            {
                return (double)GetValue(ViewPortHeightProperty);
            }
            set
            {
                SetValue(ViewPortHeightProperty, value);
            }
        }
        /// <summary>
        /// The default is written as 0.0 because WPF rejects an int default for a property
        /// registered as double.
        /// </summary>
        public static readonly DependencyProperty ViewPortHeightProperty = DependencyProperty.Register("ViewPortHeight", typeof(double), typeof(AddSupplierDetailsWizardStepView),
                                                                                            new PropertyMetadata(0.0));
        /// <summary>
        /// Largest reachable vertical offset, that is extent height minus viewport height,
        /// refreshed by the same handlers.
        /// </summary>
        public double ScrollableHeight
        {
            get
            {
                return (double)GetValue(ScrollableHeightProperty);
            }
            set
            {
                SetValue(ScrollableHeightProperty, value);
            }
        }
        public static readonly DependencyProperty ScrollableHeightProperty = DependencyProperty.Register("ScrollableHeight", typeof(double), typeof(AddSupplierDetailsWizardStepView),
                                                                                            new PropertyMetadata(0.0));
        /// <summary>
        /// Last vertical offset reached by scrolling; only the scroll handler writes it, and only
        /// when the offset actually moved.
        /// </summary>
        public double ScrollValue
        {
            get
            {
                return (double)GetValue(ScrollValueProperty);
            }
            set
            {
                SetValue(ScrollValueProperty, value);
            }
        }
        public static readonly DependencyProperty ScrollValueProperty = DependencyProperty.Register("ScrollValue", typeof(double), typeof(AddSupplierDetailsWizardStepView),
                                                                                            new PropertyMetadata(0.0));
        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(SelectedIndexProperty);
            }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(AddSupplierDetailsWizardStepView),
                                                                                            new PropertyMetadata(0));
        #endregion

        #region Attached Dependency Properties
        /// <summary>
        /// Setting this on a ScrollViewer scrolls it: a value of 150 reaches
        /// OnVerticalOffsetChanged, which calls ScrollToVerticalOffset(150).
        /// </summary>
        public static void SetVerticalOffsetValue(UIElement element, double value)
        {
            element.SetValue(VerticalOffsetValueProperty, value);
        }
        public static double GetVerticalOffsetValue(UIElement element)
        {
            return (double)element.GetValue(VerticalOffsetValueProperty);
        }
        public static readonly DependencyProperty VerticalOffsetValueProperty =
            DependencyProperty.RegisterAttached("VerticalOffsetValue", typeof(double),
                                                typeof(AddSupplierDetailsWizardStepView), new PropertyMetadata(0.0, OnVerticalOffsetChanged));
        /// <summary>
        /// The cast requires the property to be attached to a ScrollViewer, and any other element
        /// makes it throw InvalidCastException. Setting the same value again raises no change, so
        /// the viewer is not moved back after the user scrolls it elsewhere.
        /// </summary>
        private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = (ScrollViewer)d;
            scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }
        #endregion

        #region Events
        /// <summary>
        /// A resize changes the viewport and therefore the scrollable range, so both heights are
        /// refreshed even when nothing scrolls.
        /// </summary>
        private void DG_ScrollViewer_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            SetValue(ViewPortHeightProperty, scrollViewer.ViewportHeight);
            SetValue(ScrollableHeightProperty, scrollViewer.ScrollableHeight);
        }
        /// <summary>
        /// ScrollChanged also fires when the extent or viewport changes, so the heights are
        /// refreshed on every call.
        /// </summary>
        private void DG_ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            SetValue(ViewPortHeightProperty, scrollViewer.ViewportHeight);
            SetValue(ScrollableHeightProperty, scrollViewer.ScrollableHeight);
            // Only a vertical move updates ScrollValue. For example, scrolling from 120 to 200
            // gives a VerticalChange of 80 and sets ScrollValue to 200, while a horizontal-only
            // scroll leaves it unchanged.
            if (e.VerticalChange > 0 || e.VerticalChange < 0)
            {
                SetValue(ScrollValueProperty, e.VerticalOffset);
            }
        }
        #endregion

        #region Tilview Events
        /// <summary>
        /// This handler runs in the tunnelling preview phase, before controls inside the tile
        /// handle the press, so a click on a text box within a tile still selects that tile. The
        /// event is not marked handled, so that control still receives the click.
        /// </summary>
        private void TileViewSupplierItems_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            RadTileViewItem tileViewItem = UIHelper.FindVisualParent<RadTileViewItem>(e.OriginalSource as DependencyObject);
            // A press with no enclosing tile leaves the selection as it was.
            if (tileViewItem != null)
            {
                tileViewItem.IsSelected = true;
            }
        }
        #endregion
    }
}
