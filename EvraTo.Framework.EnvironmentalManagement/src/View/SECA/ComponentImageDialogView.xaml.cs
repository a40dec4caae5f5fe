namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Interaction logic for ComponentImageDialogView.xaml
    /// </summary>
    public partial class ComponentImageDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentImageDialogView"/> class.
        /// </summary>
        public ComponentImageDialogView()
        {
            // Must run first in the constructor; until it returns, ComponentImage and ButtonCancel
            // are null and the image cannot be set.
            this.InitializeComponent();
        }
    }
}
