#region Using Directives
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
#endregion

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Interaction logic for CreateJsaFromLibraryDialogView.xaml
    /// </summary>
    public partial class CreateJsaFromLibraryDialogView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateJsaFromLibraryDialogView"/> class.
        /// </summary>
        public CreateJsaFromLibraryDialogView()
        {
            // Builds the library grid and the create and cancel buttons. Grid rows and the button
            // handlers come from outside, since this code-behind defines neither.
            InitializeComponent();
        }
        #endregion
    }
}
