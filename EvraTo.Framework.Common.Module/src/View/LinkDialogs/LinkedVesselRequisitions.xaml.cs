namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
   using System.Windows.Controls;
   using EvraTo.Framework.Common.Interface.ViewComponent;
   using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;

   /// <summary>
   /// LinkedVesselRequisitionView class.
   /// </summary>
   public partial class LinkedVesselRequisitionView : UserControl, IViewComponent<LinkedVesselRequisitionViewModel>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="LinkedVesselRequisitionView" /> class.
      /// </summary>
      public LinkedVesselRequisitionView()
      {
         // InitializeComponent loads the requisition layout under the busy indicator; the class
         // name differs from this file's name.
         this.InitializeComponent();
      }
   }
}
