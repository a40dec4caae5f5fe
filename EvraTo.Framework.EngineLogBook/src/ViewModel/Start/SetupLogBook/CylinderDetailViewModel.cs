/*
 * Edits one engine unit's setup: a selected component plus three lists of numbered slots for
 * cylinder units, air coolers and turbo chargers. Setting one of the count properties discards
 * that list and builds a fresh one with one ComponentDetailViewModel per slot, each wired to
 * RaiseChanges. A change in any slot or count is therefore passed up through the single callback
 * given to the main constructor. The main constructor takes ready-made slot lists instead of
 * counts, while the parameterless constructor fills in sample data for a designer. Cleanup
 * releases the component, every list and its items, and the callback.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class CylinderDetailViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Owner callback, reached through RaiseChanges both by this object and by every slot it
        /// creates; it is null in the designer constructor, so notifications go nowhere there.
        /// </summary>
        Action _changesRaised;
        string _title;
        SearchComponentsResponseViewModel _component;
        #region Cylinder Details
        int _labelCount;
        string _cylinderLabel;
        int _cylinderCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _cylinderMappingCollection;
        #endregion

        #region Air Coolers
        string _airCoolersLabel;
        int _airCoolersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _airCoolersMappingCollection;
        #endregion

        #region Turbo Chargers
        string _turboChargersLabel;
        int _turboChargersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _turboChargerMappingCollection;
        #endregion
        #endregion

        #region Public Static
        #endregion

        #region Properties
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }
        public SearchComponentsResponseViewModel Component
        {
            get
            {
                return _component;
            }
            set
            {
                // The owner is notified only when Set returns true, unlike the slot view model,
                // which notifies on every assignment.
                if (Set(() => Component, ref _component, value))
                {                    
                    RaiseChanges();
                }
            }
        }
        #region Cylinder Details
        public int LabelCount
        {
            get
            {
                return _labelCount;
            }
            set
            {
                Set(() => LabelCount, ref _labelCount, value);
            }
        }
        public string CylinderLabel
        {
            get
            {
                return _cylinderLabel;
            }
            set
            {
                Set(() => CylinderLabel, ref _cylinderLabel, value);
            }
        }
        public int CylinderCount
        {
            get
            {
                return _cylinderCount;
            }
            set
            {
                // The list below is rebuilt even when the value is unchanged, because this code
                // runs after Set whatever its result.
                Set(() => CylinderCount, ref _cylinderCount, value);

                // Zero and negative counts both end in an empty list.
                if (value > 0)
                {
                    List<ComponentDetailViewModel> componentDetails = new List<ComponentDetailViewModel>();

                    // Slots are numbered from 1, so a count of 3 gives labels "Cylinder - 1" to
                    // "Cylinder - 3". Each new slot calls RaiseChanges once from its own
                    // constructor, so together with the final call below a count of 3 notifies the
                    // owner four times.
                    for (int i = 0; i < value; i++)
                    {
                        componentDetails.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Cylinder", RaiseChanges));
                    }

                    // The whole collection is replaced rather than resized, so component choices
                    // made in earlier slots are not carried over.
                    CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(componentDetails);
                }
                else
                {
                    CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();                    
                }

                // Runs even for an empty list, so setting the count to zero still notifies the
                // owner once.
                RaiseChanges();
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> CylinderMappingCollection
        {
            get
            {
                return _cylinderMappingCollection;
            }
            set
            {
                Set(() => CylinderMappingCollection, ref _cylinderMappingCollection, value);                
            }
        }
        #endregion

        #region Air Coolers
        public string AirCoolersLabel
        {
            get
            {
                return _airCoolersLabel;
            }
            set
            {
                Set(() => AirCoolersLabel, ref _airCoolersLabel, value);
            }
        }
        public int AirCoolersCount
        {
            get
            {
                return _airCoolersCount;
            }
            set
            {
                // Same rebuild as CylinderCount: slots labelled from "Air Cooler - 1" upward, a
                // fresh collection each time, one notification per new slot and one more at the
                // end.
                Set(() => AirCoolersCount, ref _airCoolersCount, value);

                if (value > 0)
                {
                    List<ComponentDetailViewModel> componentDetails = new List<ComponentDetailViewModel>();

                    for (int i = 0; i < value; i++)
                    {
                        componentDetails.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Air Cooler", RaiseChanges));
                    }

                    AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(componentDetails);
                }
                else
                {
                    AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();                    
                }

                RaiseChanges();
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> AirCoolersMappingCollection
        {
            get
            {
                return _airCoolersMappingCollection;
            }
            set
            {
                Set(() => AirCoolersMappingCollection, ref _airCoolersMappingCollection, value);
            }
        }
        #endregion

        #region Turbo Chargers
        public string TurboChargersLabel
        {
            get
            {
                return _turboChargersLabel;
            }
            set
            {
                Set(() => TurboChargersLabel, ref _turboChargersLabel, value);
            }
        }
        public int TurboChargersCount
        {
            get
            {
                return _turboChargersCount;
            }
            set
            {
                // Same rebuild again with "Turbo Charger" slots; e.g. a count of 2 yields two
                // slots and three owner notifications.
                Set(() => TurboChargersCount, ref _turboChargersCount, value);

                if (value > 0)
                {
                    List<ComponentDetailViewModel> componentDetails = new List<ComponentDetailViewModel>();

                    for (int i = 0; i < value; i++)
                    {
                        componentDetails.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Turbo Charger", RaiseChanges));
                    }

                    TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(componentDetails);
                }
                else
                {
                    TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();                    
                }

                RaiseChanges();
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboChargerMappingCollection
        {
            get
            {
                return _turboChargerMappingCollection;
            }
            set
            {
                Set(() => TurboChargerMappingCollection, ref _turboChargerMappingCollection, value);
            }
        }
        #endregion
        #endregion

        #region Public Events
        #endregion

        #region Constructor
        public CylinderDetailViewModel(INavigationContext context, bool isEngine, int cylUnitLabelCount, SearchComponentsResponseViewModel component, List<ComponentDetailViewModel> cylinders, List<ComponentDetailViewModel> airCoolers, List<ComponentDetailViewModel> turboChargers, Action raiseChangesInDetails)
            : base(context)
        {
            // Stored before Component is assigned, so that assignment below can already notify the
            // owner.
            _changesRaised = raiseChangesInDetails;
            LabelCount = cylUnitLabelCount;

            // The title prefix depends on isEngine, e.g. unit 2 with isEngine false gives "High
            // Speed Generator 2 - ".
            if (isEngine)
            {
                Title = "Main Engine " + cylUnitLabelCount.ToString() + " - ";
            }
            else
            {
                Title = "High Speed Generator " + cylUnitLabelCount.ToString() + " - ";
            }

            CylinderLabel = "No. of Cyl. Units: ";
            AirCoolersLabel = "No. of Air Coolers: ";
            TurboChargersLabel = "No. of Turbo Chargers: ";

            Component = component;            

            // The slot lists arrive ready-made and are wrapped as they are; the count properties
            // are not set here, so their rebuild logic does not run and the counts stay at zero.
            CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(cylinders);                        
            AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(airCoolers);            
            TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(turboChargers);
        }


        /// <summary>
        /// Designer-only constructor with sample values; it uses a design navigation context and
        /// stores no owner callback.
        /// </summary>
        public CylinderDetailViewModel()
            :base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Title = "Main Engine " + 1.ToString() + " - STBD";

            CylinderLabel = "No. of Cyl. Units";
            AirCoolersLabel = "No. of Air Coolers";
            TurboChargersLabel = "No. of Turbo Chargers";

            // With no callback stored, these setters only build sample lists of two slots each.
            CylinderCount = 2;
            AirCoolersCount = 2;
            TurboChargersCount = 2;

            // The generated cylinder list is then replaced by two named sample slots, while the
            // air cooler and turbo charger lists keep their generated slots.
            CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
            CylinderMappingCollection.Add(new ComponentDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), 1, "Cylinder", null) { ComponentDetail = new SearchComponentsResponseViewModel() { ComponentName = "Test Cylinder-1" } });
            CylinderMappingCollection.Add(new ComponentDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), 2, "Cylinder", null) { ComponentDetail = new SearchComponentsResponseViewModel() { ComponentName = "Test Cylinder-2" } });
        }
        #endregion

        #region Public Methods

        #endregion

        #region Private Methods
        /// <summary>
        /// Single route for all notifications from this object and its slots; a null callback is
        /// skipped.
        /// </summary>
        private void RaiseChanges()
        {
            if (_changesRaised != null)
            {
                _changesRaised();
            }
        }
        #endregion

        #region Control events

        #endregion

        #region Public Override Methods
        public override void Cleanup()
        {
            // Slot callbacks go through RaiseChanges, so clearing this field first also silences
            // every slot still holding it while the lists are cleaned below.
            _changesRaised = null;
                       
            if (_component != null)
            {
                _component.Cleanup();
                _component = null;
            }

            // Each list has its items cleaned through CleanupItems before the collection itself,
            // and then the field is dropped; a null list is skipped.
            if (_cylinderMappingCollection != null)
            {
                _cylinderMappingCollection.CleanupItems();
                _cylinderMappingCollection.Cleanup();
                _cylinderMappingCollection = null;
            }            

            if (_airCoolersMappingCollection != null)
            {
                _airCoolersMappingCollection.CleanupItems();
                _airCoolersMappingCollection.Cleanup();
                _airCoolersMappingCollection = null;
            }          

            if (_turboChargerMappingCollection != null)
            {
                _turboChargerMappingCollection.CleanupItems();
                _turboChargerMappingCollection.Cleanup();
                _turboChargerMappingCollection = null;
            }                       

            base.Cleanup();
        }
        #endregion

        #region Other / Not Organized     
        #endregion
    }
}
