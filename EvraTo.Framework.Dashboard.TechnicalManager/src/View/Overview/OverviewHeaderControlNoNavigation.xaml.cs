/*
 * Code-behind for a header control like the navigating header, but without a command or a colour
 * for the third header. It registers a label and three header texts as dependency properties for
 * the markup to bind to. The class has no logic beyond registering and wrapping them.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.Overview
{
    /// <summary>
    /// Interaction logic for OverviewHeaderControlNoNavigation.xaml
    /// </summary>
    public partial class OverviewHeaderControlNoNavigation : UserControl
    {
        public OverviewHeaderControlNoNavigation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The registered name has to match the CLR property name "Label" for XAML bindings to find
        /// it; the default is null.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        /// <summary>
        /// Bindings set the value through the property system rather than through this wrapper, so
        /// the wrapper keeps only the GetValue and SetValue calls.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }


        /// <summary>
        /// Each header text defaults to null until the parent view sets or binds it.
        /// </summary>
        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public string HeaderOne
        {
            get { return (string)GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }

        public string HeaderTwo
        {
            get { return (string)GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }

        public string HeaderThree
        {
            get { return (string)GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }

    }
}
