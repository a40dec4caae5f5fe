/*
 * WPF user control whose constructor only loads the layout declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    public partial class TanksView : UserControl
    {
        public TanksView()
        {
            InitializeComponent();
        }
    }
}
