/*
 * User control whose content is declared in XAML; the code only loads that markup when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using System.Windows.Media.Animation;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentGrouping
{
    /// <summary>
    /// Interaction logic for ComponentGroupingView.xaml
    /// </summary>
    public partial class ComponentGroupingView : UserControl
    {
        #region Constructor

        public ComponentGroupingView()
        {
            // Until this runs, elements named in the markup are not yet available as fields.
            InitializeComponent();
        }

        #endregion
    }
}
