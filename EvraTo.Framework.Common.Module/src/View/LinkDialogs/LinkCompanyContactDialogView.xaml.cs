namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
   using System.Windows.Controls;
   using EvraTo.Framework.Common.Interface.ViewComponent;
   using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;

   /// <summary>
   /// Interaction logic for LinkCompanyContactDialogView.xaml
   /// This is an partial class for LinkCompanyContactDialogView.This class  includes the code behind for the link company contact view.
   /// </summary>
   public partial class LinkCompanyContactDialogView : UserControl, IViewComponent<LinkCompanyContactDialogViewModel>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="LinkCompanyContactDialogView" /> class.
      /// </summary>
      public LinkCompanyContactDialogView()
      {
         // InitializeComponent builds the contact grid and buttons from the XAML; named fields
         // such as GridViewContacts are null until it returns.
         this.InitializeComponent();
      }
   }
}
