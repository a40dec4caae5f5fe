/*
 * Header user control like the overview header but with no command. It exposes a label and three
 * header strings as dependency properties, each registered with a null default for the host to set
 * or bind, and its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View.Overview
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
        /// Bound values go through GetValue and SetValue rather than this wrapper, so logic put in
        /// the getter or setter would be skipped for them.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        /// <summary>
        /// The string passed to Register must equal the wrapper's name for XAML bindings to
        /// resolve.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
                DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));


        public string HeaderOne
        {
            get { return (string)GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }
        public static readonly DependencyProperty HeaderOneProperty =
          DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));


        public string HeaderTwo
        {
            get { return (string)GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }
        public static readonly DependencyProperty HeaderTwoProperty =
          DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public string HeaderThree
        {
            get { return (string)GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }
        public static readonly DependencyProperty HeaderThreeProperty =
          DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));
    }
}
