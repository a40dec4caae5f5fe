/*
 * WPF user control whose code-behind only builds the layout declared in its XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// OnBoardCrewWithNoContractNavigateDilogView
    /// </summary>
    public partial class OnBoardCrewWithNoContractNavigateDilogView: UserControl {

        public OnBoardCrewWithNoContractNavigateDilogView() {
            // Creates the XAML-declared child elements.
            this.InitializeComponent();
        }
    }
}
