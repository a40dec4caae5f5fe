/*
 * Side filter user control defined in XAML, with code-behind limited to loading that markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentRotation
{
    /// <summary>
    /// Interaction logic for ComponentRotationSideFilterView.xaml
    /// </summary>
    public partial class ComponentRotationSideFilterView : UserControl
    {
        #region Constructor

        public ComponentRotationSideFilterView()
        {
            // Must run before named XAML elements are used, since it creates them.
            InitializeComponent();
        }

        #endregion
    }
}
