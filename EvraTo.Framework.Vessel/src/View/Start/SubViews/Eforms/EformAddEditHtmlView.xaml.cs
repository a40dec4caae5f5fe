/*
 * WPF user control code-behind whose constructor only loads its markup-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Eforms
{
    public partial class EformAddEditHtmlView : UserControl
    {
        public EformAddEditHtmlView()
        {
            InitializeComponent();
        }
    }
}
