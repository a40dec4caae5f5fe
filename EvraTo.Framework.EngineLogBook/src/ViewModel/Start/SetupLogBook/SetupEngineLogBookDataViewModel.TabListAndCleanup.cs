/*
 * Builds the setup tab list from vessel setup response rows and tears the view model down.
 * SetTabList turns each row with an EtsId but no ElgId into a tab, pairs it with the rows that
 * share its EtsId and have an ElgId, and flags the final tab as last. Cleanup unregisters the bool
 * message handler that sets the camshaft lube oil tank count, then releases the child view model
 * and collections.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// Maps the bool message to a tank count: true gives one camshaft lube oil sump tank, and
        /// false gives zero.
        /// </summary>
        private void SetNumberOfMECamshaftLubOilTanks(bool selectedValue)
        {
            if (selectedValue)
            {
                MECamShaftLubOilSumpTankCount = 1;
            }
            else
            {
                MECamShaftLubOilSumpTankCount = 0;
            }
        }

        #endregion

        #region Public Methods

        public void SetTabList(List<Common.Model.EngineLogBook.EngineLogBookVesselSetupResponse> data)
        {
            // Null or empty data leaves TabList as it was.
            if (null != data && data.Any())
            {
                // Each call with data builds a new collection, which replaces the previous tabs.
                TabList = new SpecialisedObservableCollection<ELBSetupTabVisibility>(NavigationContext);
                if (data.Any(x => !string.IsNullOrWhiteSpace(x.EtsId) && string.IsNullOrWhiteSpace(x.ElgId)))
                {
                    var entity = data.Where(x => !string.IsNullOrWhiteSpace(x.EtsId) && string.IsNullOrWhiteSpace(x.ElgId)).ToList();
                    foreach (var tab in entity)
                    {
                        // For rows (A, no ElgId), (A, ElgId 1) and (A, ElgId 2), this yields one
                        // tab for A with two mapped rows. Duplicate parent rows with the same
                        // EtsId each get a tab with the same mapped rows.
                        var mappedValue = data.Where(x => x.EtsId == tab.EtsId && !string.IsNullOrWhiteSpace(x.ElgId)).ToList();
                        var tabVisibility = new ELBSetupTabVisibility(tab, mappedValue, NavigationContext);
                        TabList.Add(tabVisibility);
                    }
                }
                // Guards Last(), which throws on an empty collection when no row qualifies as a
                // tab.
                if (TabList.Any())
                {
                    TabList.Last().TabEntity.IsLast = true;
                }
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Unregistering first stops the handler from running on a view model that is being
            // torn down.
            Messenger.Default.Unregister<bool>(this, SetNumberOfMECamshaftLubOilTanks);
            if (null != _selectedPropulsionViewModel)
            {
                _selectedPropulsionViewModel.Cleanup();
                _selectedPropulsionViewModel = null;
            }
            if (null != _entityCollection)
            {
                _entityCollection.Clear();
                _entityCollection = null;
            }
            if (null != _generatorList)
            {
                // Items are cleaned before the collection itself, and the field is then nulled so
                // that a repeated Cleanup call skips it.
                _generatorList.CleanupItems();
                _generatorList.Cleanup();
                _generatorList = null;
            }
            if (null != _refCompartments)
            {
                _refCompartments.CleanupItems();
                _refCompartments.Cleanup();
                _refCompartments = null;
            }
            if (null != _waterTankList)
            {
                _waterTankList.CleanupItems();
                _waterTankList.Cleanup();
                _waterTankList = null;
            }
            if (null != _marpolTankList)
            {
                _marpolTankList.CleanupItems();
                _marpolTankList.Cleanup();
                _marpolTankList = null;
            }
            // Base cleanup runs only after the derived members are released.
            base.Cleanup();
        }

        #endregion
    }
}
