/*
 * Code-behind for a WPF user control whose constructor loads the XAML-defined layout and adds
 * nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI;

namespace EvraTo.Framework.HotelDefectManager.View.Start.HDMJobDescription
{
    /// <summary>
    /// Interaction logic for HdmUpdateWorkOrderDescriptionView.xaml
    /// </summary>
    public partial class HdmUpdateWorkOrderDescriptionView : UserControl
    {
        public HdmUpdateWorkOrderDescriptionView()
        {
            // Code added to this constructor belongs after this call, once the markup's elements
            // exist.
            InitializeComponent();

        }
    }
}
