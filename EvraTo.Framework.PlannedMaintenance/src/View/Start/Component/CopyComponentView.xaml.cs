using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component
{
    /// <summary>
    /// Interaction logic for CopyComponentView.xaml
    /// </summary>
    public partial class CopyComponentView : UserControl
    {
        /// <summary>
        /// initialises instance for CopyComponentView class
        /// </summary>
        public CopyComponentView()
        {
            // The copy option check boxes and the last completed date picker only exist after this
            // call.
            this.InitializeComponent();
        }
    }
}
