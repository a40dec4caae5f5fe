using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Lists the engines whose details are not valid for performance entry.
    /// </summary>
    public partial class InvalidEngineDetailsView : UserControl
    {
        public InvalidEngineDetailsView()
        {
            InitializeComponent();
        }
    }
}
