/*
 * WPF user control loaded from its XAML; the default constructor passes a window found via the
 * application's main window to the Window overload.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for <c>CrewExpenseAllVesselLookupView.xaml</c>
    /// </summary>
    public partial class CrewExpenseAllVesselLookupView : UserControl
    {
        #region | Constructor |

        public CrewExpenseAllVesselLookupView() : this(DependencyObjectFinder.FindParentWindow(Application.Current.MainWindow))
        {

        }
        public CrewExpenseAllVesselLookupView(Window parentWindow)
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }

        #endregion
    }
}
