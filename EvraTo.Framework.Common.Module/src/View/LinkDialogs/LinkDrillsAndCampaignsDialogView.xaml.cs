namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
   using System.Windows;
   using System.Windows.Controls;
   using Telerik.Windows;
   using Telerik.Windows.Controls;
   using Telerik.Windows.Controls.GridView;
   using EvraTo.Framework.Common.Interface.ViewComponent;
   using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;

   /// <summary>
   /// Interaction logic for LinkDrillsAndCampaignsDialogView.xaml
   /// This is an partial class for LinkDrillsAndCampaignsDialogView.This class  includes the code behind for the link drills and campaigns  view.
   /// </summary>
   public partial class LinkDrillsAndCampaignsDialogView : UserControl, IViewComponent<LinkDrillsAndCampaignsDialogViewModel>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="LinkDrillsAndCampaignsDialogView" /> class.
      /// </summary>
      public LinkDrillsAndCampaignsDialogView()
      {
         // InitializeComponent must run first, because the search controls, date pickers and
         // result grid declared in the XAML exist only after it builds them; no handlers are
         // attached here.
         this.InitializeComponent();
      }
   }
}
