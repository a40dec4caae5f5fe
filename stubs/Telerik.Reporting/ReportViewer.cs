// Stand-in for Telerik Reporting's report viewer: a plain control holding the report source and view settings (no rendering).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Reporting
{
    public class ReportViewer : Control
    {
        public static readonly DependencyProperty ReportSourceProperty =
            DependencyProperty.Register(nameof(ReportSource), typeof(object), typeof(ReportViewer), new PropertyMetadata(null));

        public static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register(nameof(ViewMode), typeof(ViewMode), typeof(ReportViewer), new PropertyMetadata(ViewMode.Interactive));

        public static readonly DependencyProperty ScaleModeProperty =
            DependencyProperty.Register(nameof(ScaleMode), typeof(ScaleMode), typeof(ReportViewer), new PropertyMetadata(ScaleMode.FullPage));

        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register(nameof(Scale), typeof(double), typeof(ReportViewer), new PropertyMetadata(1.0));

        public static readonly DependencyProperty IconColorProperty =
            DependencyProperty.Register(nameof(IconColor), typeof(Color), typeof(ReportViewer), new PropertyMetadata(Colors.Black));

        public static readonly DependencyProperty SearchBorderColorProperty =
            DependencyProperty.Register(nameof(SearchBorderColor), typeof(Color), typeof(ReportViewer), new PropertyMetadata(Colors.Gray));

        /// <summary>
        /// Typed as object here, so any value is stored and no report is processed; Telerik's
        /// viewer takes a ReportSource.
        /// </summary>
        public object ReportSource
        {
            get => GetValue(ReportSourceProperty);
            set => SetValue(ReportSourceProperty, value);
        }

        public ViewMode ViewMode
        {
            get => (ViewMode)GetValue(ViewModeProperty);
            set => SetValue(ViewModeProperty, value);
        }

        public ScaleMode ScaleMode
        {
            get => (ScaleMode)GetValue(ScaleModeProperty);
            set => SetValue(ScaleModeProperty, value);
        }

        /// <summary>The zoom used when ScaleMode is Specific (1 = 100%).</summary>
        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public Color SearchBorderColor
        {
            get => (Color)GetValue(SearchBorderColorProperty);
            set => SetValue(SearchBorderColorProperty, value);
        }
    }
}
