/*
 * Backs a WPF user control whose content, layout and bindings are all defined in its XAML; the
 * class adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls.Base.ViewModel;
using EvraTo.Framework.Resource.Controls.Global.ViewModel;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for DocumentListControl.xaml
    /// </summary>
    public partial class DocumentListControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentListControl()
        {
            // Loads the companion XAML and builds the element tree; named elements stay null until
            // this call runs.
            this.InitializeComponent();

        }
    }
}
