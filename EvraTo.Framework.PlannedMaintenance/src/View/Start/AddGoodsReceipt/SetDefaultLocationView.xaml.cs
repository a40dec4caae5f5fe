/*
 * WPF user control that does nothing in code; its appearance and data bindings are declared in the
 * accompanying XAML.
 */
#region Namespace Directives

using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Resource.Views;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    #region Code

    /// <summary>
    /// Summary description for SetDefaultLocationView.
    /// </summary>
    public partial class SetDefaultLocationView : UserControl
    {
        #region Constructors and Destructors

        public SetDefaultLocationView()
        {
            // Loads the compiled markup and attaches it to this instance during construction.
            this.InitializeComponent();
        }

        #endregion
    }

    #endregion
}
