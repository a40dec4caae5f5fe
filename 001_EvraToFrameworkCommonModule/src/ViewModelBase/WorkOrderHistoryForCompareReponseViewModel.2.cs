using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one compared work-order-history value. When Value changes through its setter,
    /// ConditionColor is set from the condition ranges passed in.
    /// </summary>
    public class WorkOrderHistoryForCompareReponseViewModel : BaseEntityWrapper<WorkOrderHistoryForCompareReponse>
    {
        private List<CBMTaskCondition> _standardValues;
        private DateTime _reportWorkDoneDate;
        private List<WorkOrderHistoryForCompareReponseViewModel> _rmsVelocityData;
        private string _conditionColor; 
        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        /// <summary>
        /// OnValueChanged runs only when the value really changes, so re-setting the same value
        /// never recolours. A value that arrives with the entity at construction gets no colour
        /// until it is set.
        /// </summary>
        public decimal? Value
        {
            get { return Entity == null ? default(System.Decimal?) : Entity.Value; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        OnValueChanged();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public string SectionNumber
        {
            get { return Entity != null ? Entity.SectionNumber : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionNumber, value))
                    {
                        Entity.SectionNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionNumber);
                }
            }
        }

        public string Section
        {
            get { return Entity != null ? Entity.Section : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Section, value))
                    {
                        Entity.Section = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Section);
                }
            }
        }

        public string SectionDescription
        {
            get { return Entity != null ? Entity.SectionDescription : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDescription, value))
                    {
                        Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }

        public System.DateTime CompletedDate
        {
            get { return Entity == null ? default(System.DateTime) : Entity.CompletedDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }

        public string CtvId
        {
            get { return Entity != null ? Entity.CtvId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtvId, value))
                    {
                        Entity.CtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtvId);
                }
            }
        }


        public WorkOrderHistoryForCompareReponseViewModel(WorkOrderHistoryForCompareReponse entity, INavigationContext context) : this(entity, context, true) { }

        public WorkOrderHistoryForCompareReponseViewModel (WorkOrderHistoryForCompareReponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext context) : this(context, true) { }

        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryForCompareReponse(), context, true, isStartMarkingDirty)
        {
        }

        public WorkOrderHistoryForCompareReponseViewModel()
        {
        }

        /// <summary>
        /// Passes false, so dirty tracking does not start on creation. The list is kept as the same
        /// object, which means Cleanup's Clear also empties the caller's list.
        /// </summary>
        public WorkOrderHistoryForCompareReponseViewModel(INavigationContext navigationContext, List<CBMTaskCondition> standardValues) : this(navigationContext, false)
        {
           _standardValues = standardValues;
        }

        /// <summary>
        /// Checks the first four entries in list order, and the first range containing Value wins.
        /// Both bounds are inclusive, so with 0–2.8 and 2.8–7.1 the value 2.8 takes the first
        /// colour. A null Value matches nothing. With no match, the previous colour stays. A list
        /// shorter than four throws on the missing index unless an earlier entry matched.
        /// </summary>
        private void OnValueChanged()
        {
            if (_standardValues != null && _standardValues.Any())
            {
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

        /// <summary>
        /// Held on the view model rather than the entity, so changing it marks nothing dirty.
        /// </summary>
        public DateTime ReportWorkDoneDate
        {
            get { return _reportWorkDoneDate; }
            set
            {
                Set(() => ReportWorkDoneDate, ref _reportWorkDoneDate, value);
            }
        }

        /// <summary>
        /// Not part of the entity and not tracked for dirtiness. Cleanup clears the list.
        /// </summary>
        public List<WorkOrderHistoryForCompareReponseViewModel> RMSVelocityData
        {
            get { return _rmsVelocityData; }
            set
            {
                Set(() => RMSVelocityData, ref _rmsVelocityData, value);
            }
        }

        public string ConditionColor
        {
            get { return _conditionColor; }
            set
            {
                Set(() => ConditionColor, ref _conditionColor, value);
            }
        }

        /// <summary>
        /// Clears and drops both lists before the base cleanup. This also empties the
        /// standard-values list owned by whoever passed it in.
        /// </summary>
        public override void Cleanup()
        {
            if (RMSVelocityData != null)
            {
                RMSVelocityData.Clear();
                RMSVelocityData = null;
            }
            if (_standardValues != null)
            {
                _standardValues.Clear();
                _standardValues = null;
            }
            base.Cleanup();
        }
    }
}
