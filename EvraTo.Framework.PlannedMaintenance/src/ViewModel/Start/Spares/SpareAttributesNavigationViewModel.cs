/*
 * Shows a read-only list of inventory attributes passed in as the navigation parameter, wrapping
 * each InventoryAttributeDetail in a view model. Refresh replaces the collection on every call,
 * and Cleanup disposes of it.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SpareAttributesNavigationViewModel : BaseNavigationViewModel
    {
        #region Public Properties

        private SpecialisedObservableCollection<InventoryAttributeDetailViewModel> _attributes;

        /// <summary>
        /// Gets the Attributes
        /// </summary>
        public SpecialisedObservableCollection<InventoryAttributeDetailViewModel> Attributes
        {
            get
            {
                return _attributes;
            }
            set
            {
                Set(() => Attributes, ref _attributes, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SpareAttributesNavigationViewModel() : base("View Attributes", "View Attributes", null)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The work that should be done to navigate to the attributes screen
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Marks the screen busy while the collection is rebuilt. The matching RemoveIsBusy is
            // at the end and is not in a finally block.
            AddIsBusy();
            // A new collection is created on every refresh, so a null, empty or non-list parameter
            // leaves an empty grid rather than stale rows.
            Attributes = new SpecialisedObservableCollection<InventoryAttributeDetailViewModel>();
            var attributes = parameter as List<InventoryAttributeDetail>;
            if (attributes != null && attributes.Any())
            {
                var listOfAttributeViwModal = new List<InventoryAttributeDetailViewModel>();

                // Each detail is wrapped with this screen's NavigationContext and null as the
                // third argument. The wrapped items are added to the collection in one AddRange
                // call.
                listOfAttributeViwModal.AddRange(attributes.Select(x => new InventoryAttributeDetailViewModel(x, NavigationContext, null)));
                Attributes.AddRange(listOfAttributeViwModal);
            }

            RemoveIsBusy();
        }

        #endregion

        #region CLEANUP
        /// <summary>
        /// Perform the Cleanup 
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up and then set to null through the property.
            if (Attributes != null)
            {
                Attributes.Cleanup();
                Attributes = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
