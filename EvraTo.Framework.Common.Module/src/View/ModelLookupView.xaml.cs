namespace EvraTo.Framework.Common.Module.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ModelLookupView.xaml
    /// </summary>
    public partial class ModelLookupView : UserControl
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelLookupView"/> class.
        /// </summary>
        public ModelLookupView()
        {
            // Builds the visual tree from the XAML; any code added to this constructor that
            // touches named controls belongs after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
