/*
 * Code-behind for a user control; the constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewAppraisal
{
    public partial class FSCrewAppraisalDetailsView : UserControl
    {
        
        public FSCrewAppraisalDetailsView()
        {
            InitializeComponent();
           
        }
    }
}
