/*
 * An empty subclass of the Telerik TaskBoardCardModel that adds no members beyond a parameterless
 * constructor.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop.Behaviors;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    using Telerik.Windows.Controls.TaskBoard;

    public class CertificateRadTaskBoardCard : TaskBoardCardModel
    {
        public CertificateRadTaskBoardCard()
        {
        }
    }
}
