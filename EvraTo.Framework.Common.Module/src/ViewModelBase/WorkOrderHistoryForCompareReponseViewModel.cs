/*
 * Wraps a work order history comparison entity for binding and colours each reading by the
 * standard condition range it falls in. Setting Value to a different number marks the wrapper
 * dirty and recomputes ConditionColor from _standardValues before the change is announced. Cleanup
 * empties and drops the RMS velocity list and the standard ranges before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderHistoryForCompareReponseViewModel : BaseEntityWrapper<WorkOrderHistoryForCompareReponse>
    {
        private List<CBMTaskCondition> _standardValues;
        private DateTime _reportWorkDoneDate;
        private List<WorkOrderHistoryForCompareReponseViewModel> _rmsVelocityData;
        private string _conditionColor;

        public decimal? Value
        {
            get { return Entity != null ? Entity.Value : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.Value, value ))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        // Recomputation runs only on an actual change, so assigning the same Value
                        // again leaves ConditionColor untouched.
                        OnValueChanged();
                    }

                    RaisePropertyChanged( () => Value );
                }
            }
        }

        public DateTime CompletedDate
        {
            get { return Entity != null ? Entity.CompletedDate : default( DateTime ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.CompletedDate, value ))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => CompletedDate );
                }
            }
        }

        private void OnValueChanged()
        {
            // With no ranges loaded, nothing changes. Ranges are tried in list order with
            // inclusive bounds, and the first match wins: with ranges 0–2.8 and 2.8–7.1, a Value
            // of 2.8 takes the first colour. A null Value, or one outside every range, matches
            // nothing and leaves the colour as it was. The list must hold four entries whenever
            // Value falls past the earlier ranges, since indexing past the end throws.
            if (_standardValues != null && _standardValues.Any())
            {
                //Determine based on Current set of values - Only 4 values in the set

                if (Value >= _standardValues[0].FromValue && Value <= _standardValues[0].ToValue)
                {
                    ConditionColor = _standardValues[0].ConditionColor;
                }
                else if (Value >= _standardValues[1].FromValue && Value <= _standardValues[1].ToValue)
                {
                    ConditionColor = _standardValues[1].ConditionColor;
                }
                else if (Value >= _standardValues[2].FromValue && Value <= _standardValues[2].ToValue)
                {
                    ConditionColor = _standardValues[2].ConditionColor;
                }
                else if (Value >= _standardValues[3].FromValue && Value <= _standardValues[3].ToValue)
                {
                    ConditionColor = _standardValues[3].ConditionColor;
                }
            }
        }

        public override void Cleanup()
        {
            if (RMSVelocityData != null)
            {
                // Clear empties the list object itself, so any other holder of that same list also
                // sees it empty before the property is nulled.
                RMSVelocityData.Clear();
                RMSVelocityData = null;
            }

            if (_standardValues != null)
            {
                // The ranges are dropped too, so a later Value change after cleanup skips
                // recolouring.
                _standardValues.Clear();
                _standardValues = null;
            }

            base.Cleanup();
        }
    }
}
