using System.Collections.ObjectModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Represents a specialised collection of the EntityTechnicalDocument model.
    /// </summary>
    public class EntityOrderDocumentCollectionViewModel : SpecialisedObservableCollection<EntityTechnicalDocumentViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityOrderDocumentCollectionViewModel" /> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public EntityOrderDocumentCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityOrderDocumentCollectionViewModel" /> class.
        /// </summary>
        public EntityOrderDocumentCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Selecteds the items changed.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public override void SelectedItemsChanged(ObservableCollection<EntityTechnicalDocumentViewModel> selectedItems)
        {
            // Only forwards to the base; the spot where selection handling for this list would go.
            base.SelectedItemsChanged(selectedItems);
        }
    }
}
