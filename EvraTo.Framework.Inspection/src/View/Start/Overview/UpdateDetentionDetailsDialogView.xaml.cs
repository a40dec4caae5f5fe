using System.Windows.Controls;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for UpdateDetentionDetailsDialogView.xaml
    /// </summary>
    public partial class UpdateDetentionDetailsDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateDetentionDetailsDialogView"/> class.
        /// </summary>
        public UpdateDetentionDetailsDialogView()
        {
            // Must run first so the named controls, including the detention days up-down and
            // status combo box, exist before anything reads or binds them.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
