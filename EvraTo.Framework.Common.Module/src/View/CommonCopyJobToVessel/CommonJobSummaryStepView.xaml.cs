/*
 * Code-behind for a WPF user control whose layout and bindings are declared in its XAML; the class
 * only loads that markup when constructed.
 */
namespace EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using MYDA = EvraTo.DataServices.Shared;

    /// <summary>
    /// Interaction logic for CommonJobSummaryStepView.xaml
    /// </summary>
    public partial class CommonJobSummaryStepView : UserControl
    {
        #region Constructors

        public CommonJobSummaryStepView()
        {
            // Builds the element tree declared in XAML and connects named elements to their
            // fields.
            this.InitializeComponent();
        }

        #endregion
    }
}
