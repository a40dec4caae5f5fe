/*
 * Code-behind for the duplicate spare detail view; its only work is building the control from its
 * XAML markup.
 */
namespace EvraTo.Framework.Common.Module.View.Spares
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DuplicateSpareDetailView.xaml
    /// </summary>
    public partial class DuplicateSpareDetailView : UserControl
    {
        #region DuplicateSpareDetailView

        public DuplicateSpareDetailView()
        {
            this.InitializeComponent();
        }
       
        #endregion
    }
}
