/*
 * Holds only the constructor of a WPF user control, whose visual tree is defined in XAML.
 */
namespace EvraTo.Framework.Insurance.View.Start.Attachment
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InsuranceDocumentNavigationView.xaml
    /// </summary>
    public partial class InsuranceDocumentNavigationView : UserControl
    {
        public InsuranceDocumentNavigationView()
        {
            // Builds that tree.
            this.InitializeComponent();
        }
    }
}
