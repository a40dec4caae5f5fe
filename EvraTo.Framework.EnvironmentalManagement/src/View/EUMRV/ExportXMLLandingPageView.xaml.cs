/*
 * Code-behind for a WPF user control; the class adds nothing but a constructor that loads its
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for ExportXMLLandingPageView.xaml
    /// </summary>
    public partial class ExportXMLLandingPageView : UserControl
    {
        public ExportXMLLandingPageView()
        {
            InitializeComponent();
        }
    }
}
