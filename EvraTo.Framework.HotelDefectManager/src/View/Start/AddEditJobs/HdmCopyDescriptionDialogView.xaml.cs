/*
 * Code-behind for a dialog view that does nothing beyond loading its XAML markup when constructed.
 */
using System.Windows;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmCopyDescriptionDialogView.xaml
    /// </summary>
    public partial class HdmCopyDescriptionDialogView
    {
        public HdmCopyDescriptionDialogView()
        {
            // Builds the dialog's element tree from its markup.
            InitializeComponent();
        }
    }
}
