/*
 * WPF user control code-behind whose layout comes from the paired XAML markup.
 */
using Unity;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls.Base;

namespace EvraTo.Framework.Inspection.View.Start.ImageViewer
{
    /// <summary>
    /// Interaction logic for InspectionImageViewerView.xaml
    /// </summary>
    public partial class InspectionImageViewerView : UserControl
    {
        public InspectionImageViewerView()
        {
            // Builds the XAML-declared elements; without it the control stays empty.
            InitializeComponent();
        }
    }
}
