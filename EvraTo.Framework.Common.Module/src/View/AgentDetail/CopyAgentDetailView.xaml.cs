/*
 * Code-behind for a WPF user control whose layout is defined in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.AgentDetail
{
    public partial class CopyAgentDetailView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first, before anything touches the named XAML elements.
        /// </summary>
        public CopyAgentDetailView()
        {
            InitializeComponent();
        }
    }
}
