/*
 * Code-behind for a WPF user control with no logic beyond loading its paired XAML markup in the
 * constructor.
 */
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for ReportWorkDoneLinksTabView.xaml
	/// </summary>
	public partial class ReportWorkDoneLinksTabView : UserControl
	{
        #region Constructors
        /// <summary>
        /// The public parameterless constructor lets the control be created from XAML markup as
        /// well as from code.
        /// </summary>
        public ReportWorkDoneLinksTabView()
        {
            this.InitializeComponent();
        }
        #endregion
	}
}
