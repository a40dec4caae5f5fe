/*
 * Code-behind for the link spare navigation view, which only builds the control from its XAML
 * markup.
 */
namespace EvraTo.Framework.Common.Module.View.Spares
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LinkSpareNavigationView.xaml
    /// </summary>
    public partial class LinkSpareNavigationView : UserControl
    {
        #region LinkSpareNavigationView

        public LinkSpareNavigationView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
