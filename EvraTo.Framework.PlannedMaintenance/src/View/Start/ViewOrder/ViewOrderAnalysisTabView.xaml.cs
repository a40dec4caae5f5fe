/*
 * Code-behind for an analysis tab that copies a scroll viewer's viewport height, scrollable height
 * and vertical offset into dependency properties, so bindings can follow its scroll state. The
 * size and scroll handlers refresh these values whenever the viewer changes. An attached property
 * works the other way: setting it scrolls a ScrollViewer to the given offset. A preview mouse
 * handler selects the tile item under the pointer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder;

/// <summary>
/// Interaction logic for ViewOrderAnalysisTabView.xaml
/// </summary>
public partial class ViewOrderAnalysisTabView : UserControl
{
    #region [-- Dependency Property --]

    public static readonly DependencyProperty ViewPortHeightProperty =
        DependencyProperty.Register("ViewPortHeight", typeof(double), typeof(ViewOrderAnalysisTabView),
            new PropertyMetadata(default(double)));

    public static readonly DependencyProperty ScrollableHeightProperty =
        DependencyProperty.Register("ScrollableHeight", typeof(double), typeof(ViewOrderAnalysisTabView),
            new PropertyMetadata(default(double)));

    public static readonly DependencyProperty ScrollValueProperty =
        DependencyProperty.Register("ScrollValue", typeof(double), typeof(ViewOrderAnalysisTabView),
            new PropertyMetadata(default(double)));

    public static readonly DependencyProperty SelectedIndexProperty =
        DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ViewOrderAnalysisTabView),
            new PropertyMetadata(default(int)));

    /// <summary>
    /// The change callback casts its target to ScrollViewer, so attaching this to any other element
    /// throws an InvalidCastException. The callback runs only when the value actually changes, so
    /// setting the same offset twice does not scroll again.
    /// </summary>
    public static readonly DependencyProperty VerticalOffsetValueProperty = DependencyProperty.RegisterAttached(
        "VerticalOffsetValue", typeof(double), typeof(ViewOrderAnalysisTabView),
        new PropertyMetadata(default(double), OnVerticalOffsetChanged));

    #endregion

    #region [-- Dependency Property --]

    public double ViewPortHeight
    {
        get => (double)GetValue(ViewPortHeightProperty);
        set => SetValue(ViewPortHeightProperty, value);
    }
    public double ScrollableHeight
    {
        get => (double)GetValue(ScrollableHeightProperty);
        set => SetValue(ScrollableHeightProperty, value);
    }
    public double ScrollValue
    {
        get => (double)GetValue(ScrollValueProperty);
        set => SetValue(ScrollValueProperty, value);
    }
    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    #endregion
    public ViewOrderAnalysisTabView()
    {
        this.InitializeComponent();
    }

    public static void SetVerticalOffsetValue(UIElement element, double value)
    {
        element.SetValue(VerticalOffsetValueProperty, value);
    }

    public static double GetVerticalOffsetValue(UIElement element)
    {
        return (double)element.GetValue(VerticalOffsetValueProperty);
    }

    private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var scrollViewer = (ScrollViewer)d;
        scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
    }

    /// <summary>
    /// Resizing changes the viewport and scrollable heights without any scrolling, so both are
    /// refreshed here as well as in the scroll handler.
    /// </summary>
    private void DG_ScrollViewer_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        ScrollViewer scrollViewer = (ScrollViewer)sender;

        this.SetValue(ViewPortHeightProperty, scrollViewer.ViewportHeight);
        this.SetValue(ScrollableHeightProperty, scrollViewer.ScrollableHeight);
    }

    private void DG_ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        ScrollViewer scrollViewer = (ScrollViewer)sender;

        this.SetValue(ViewPortHeightProperty, scrollViewer.ViewportHeight);
        this.SetValue(ScrollableHeightProperty, scrollViewer.ScrollableHeight);
        
        // Only vertical movement updates ScrollValue. A horizontal-only scroll, or an extent
        // change with VerticalChange of 0, leaves the previous value in place.
        if (e.VerticalChange > 0 || e.VerticalChange < 0)
        {
            this.SetValue(ScrollValueProperty, e.VerticalOffset);
        }
    }

    private void TileViewSupplierItems_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        // The handler walks up from the clicked element to the enclosing RadTileViewItem. A click
        // outside any item gives null and changes nothing. As a tunneling preview event, it runs
        // before the item's child controls handle the mouse down.
        var item = UIHelper.FindVisualParent<RadTileViewItem>(e.OriginalSource as DependencyObject);
        if (item != null)
        {
            item.IsSelected = true;
        }
    }
}
