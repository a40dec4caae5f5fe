/*
 * WPF user control code-behind whose constructor only loads the layout declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Communications
{
    public partial class CommunicationAddEditView : UserControl
    {
        public CommunicationAddEditView()
        {
            InitializeComponent();
        }
    }
}
