/*
 * WPF user control whose visual tree comes from its XAML; construction always passes through the
 * overload taking a Window.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for <c>CommonVesselLookupView.xaml</c>
    /// </summary>
    public partial class CommonVesselLookupView : UserControl
    {
        #region | Constructor |

        /// <summary>
        /// Dereferences Application.Current, so it fails when no WPF Application is running.
        /// </summary>
        public CommonVesselLookupView() : this(DependencyObjectFinder.FindParentWindow(Application.Current.MainWindow))
        {

        }
        public CommonVesselLookupView(Window parentWindow)
        {
            InitializeComponent();
        }

        #endregion
    }
}
