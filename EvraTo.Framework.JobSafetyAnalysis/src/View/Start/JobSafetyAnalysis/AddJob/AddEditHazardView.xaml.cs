/*
 * Code-behind for a WPF UserControl whose only code is a constructor that loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// This class is used AddEdithazard view
    /// </summary>
    public partial class AddEditHazardView : UserControl
    {
        #region constructor
        public AddEditHazardView()
        {
            // Without this call, the content declared in the control's XAML is never created.
            InitializeComponent();
        }
        #endregion
    }
}
