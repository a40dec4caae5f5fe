/*
 * Navigation view model with the title "Fetch Data (EMS)" that exposes a list of equipment
 * entries, each holding selectable values. Initialise fills the list with a single "Main Engine"
 * parameter that has ten named values, nine of them preselected. The constructor calls Initialise
 * only in design mode. Cleanup cleans every equipment entry before the base cleanup runs.
 */
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.AcquireData
{
    public class AcquireDataViewModel : BaseNavigationViewModel
    {
        private List<Parameter> _equipments;
        public List<Parameter> Equipments
        {
            get
            {
                return _equipments;
            }
            set
            {
                Set(() => Equipments, ref _equipments, value);
            }
        }

        /// <summary>
        /// The same text is passed twice to the base constructor, together with null. Outside
        /// design mode, this constructor leaves Equipments unset.
        /// </summary>
        public AcquireDataViewModel() : base("Fetch Data (EMS)", "Fetch Data (EMS)", null)
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        /// <summary>
        /// Each call replaces Equipments with a new list through the setter, so bindings are
        /// notified. Any previous list is not cleaned here.
        /// </summary>
        protected override void Initialise()
        {
            Equipments = new List<Parameter>()
            {
                new Parameter()
                {
                    // The one entry has ten values, and all are selected except "Lube Oil Pressure
                    // & Cooling Temp's".
                    Name = "Main Engine",
                    Values = new List<ParameterValue>()
                    {
                        new ParameterValue(NavigationContext, null, null)
                        {
                            // CurrentValue holds the text shown for the item, and IsSelected sets
                            // whether it starts ticked.
                            CurrentValue = "Fresh Water Cooling Pressure & Temp's",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Exhaust Gas Temperatures",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Lube Oil / Fresh Water Temperatures",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Main Bearings",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Crank Case",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Lube Oil Pressure & Cooling Temp's",
                            IsSelected=false
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Crankpin Bearings",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Turbochargers",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Air Coolers",
                            IsSelected=true
                        },
                        new ParameterValue(NavigationContext, null, null)
                        {
                            CurrentValue = "Fuel System",
                            IsSelected=true
                        },
                    }
                },
            };
        }

        /// <summary>
        /// The field is cleared and set to null directly, which bypasses the setter, so no change
        /// notification is raised for Equipments.
        /// </summary>
        public override void Cleanup()
        {
            if (_equipments != null)
            {
                _equipments.ForEach(x => x.Cleanup());
                _equipments.Clear();
                _equipments = null;
            }

            base.Cleanup();
        }
    }
}
