/*
 * Code-behind for a header control that carries a label and three header texts as string
 * dependency properties, with no command or colour properties. The CLR properties only wrap
 * GetValue and SetValue, so the registered fields hold all of the control's state.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Overview
{
    /// <summary>
    ///     Interaction logic for OverviewHeaderControlNoNavigation.xaml
    /// </summary>
    public partial class OverviewHeaderControlNoNavigation : UserControl
    {
        /// <summary>
        /// Each registration has no metadata, so values start as null. The name string must match
        /// the wrapper property for XAML to resolve it.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControlNoNavigation));

        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControlNoNavigation));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControlNoNavigation));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControlNoNavigation));

        public OverviewHeaderControlNoNavigation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// XAML and bindings write through SetValue directly, so code added to these accessors
        /// would be skipped by them.
        /// </summary>
        public string Label
        {
            get => (string) GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public string HeaderOne
        {
            get => (string) GetValue(HeaderOneProperty);
            set => SetValue(HeaderOneProperty, value);
        }

        public string HeaderTwo
        {
            get => (string) GetValue(HeaderTwoProperty);
            set => SetValue(HeaderTwoProperty, value);
        }

        public string HeaderThree
        {
            get => (string) GetValue(HeaderThreeProperty);
            set => SetValue(HeaderThreeProperty, value);
        }
    }
}
