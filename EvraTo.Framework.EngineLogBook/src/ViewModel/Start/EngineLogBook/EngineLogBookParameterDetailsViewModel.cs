/*
 * Shows one measuring parameter of the engine log book for editing. Refresh takes a
 * ParameterDetails entity, puts the selected component group's name in the header, keeps the
 * selected measuring parameter and turns its selected value into display text. NextCommand hands
 * the current ParameterValue to the callback given to the constructor. Cleanup releases the
 * parameter, the callback and the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    public class EngineLogBookParameterDetailsViewModel : BaseDetailsViewModel<ParameterDetails>
    {
        private string _subTabHeader;
        private Parameter _measuringParameter;
        private string _parameterValue;
        /// <summary>
        /// Callback from the constructor that receives ParameterValue when NextCommand runs; it is
        /// null with the parameterless constructor, and then the command does nothing.
        /// </summary>
        private Action<string> _onNext;
        private RelayCommand _nextCommand;

        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes, so bound views update.
        /// </summary>
        public string SubTabHeader
        {
            get
            {
                return _subTabHeader;
            }
            set
            {
                this.Set(() => this.SubTabHeader, ref _subTabHeader, value);
            }
        }
        public Parameter MeasuringParameter
        {
            get
            {
                return _measuringParameter;
            }
            set
            {
                this.Set(() => this.MeasuringParameter, ref _measuringParameter, value);
            }
        }
        /// <summary>
        /// Refresh sets this to the stored numeric text as it is, or to the description of a meter
        /// state.
        /// </summary>
        public string ParameterValue
        {
            get
            {
                return _parameterValue;
            }
            set
            {
                this.Set(() => this.ParameterValue, ref _parameterValue, value);
            }
        }
        public RelayCommand NextCommand
        {
            get
            {
                // The command is created once and cached; Cleanup clears the cache, so a later
                // read builds a new command around whatever _onNext then holds.
                return _nextCommand ?? (_nextCommand = new RelayCommand(() =>
                {
                    if (_onNext != null)
                        _onNext(ParameterValue);
                }));
            }
        }
        #region Constructor & Destructor

        public EngineLogBookParameterDetailsViewModel(INavigationContext navigationContext, Action<string> onNext)
            : base(navigationContext)
        {
            _onNext = onNext;
        }

        /// <summary>
        /// Constructor for the designer; outside design mode it leaves all state unset.
        /// </summary>
        public EngineLogBookParameterDetailsViewModel()
        {
            if (IsInDesignMode)
            {
                MeasuringParameter = new Parameter()
                {
                    Name = "Total Revolutions",
                    Unit = "C"
                };
                ParameterValue = MeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault().CurrentValue;
            }
        }
        #endregion

        /// <summary>
        /// Left empty; no state is cleared here, and Cleanup does the releasing.
        /// </summary>
        protected override void Reset()
        {

        }
        protected override async Task Refresh(ParameterDetails entity, CancellationToken token)
        {
            if (entity != null)
            {
                if (entity != null && entity.SelectedComponentGroup != null)
                {
                    SubTabHeader = entity.SelectedComponentGroup.Name;
                    MeasuringParameter = entity.SelectedMeasuringParameter;
                    // Only the first value flagged IsSelected is used; if Values is null or none
                    // is selected, ParameterValue keeps what it held before.
                    if (MeasuringParameter.Values != null && MeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault() != null)
                    {
                        string parameterValue = MeasuringParameter.Values.Where(x => x.IsSelected).FirstOrDefault().CurrentValue;
                        decimal parameterDecimalValue = default(decimal);
                        // Numeric text such as "1250.5" is shown unchanged; parsing uses the
                        // current culture.
                        if (decimal.TryParse(parameterValue, out parameterDecimalValue))
                        {
                            ParameterValue = parameterValue;
                        }
                        else if (!string.IsNullOrWhiteSpace(parameterValue))
                        {
                            // Non-numeric text must name an EngineLogBookMeterState member, or
                            // Enum.Parse throws ArgumentException; the parsed member is passed to
                            // EnumsHelper.GetDescription and its result is shown.
                            ParameterValue = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription
                                (
                                (EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), parameterValue
                                ));
                        }
                        else
                        {
                            // A null, empty or whitespace value clears the field.
                            ParameterValue = null;
                        }
                    }
                }
            }

            // No awaited work happens here; this only lets the async method complete.
            await Task.FromResult<object>(null);
        }
        public override void Cleanup()
        {
            // The parameter gets its own Cleanup before the reference is dropped.
            if (_measuringParameter != null)
            {
                _measuringParameter.Cleanup();
                _measuringParameter = null;
            }
            _onNext = null;
            _nextCommand = null;

            base.Cleanup();
        }

    }
}
