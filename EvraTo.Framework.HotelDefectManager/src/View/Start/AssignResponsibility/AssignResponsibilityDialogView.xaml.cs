/*
 * Code-behind for a WPF dialog view whose only work is loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AssignResponsibility
{
    public partial class AssignResponsibilityDialogView : UserControl
    {
        #region Constructor


        public AssignResponsibilityDialogView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
