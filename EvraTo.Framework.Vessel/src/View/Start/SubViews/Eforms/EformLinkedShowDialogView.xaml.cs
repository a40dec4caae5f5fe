/*
 * WPF user control code-behind whose only work is loading its XAML content when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Eforms
{
    /// <summary>
    /// Interaction logic for EformLinkedShowDialogView.xaml
    /// </summary>
    public partial class EformLinkedShowDialogView : UserControl
    {
        #region Constructor

        public EformLinkedShowDialogView()
        {
            // Must run before any code uses the children declared in the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
