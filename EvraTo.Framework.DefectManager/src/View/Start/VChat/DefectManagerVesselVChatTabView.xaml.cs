using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.VChat
{
    /// <summary>
    /// This class represents the view for vessel chat tab in defect manager
    /// </summary>
    public partial class DefectManagerVesselVChatTabView : UserControl
    {
        /// <summary>
        /// This class represents the constructor function for <see cref="DefectManagerVesselVChatTabView"/>
        /// </summary>
        public DefectManagerVesselVChatTabView()
        {
            // InitializeComponent loads the markup; its root is an empty Grid, so the vessel chat
            // tab renders blank until content is placed in it.
            InitializeComponent();
        }
    }
}
