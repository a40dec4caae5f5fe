using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Document
{
    /// <summary>
    /// A snippet of a document that matched a search, shown in the document's tooltip.
    /// </summary>
    public class DocumentManagerTooltipSearchContent : BaseViewModel
    {
        private string _content;

        /// <summary>
        /// Creates a snippet in the view's navigation context.
        /// </summary>
        public DocumentManagerTooltipSearchContent(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Gets or sets the text of the snippet.
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { Set(() => Content, ref _content, value); }
        }
    }
}
