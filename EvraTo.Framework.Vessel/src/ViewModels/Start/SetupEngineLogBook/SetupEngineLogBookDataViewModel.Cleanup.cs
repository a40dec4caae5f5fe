/*
 * Tears down the wizard's shared state when the data view model is cleaned up. The selected
 * propulsion view model and the generator, compartment, water-tank and marpol-tank collections are
 * each cleaned up and then set to null. The entity collection is only dropped. Each step is
 * guarded by a null check, so calling `Cleanup` again after a first run skips them all.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        public override void Cleanup()
        {
            if (_selectedPropulsionViewModel != null)
            {
                _selectedPropulsionViewModel.Cleanup();
                _selectedPropulsionViewModel = null;
            }

            if (_entityCollection != null)
            {
                _entityCollection = null;
            }

            if (_generatorList != null)
            {
                // `CleanupItems` runs before the collection's own `Cleanup`. The same two-step
                // order is used for every list below.
                _generatorList.CleanupItems();
                _generatorList.Cleanup();
                _generatorList = null;
            }

            if (_refCompartments != null)
            {
                _refCompartments.CleanupItems();
                _refCompartments.Cleanup();
                _refCompartments = null;
            }

            if (_waterTankList != null)
            {
                _waterTankList.CleanupItems();
                _waterTankList.Cleanup();
                _waterTankList = null;
            }

            if (_marpolTankList != null)
            {
                _marpolTankList.CleanupItems();
                _marpolTankList.Cleanup();
                _marpolTankList = null;
            }

            // Base cleanup runs only after every child object has been released.
            base.Cleanup();
        }
    }
    }
