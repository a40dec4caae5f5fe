using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    /// <summary>
    /// Represents a view model a specialised collection of the document list.
    /// </summary>
    public class DocumentManagerOfficePublishFileCollection : DocumentManagerItemsCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentManagerOfficePublishFileCollection"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="parentId">The parent identifier.</param>
        public DocumentManagerOfficePublishFileCollection(INavigationContext context, string parentId)
            : base(context, parentId)
        {
        }

        /// <summary>
        /// Refreshes the list.
        /// </summary>
        public override void Refresh()
        {
            // Adds nothing to the base refresh; it is the spot where loading specific to this list
            // would go.
            base.Refresh();
        }
    }
}
