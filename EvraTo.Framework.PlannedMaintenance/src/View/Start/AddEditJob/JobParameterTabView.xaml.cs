/*
 * Code-behind for a WPF user control that defines no members beyond its constructor, so all of its
 * layout comes from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// JobParameterTabView.xaml の相互作用ロジック
    /// </summary>
    public partial class JobParameterTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public JobParameterTabView()
        {
            // Parses and attaches the XAML-defined content when the control is created.
            InitializeComponent();
        }

        #endregion Constructors
    }
}
