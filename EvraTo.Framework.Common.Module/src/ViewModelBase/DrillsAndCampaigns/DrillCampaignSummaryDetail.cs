/*
 * Wraps a vessel id, an enum item and an integer value as one bindable row, and derives a
 * description and a KPI colour from the enum's type and value in the constructor. Each property
 * setter stores its field and raises PropertyChanged so bound views update. DataCommand runs the
 * caller-supplied action with the row given as the command parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DrillsAndCampaigns
{
    public partial class DrillCampaignSummaryDetail : BaseViewModel
    {
        #region Public Properties

        /// <summary>
        /// Must be assigned before DataCommand is first read, because the command is created once
        /// with whatever this holds.
        /// </summary>
        public Action<DrillCampaignSummaryDetail> ActionCommandMethod;

        #endregion Public Properties

        #region Data Member

        private bool _arrowFlag;
        private string _description;
        private KPI _kpiColorType;
        private Enum _enumType;
        private int _typeValue;
        private string _vesId;

        /// <summary>
        /// Stays null until DataCommand is first read, then holds the single command instance for
        /// the row's lifetime.
        /// </summary>
        private RelayCommand<DrillCampaignSummaryDetail> _dataCommand;

        #endregion Data Member

        #region Commands
        public RelayCommand<DrillCampaignSummaryDetail> DataCommand
        {
            // The delegate is captured when the command is created, so later changes to
            // ActionCommandMethod do not reach this command.
            get { return _dataCommand ?? (_dataCommand = new RelayCommand<DrillCampaignSummaryDetail>(ActionCommandMethod)); }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Description and KpiColorType come from the enum's type and value; null or other enum
        /// types leave both unset.
        /// </summary>
        public DrillCampaignSummaryDetail(string vesselId, Enum itemEnumType, int typeValue)
        {
            // These are set through the property setters, ahead of the enum checks, so they hold
            // the passed values even when the enum is null or of another type.
            VesId = vesselId;
            TypeValue = typeValue;
            EnumType = itemEnumType;
            if (itemEnumType != null)
            {
                // The type test matches only a DrillCampaignCategory value, so a
                // DrillRescheduleStatus never enters this branch. Example:
                // PreviousMonthNotExecuted gives its GetDescription text and KPI.Yellow.
                if (itemEnumType is DrillCampaignCategory)
                {
                    var value = (DrillCampaignCategory)itemEnumType;
                    // Set for every category value, including those the switch below leaves
                    // without a colour.
                    Description = value.GetDescription();

                    // Categories not listed here keep the default KPI value.
                    switch (value)
                    {
                        case DrillCampaignCategory.HighestNumberOfDrillOverdues:
                            KpiColorType = KPI.Red;
                            break;

                        case DrillCampaignCategory.PreviousMonthNotExecuted:
                            KpiColorType = KPI.Yellow;
                            break;

                        case DrillCampaignCategory.MissingExecutionDetail:
                            KpiColorType = KPI.Blue;
                            break;

                        case DrillCampaignCategory.OverdueCampaignAction:
                            KpiColorType = KPI.Black;
                            break;
                    }
                }
                else if (itemEnumType is DrillRescheduleStatus)
                {
                    var value = (DrillRescheduleStatus)itemEnumType;
                    // Reschedule statuses use fixed text instead of the enum description; other
                    // values leave both unset.
                    switch (value)
                    {
                        // Example: ApprovedRescheduled yields KPI.Green with the fixed text, and
                        // PendingApproval yields KPI.Teal.
                        case DrillRescheduleStatus.ApprovedRescheduled:
                            KpiColorType = KPI.Green;
                            Description = "Resch in last 30 days";
                            break;

                        case DrillRescheduleStatus.PendingApproval:
                            Description = "Awating Approval";
                            KpiColorType = KPI.Teal;
                            break;
                    }
                }
            }
        }

        #endregion Constructor

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public KPI KpiColorType
        {
            get { return _kpiColorType; }
            set
            {
                _kpiColorType = value;
                RaisePropertyChanged(() => KpiColorType);
            }
        }

        /// <summary>
        /// Keeps the enum exactly as passed, so a consumer can tell which enum type the row came
        /// from.
        /// </summary>
        public Enum EnumType
        {
            get { return _enumType; }
            set
            {
                _enumType = value;
                RaisePropertyChanged(() => EnumType);
            }
        }

        public int TypeValue
        {
            get { return _typeValue; }
            set
            {
                _typeValue = value;
                RaisePropertyChanged(() => TypeValue);
            }
        }

        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
            }
        }
    }
}
