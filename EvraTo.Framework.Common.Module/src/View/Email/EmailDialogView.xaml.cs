using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Email
{
    /// <summary>
    /// Interaction logic for EmailDialogView.xaml
    /// </summary>
    public partial class EmailDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// View constructor
        /// </summary>
        public EmailDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
