/*
 * Represents one tank reading in the engine log book: its label, unit, value and the component,
 * parameter and log book identifiers it is stored under. A change to ParameterValue counts as an
 * edit only after the owner has set IsLoaded and only if a parent callback was supplied. In that
 * case the item is marked dirty and the parent is told, so it can refresh its commands. The
 * parameterless constructor uses a design-time navigation context.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class TanksDataViewModel : BaseViewModel
    {
        #region Properties

        private string _label;
        public string Label
        {
            get { return _label; }
            set { Set(() => Label, ref _label, value); }
        }

        private string _measurementUnit;
        public string MeasurementUnit
        {
            get { return _measurementUnit; }
            set { Set(() => MeasurementUnit, ref _measurementUnit, value); }
        }

        private decimal? _parameterValue;
        public decimal? ParameterValue
        {
            get { return _parameterValue; }
            set {
                // Nothing runs unless Set reports an actual change of the value.
                if(Set(() => ParameterValue, ref _parameterValue, value))
                {
                    // Values assigned while loading, before IsLoaded is set to true, are neither
                    // marked dirty nor reported.
                    if (IsLoaded)
                    {
                        if(_parentRaiseCommandChanges != null)
                        {
                            // Marked dirty before the parent is invoked, so the parent already
                            // sees this reading as edited.
                            AddIsDirty();
                            _parentRaiseCommandChanges.Invoke();
                        }

                    }

                }
                    
            }
        }

        private string _componentId;
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        private string _parameterId;
        public string ParameterId
        {
            get { return _parameterId; }
            set { Set(() => ParameterId, ref _parameterId, value); }
        }


        private string _engineLogBookId;
        public string EngineLogBookId
        {
            get { return _engineLogBookId; }
            set { Set(() => EngineLogBookId, ref _engineLogBookId, value); }
        }

        private string _engineLogBookDetailId;
        public string EngineLogBookDetailId
        {
            get { return _engineLogBookDetailId; }
            set { Set(() => EngineLogBookDetailId, ref _engineLogBookDetailId, value); }
        }

        /// <summary>
        /// Public field set by the owner once initial values are in place; it switches edit
        /// tracking on for ParameterValue.
        /// </summary>
        public bool IsLoaded;

        public bool IsTanksReadOnly { get; set; }

        private Action _parentRaiseCommandChanges;

        #endregion

        #region Ctor

        public TanksDataViewModel()
           : base(NavigationContext.DesignContext())
        {

        }

        /// <summary>
        /// The label comes from the equipment label, and the callback is kept to report later value
        /// edits to the parent.
        /// </summary>
        public TanksDataViewModel(INavigationContext context, string equipmentLabel, Action parentRaiseCommandChanges)
            : base(context)
        {
            Label = equipmentLabel;
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        #endregion

        public override void Cleanup()
        {
            // Releases the parent's callback so this item no longer holds a reference to it.
            _parentRaiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
