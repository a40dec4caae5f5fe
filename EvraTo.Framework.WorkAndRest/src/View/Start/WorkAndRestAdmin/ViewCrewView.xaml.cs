/*
 * Code-behind for a WPF user control that holds no state and defines no handlers, only loading its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for ViewCrewView.xaml
    /// </summary>
    /// 
    public partial class ViewCrewView : UserControl
    {
        #region Constructor(s)

     
        public ViewCrewView()
        {
            // The constructor must call this once so the control's XAML content is created and
            // attached.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
