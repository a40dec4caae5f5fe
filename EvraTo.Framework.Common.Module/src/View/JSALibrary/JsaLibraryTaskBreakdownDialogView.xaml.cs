using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Resources;


namespace EvraTo.Framework.Common.Module.View.JSALibrary
{
    /// <summary>
    /// Interaction logic for JsaLibraryTaskBreakdownDialogView.xaml
    /// </summary>
    public partial class JsaLibraryTaskBreakdownDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsaLibraryTaskBreakdownDialogView"/> class.
        /// </summary>
        public JsaLibraryTaskBreakdownDialogView()
        {
            // Loads the markup, including the task breakdown grid, which the markup marks
            // read-only, so steps here can be viewed but not edited.
            InitializeComponent();
        }
    }
}
