namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefectAttachmentsTabView.xaml
    /// </summary>
    public partial class DefectAttachmentsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefectAttachmentsTabView"/> class.
        /// </summary>
        public DefectAttachmentsTabView()
        {
            // Loads the toolbar and attachment grid from the XAML; named controls like
            // GridViewAttachments exist only once this call returns.
            InitializeComponent();
        }
    }
}
