/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AttachSupplier
{
    public partial class AddEditDefaultSupplierView : UserControl
    {
        #region Constructor

        public AddEditDefaultSupplierView()
        {
            // Builds the element tree from XAML; keep it the constructor's first step.
            InitializeComponent();
        }

        #endregion
    }
}
