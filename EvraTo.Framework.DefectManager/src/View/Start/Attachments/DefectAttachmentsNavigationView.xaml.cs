namespace EvraTo.Framework.DefectManager.View.Start.Attachments
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefectAttachmentsNavigationView.xaml
    /// </summary>
    public partial class DefectAttachmentsNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DefectAttachmentsNavigationView"/> class.
        /// </summary>
        public DefectAttachmentsNavigationView()
        {
            // InitializeComponent must run first so the XAML's named elements exist before
            // anything else in this view touches them.
            this.InitializeComponent();
        } 
        #endregion
    }
}
