/*
 * Provides a fixed list of eight spare locations as lookup entries for binding, on top of an
 * editable collection base class. The list is rebuilt through DisplayLocation whenever
 * RefreshItems runs, and the constructor calls Refresh. Cleanup releases the location list before
 * the base class cleans up.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    // ReSharper disable once InconsistentNaming
    public class SpareLocationEditableCollection : BaseEditableCollection<DummyEntityViewModel>
    {
        #region Fields

        private SpecialisedObservableCollection<Lookup> _spareLocations;

        #endregion

        #region Properties

        /// <summary>
        /// SpareLocations
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SpareLocations
        {
            get { return _spareLocations; }
            // Set raises a change notification when a new list is assigned, which is how bound
            // views see each rebuilt list.
            set { Set(() => SpareLocations, ref _spareLocations, value); }
        }

        #endregion

        /// <summary>
        /// Starts a new instance of the <see cref="SpareLocationEditableCollection"/>.
        /// </summary>
        public SpareLocationEditableCollection(INavigationContext context)
            : base(context)
        {
            Refresh();
        }

        /// <summary>
        /// Refreshes the item source of the Editable Collection.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override Task RefreshItems(CancellationToken token)
        {
            // The cancellation token is not consulted. The work is done synchronously, and an
            // already completed task with a null result is returned.
            DisplayLocation();
            return Task.FromResult<DummyEntityViewModel>(null);
        }

        private void DisplayLocation()
        {
            // A new collection is built on every call instead of editing the old one, so the
            // property swap replaces the whole list in one notification. Identifiers run as
            // strings from "1" to "8" in list order.
            SpecialisedObservableCollection<Lookup> location = new SpecialisedObservableCollection<Lookup>
            {
                new Lookup()
                {
                    Description = "ER Store - Port Side - Rack A - Box 34",
                    Identifier ="1"
                },
                new Lookup()
                {
                    Description = "ER Store - Port Side - Rack A - Box 38",
                   Identifier ="2"
                },
                new Lookup()
                {
                    Description = "ER Store - Port Side - Rack B - Box 21",
                   Identifier ="3"
                },
                new Lookup()
                {
                    Description = "ER Store - Port Side - Rack B - Box 18",
                   Identifier ="4"
                },
                new Lookup()
                {
                    Description = "ER Store - STBD Side - Cupboard 1 - Shelf 3",
                   Identifier ="5"
                },
                new Lookup()
                {
                    Description = "ER Store - STBD Side - Cupboard 4 - Shelf 1",
                    Identifier ="6"
                },
                new Lookup()
                {
                    Description = "Fwd Bosun Store - Port Side - Bulkhead",
                    Identifier ="7"
                },
                new Lookup()
                {
                    Description = "ER Store - Stbd - Hydraulic Tank",
                   Identifier ="8"
                }
            };

            SpareLocations = location;

        }
        public override void Cleanup()
        {
            // Works on the field, not the property, so clearing the list raises no change
            // notification. The null check lets Cleanup run more than once.
            if (_spareLocations != null)
            {
                _spareLocations.Cleanup();
                _spareLocations = null;
            }
            base.Cleanup();
        }
    }
}
