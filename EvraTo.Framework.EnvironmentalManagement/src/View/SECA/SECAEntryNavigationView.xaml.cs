/*
 * Code-behind for a navigation user control; the constructor only builds the control from its XAML
 * markup.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for SECAEntryNavigationView.xaml
    /// </summary>
    public partial class SECAEntryNavigationView : UserControl
    {
        public SECAEntryNavigationView()
        {
            // Named XAML elements are null until this call returns.
            this.InitializeComponent(); 
         }
    }
}
