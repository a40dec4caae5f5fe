namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
   using System.Windows.Controls;
   using EvraTo.Framework.Common.Interface.ViewComponent;
   using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;

   /// <summary>
   /// This partial class helps to show certificate detail and which certificated need to be linked along with selected validation record as a liked certificate documents.
   /// </summary>
   public partial class LinkCertificateDocumentDialogView : UserControl, IViewComponent<LinkCertificateDocumentDialogViewModel>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="LinkCertificateDocumentDialogView" /> class.
      /// </summary>
      public LinkCertificateDocumentDialogView()
      {
         // InitializeComponent loads the XAML and assigns the named elements, so it must run
         // before any code that touches them; the class adds no behaviour beyond the layout.
         this.InitializeComponent();
      }
   }
}
