/*
 * Code-behind for a WPF view whose layout is defined in its paired XAML; the class holds no logic
 * of its own beyond loading that markup when constructed.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;

#endregion

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
	/// <summary>
	/// Interaction logic for BankDetailsCommonAddEditNavigationView.xaml
	/// </summary>
	public partial class BankDetailsCommonAddEditNavigationView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BankDetailsCommonAddEditNavigationView()
        {
            // InitializeComponent, generated from the XAML, builds the element tree and the named
            // element fields, so any code touching those elements must run after this call.
            InitializeComponent();
        }
        #endregion
    }
}
