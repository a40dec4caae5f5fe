using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.VChat
{
    /// <summary>
    /// This class represents the view for My Chat Tab in Defect Manager
    /// </summary>
    public partial class DefectManagerVChatTabView : UserControl
    {
        /// <summary>
        /// This class represents the constructor function for <see cref="DefectManagerVChatTabView"/>
        /// </summary>
        public DefectManagerVChatTabView()
        {
            // InitializeComponent loads the markup, which holds only an empty Grid, so this tab
            // shows nothing until content is added there.
            InitializeComponent();
        }
    }
}
