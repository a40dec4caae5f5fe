/*
 * WPF user control code-behind that only loads its markup; layout and behaviour come from the
 * XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExitChangeOverView.xaml
    /// </summary>
    public partial class ExitChangeOverView : UserControl
    {
        public ExitChangeOverView()
        {
            // Builds the visual tree from the XAML and assigns any named elements.
            this.InitializeComponent();
        }
    }
}
