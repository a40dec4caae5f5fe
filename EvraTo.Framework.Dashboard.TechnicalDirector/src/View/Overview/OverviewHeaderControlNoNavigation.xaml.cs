/*
 * A variant of the overview header bar without the command and the third-header colour. It exposes
 * only a label and three header text slots as dependency properties. Each value defaults to null,
 * and the code-behind only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.View.Overview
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
        /// The wrappers only forward to GetValue and SetValue. Bindings bypass them, so setter
        /// logic here would not run for bound values.
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        /// <summary>
        /// HeaderOne, HeaderTwo and HeaderThree are separate text slots, each null until set.
        /// </summary>
        public string HeaderOne
        {
            get
            {
                return (string)GetValue(HeaderOneProperty);
            }
            set
            {
                SetValue(HeaderOneProperty, value);
            }
        }
        public string HeaderTwo
        {
            get
            {
                return (string)GetValue(HeaderTwoProperty);
            }
            set
            {
                SetValue(HeaderTwoProperty, value);
            }
        }
        public string HeaderThree
        {
            get
            {
                return (string)GetValue(HeaderThreeProperty);
            }
            set
            {
                SetValue(HeaderThreeProperty, value);
            }
        }

        /// <summary>
        /// The registration strings must match the wrapper names, because XAML bindings look
        /// properties up by these names.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));
    }
}
