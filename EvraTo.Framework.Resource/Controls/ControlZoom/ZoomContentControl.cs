/*
 * Shows its content scaled through a layout transform that is driven by the Zoom property. Holding
 * Ctrl and turning the mouse wheel changes Zoom in steps of 0.1. Every new value is first coerced
 * into the MinZoom to MaxZoom range, and only then does the change callback copy it to both axes
 * of the single shared ScaleTransform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls.ControlZoom
{
    /// <summary>
    /// Shows its content scaled by <see cref="Zoom"/>; Ctrl and the mouse wheel zoom in and out
    /// between <see cref="MinZoom"/> and <see cref="MaxZoom"/>.
    /// </summary>
    public class ZoomContentControl : ContentControl
    {
        /// <summary>
        /// Binds two-way by default, so a bound view model sees zooming done with the wheel;
        /// coercion runs before OnZoomChanged, so the transform only ever gets clamped values.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            "Zoom",
            typeof(double),
            typeof(ZoomContentControl),
            new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnZoomChanged, CoerceZoom));

        public static readonly DependencyProperty MinZoomProperty = DependencyProperty.Register(
            "MinZoom",
            typeof(double),
            typeof(ZoomContentControl),
            new PropertyMetadata(0.5d));

        public static readonly DependencyProperty MaxZoomProperty = DependencyProperty.Register(
            "MaxZoom",
            typeof(double),
            typeof(ZoomContentControl),
            new PropertyMetadata(3d));

        private const double ZoomStep = 0.1d;

        private readonly ScaleTransform _scale = new ScaleTransform(1d, 1d);

        public ZoomContentControl()
        {
            // A layout transform, unlike a render transform, makes layout measure the scaled size,
            // so a surrounding scroll viewer sees the content grow and shrink.
            LayoutTransform = _scale;
        }

        /// <summary>
        /// Scale of the content; 1 is its natural size.
        /// </summary>
        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        /// <summary>
        /// Smallest scale.
        /// </summary>
        public double MinZoom
        {
            get { return (double)GetValue(MinZoomProperty); }
            set { SetValue(MinZoomProperty, value); }
        }

        /// <summary>
        /// Largest scale.
        /// </summary>
        public double MaxZoom
        {
            get { return (double)GetValue(MaxZoomProperty); }
            set { SetValue(MaxZoomProperty, value); }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Wheel up adds 0.1 and wheel down subtracts it: from 2.95, one notch up gives
                // 3.05, which CoerceZoom turns into the default maximum of 3.
                Zoom += e.Delta > 0 ? ZoomStep : -ZoomStep;
                // Marking the tunnelling preview event handled keeps inner controls and scroll
                // viewers from also scrolling on the same wheel turn.
                e.Handled = true;
            }
        }

        private static object CoerceZoom(DependencyObject d, object baseValue)
        {
            var control = (ZoomContentControl)d;
            // Clamps the value into range: with the defaults, 0.2 becomes 0.5 and 4 becomes 3.
            return Math.Max(control.MinZoom, Math.Min(control.MaxZoom, (double)baseValue));
        }

        private static void OnZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ZoomContentControl)d;
            control._scale.ScaleX = (double)e.NewValue;
            control._scale.ScaleY = (double)e.NewValue;
        }
    }
}
