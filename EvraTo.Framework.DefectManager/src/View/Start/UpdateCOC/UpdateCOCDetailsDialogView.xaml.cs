using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.UpdateCOC
{
    /// <summary>
    /// This class represents the interaction logic for UpdateCOCDetailsDialogView.xaml
    /// </summary>
    public partial class UpdateCOCDetailsDialogView : UserControl
    {
        /// <summary>
        /// This class represents the constructor for <see cref="UpdateCOCDetailsDialogView"/>
        /// </summary>
        public UpdateCOCDetailsDialogView()
        {
            // InitializeComponent loads the markup and assigns named fields such as the three
            // ContentPresenters, which stay null before this call.
            InitializeComponent();
        }
    }
}
