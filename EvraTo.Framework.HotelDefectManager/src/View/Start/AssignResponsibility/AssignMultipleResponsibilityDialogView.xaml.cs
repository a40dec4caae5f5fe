/*
 * Code-behind for a WPF user control; its layout and behaviour come solely from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AssignResponsibility
{
    public partial class AssignMultipleResponsibilityDialogView : UserControl
    {
        #region Constructor


        public AssignMultipleResponsibilityDialogView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
