/*
 * Code-behind for a WPF user control; the parameterless constructor resolves a window from
 * Application.Current.MainWindow and chains to the overload taking a Window.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for <c>CharterAdvancedLookupView.xaml</c>
    /// </summary>
    public partial class CharterAdvancedLookupView : UserControl
    {
        #region | Constructor |

        public CharterAdvancedLookupView() : this(DependencyObjectFinder.FindParentWindow(Application.Current.MainWindow))
        {

        }
        public CharterAdvancedLookupView(Window parentWindow)
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }

        #endregion
    }
}
