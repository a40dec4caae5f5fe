/*
 * Holds the setup values for one engine or generator entry: a title, the component it belongs to,
 * and three lists of numbered ComponentDetailViewModel items for cylinder units, air coolers and
 * turbochargers. The runtime constructor takes those three lists ready-made. Each count setter
 * instead throws away its list and rebuilds it with one fresh item per unit. Every property raises
 * change notification through Set, so a bound view follows both label and list changes. Cleanup
 * releases the three lists and their items before handing over to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class CylinderDetailViewModel : BaseViewModel
    {
        private string _title;
        private SearchComponentsResponse _component;

        /// <summary>
        /// Each count drives its mapping collection only when it is written through its property
        /// setter; writing the field directly leaves the collection as it was.
        /// </summary>
        private int _labelCount;
        private string _cylinderLabel;
        private int _cylinderCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _cylinderMappingCollection;

        private string _airCoolersLabel;
        private int _airCoolersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _airCoolersMappingCollection;

        private string _turboChargersLabel;
        private int _turboChargersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _turboChargerMappingCollection;

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public SearchComponentsResponse Component
        {
            get { return _component; }
            set { Set(() => Component, ref _component, value); }
        }

        #region Cylinder Unit details

        public int LabelCount
        {
            get { return _labelCount; }
            set { Set(() => LabelCount, ref _labelCount, value); }
        }

        public string CylinderLabel
        {
            get { return _cylinderLabel; }
            set { Set(() => CylinderLabel, ref _cylinderLabel, value); }
        }

        public int CylinderCount
        {
            get { return _cylinderCount; }
            set
            {
                // The result of Set is not checked, so the rebuild below runs even when the same
                // count is assigned again, and the list is replaced with new, blank items.
                Set(() => CylinderCount, ref _cylinderCount, value);

                this.CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                // Items are numbered from 1: a count of 3 yields units 1, 2 and 3 labelled
                // "Cylinder", while zero or a negative count leaves the new collection empty.
                for (int i = 0; i < _cylinderCount; i++)
                {
                    CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Cylinder"));
                }
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> CylinderMappingCollection
        {
            get { return _cylinderMappingCollection; }
            set { Set(() => CylinderMappingCollection, ref _cylinderMappingCollection, value); }
        }

        #endregion

        #region Air Cooler details

        public string AirCoolersLabel
        {
            get { return _airCoolersLabel; }
            set { Set(() => AirCoolersLabel, ref _airCoolersLabel, value); }
        }

        public int AirCoolersCount
        {
            get { return _airCoolersCount; }
            set
            {
                // This is the same rebuild as for CylinderCount: a count of 2 gives two "Air
                // Cooler" items numbered 1 and 2, and any earlier items are dropped from the list.
                Set(() => AirCoolersCount, ref _airCoolersCount, value);
                this.AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < _airCoolersCount; i++)
                {
                    this.AirCoolersMappingCollection.Add(new ComponentDetailViewModel(this.NavigationContext, i + 1, "Air Cooler"));
                }
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> AirCoolersMappingCollection
        {
            get { return _airCoolersMappingCollection; }
            set { Set(() => AirCoolersMappingCollection, ref _airCoolersMappingCollection, value); }
        }

        #endregion

        #region Turbo Charger details

        public string TurboChargersLabel
        {
            get { return _turboChargersLabel; }
            set { Set(() => TurboChargersLabel, ref _turboChargersLabel, value); }
        }

        public int TurboChargersCount
        {
            get { return _turboChargersCount; }
            set
            {
                // The same rebuild applies here, with items labelled "Turbo Charger" and numbered
                // from 1 up to the count.
                Set(() => TurboChargersCount, ref _turboChargersCount, value);

                this.TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < _turboChargersCount; i++)
                {
                    TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Turbo Charger"));
                }
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboChargerMappingCollection
        {
            get { return _turboChargerMappingCollection; }
            set { Set(() => TurboChargerMappingCollection, ref _turboChargerMappingCollection, value); }
        }
        #endregion

        /// <summary>
        /// isEngine picks the title wording, and cylUnitLabelCount becomes both LabelCount and the
        /// number in the title; with isEngine true and 2, the title reads "Main Engine 2 - ".
        /// </summary>
        public CylinderDetailViewModel(INavigationContext context, bool isEngine, int cylUnitLabelCount, SearchComponentsResponse component, List<ComponentDetailViewModel> cylinders, List<ComponentDetailViewModel> airCoolers, List<ComponentDetailViewModel> turboChargers) : base(context)
        {
            this.LabelCount = cylUnitLabelCount;

            if (isEngine)
            {
                this.Title = "Main Engine " + cylUnitLabelCount.ToString() + " - ";
            }
            else
            {
                this.Title = "High Speed Generator " + cylUnitLabelCount.ToString() + " - ";
            }

            this.CylinderLabel = "No. of Cyl. Units: ";
            this.AirCoolersLabel = "No. of Air Coolers: ";
            this.TurboChargersLabel = "No. of Turbo Chargers: ";

            this.Component = component;

            // The count properties are not assigned in this constructor, so their setters never
            // run and the passed lists are kept as the shown items instead of being regenerated.
            CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(cylinders);

            AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(airCoolers);

            TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(turboChargers);
        }

        /// <summary>
        /// This is the design-time constructor: setting each count to 2 runs the setters, which
        /// fill every list with two generated items for the designer.
        /// </summary>
        public CylinderDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            this.Title = "Main Engine " + 1.ToString() + " - STBD";

            this.CylinderLabel = "No. of Cyl. Units";
            this.AirCoolersLabel = "No. of Air Coolers";
            this.TurboChargersLabel = "No. of Turbo Chargers";

            this.CylinderCount = 2;
            this.AirCoolersCount = 2;
            this.TurboChargersCount = 2;
        }

        public override void Cleanup()
        {
            // Backing fields are cleared directly, so no property change is raised while the
            // object is torn down.
            _component = null;


            // Items are cleaned before the collection itself, and then the field is nulled; the
            // null checks let a repeated Cleanup skip lists already released.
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
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
