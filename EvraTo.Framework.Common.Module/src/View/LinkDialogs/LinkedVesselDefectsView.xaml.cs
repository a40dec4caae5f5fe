namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
   using System.Windows.Controls;
   using EvraTo.Framework.Common.Interface.ViewComponent;
   using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;

   /// <summary>
   /// LinkedVesselDefectsView class.
   /// </summary>
   public partial class LinkedVesselDefectsView : UserControl, IViewComponent<LinkedVesselDefectsViewModel>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="LinkedVesselDefectsView" /> class.
      /// </summary>
      public LinkedVesselDefectsView()
      {
         // InitializeComponent builds the busy indicator wrapping the defect grid; the view holds
         // no logic of its own.
         this.InitializeComponent();
      }
   }
}
