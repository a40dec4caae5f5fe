// Stand-in for Telerik UI for WPF's RadMap: a map; a plain stand-in that shows its layers over each other.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Map;

namespace Telerik.Windows.Controls
{
    public class RadMap : ItemsControl
    {
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register(nameof(Center), typeof(Location), typeof(RadMap), new PropertyMetadata(default(Location)));

        public Location Center
        {
            get { return (Location)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register(nameof(ZoomLevel), typeof(int), typeof(RadMap), new PropertyMetadata(1));

        public int ZoomLevel
        {
            get { return (int)GetValue(ZoomLevelProperty); }
            set { SetValue(ZoomLevelProperty, value); }
        }

        public static readonly DependencyProperty GeographicalBoundsProperty =
            DependencyProperty.Register(nameof(GeographicalBounds), typeof(LocationRect), typeof(RadMap), new PropertyMetadata(default(LocationRect)));

        public LocationRect GeographicalBounds
        {
            get { return (LocationRect)GetValue(GeographicalBoundsProperty); }
            set { SetValue(GeographicalBoundsProperty, value); }
        }

        public RadMap()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
        }

        public event EventHandler CenterChanged;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CenterProperty)
            {
                CenterChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
