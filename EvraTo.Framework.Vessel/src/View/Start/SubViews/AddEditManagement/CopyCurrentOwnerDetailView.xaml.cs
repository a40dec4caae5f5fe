using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for CopyCurrentOwnerDetailView.xaml
    /// </summary>
    public partial class CopyCurrentOwnerDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyCurrentOwnerDetailView"/> class.
        /// </summary>
        public CopyCurrentOwnerDetailView()
        {
            // Creates the four owner label and text pairs and the Save and Cancel buttons. Their
            // named fields are null until this call returns.
            this.InitializeComponent();
        }
    }
}
