/*
 * WPF user control whose content is defined in its XAML; both constructors end in the overload
 * taking a Window, which loads that content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    ///     Interaction logic for <c>AwaitingVesselVerificationDialogView.xaml</c>
    /// </summary>
    public partial class AwaitingVesselVerificationDialogView : UserControl
    {
        #region | Constructor |

        /// <summary>
        /// Reads Application.Current, so it needs a running WPF application.
        /// </summary>
        public AwaitingVesselVerificationDialogView()
            : this(DependencyObjectFinder.FindParentWindow(Application.Current.MainWindow))
        {

        }
        public AwaitingVesselVerificationDialogView(Window parentWindow)
        {
            InitializeComponent();
        }
        #endregion
    }
}
