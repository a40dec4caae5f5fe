/*
 * WPF user control code-behind; the constructor builds the XAML-defined content and adds no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ChangeResponsibility
{
    public partial class HmmChangeResponsibilityDialogView : UserControl
    {
        #region Constructor


        public HmmChangeResponsibilityDialogView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
