/*
 * Wraps a SEEMP detail response for display and navigation. The constructor runs OnInitialised
 * once, mapping StatusId to a KPI colour in SEEMPStatusColor. Entity-backed properties then read
 * and write through to the entity with the same change-check, dirty-call and notify pattern.
 * NavigateSeempCommand calls NavigateToSEEMP, which combines vessel values from the externally
 * supplied Paramters dictionary with this row's dates and SphId, then hands them to the
 * environmental-management navigation service.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public class SEEMPDetailResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SEEMPDetailResponse>
    {
        /// <summary>
        /// The base receives the entity, context, a fixed false, isStartMarkingDirty and a fixed
        /// true; the status colour is computed only afterwards, once Entity is available.
        /// </summary>
        public SEEMPDetailResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SEEMPDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Methods

        /// <summary>
        /// Compares StatusId with each SeempStatus key in turn and keeps the first match: Active,
        /// Derived, Reinstate and Draft give Red, Superseded gives Yellow, Obsolete gives None. Any
        /// other value, including a null StatusId or a missing Entity, keeps the initial None.
        /// Because this runs only at construction, later StatusId changes through the setter do not
        /// recompute the colour.
        /// </summary>
        private void OnInitialised()
        {
            SEEMPStatusColor = KPI.None;
            if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Active))
                SEEMPStatusColor = KPI.Red;
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Derived))
                SEEMPStatusColor = KPI.Red;
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Obsolete))
                SEEMPStatusColor = KPI.None;
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Reinstate))
                SEEMPStatusColor = KPI.Red;
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Superseded))
                SEEMPStatusColor = KPI.Yellow;
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus.Draft))
                SEEMPStatusColor = KPI.Red;

        }

        #endregion
        
        #region Declarations

        private KPI _SEEMPStatusColor;
        /// <summary>
        /// Caller-supplied navigation inputs; NavigateToSEEMP reads its VesselId, VesselName and
        /// IsVesselClickedKey entries.
        /// </summary>
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Created on first read of NavigateSeempCommand and reused on every later read.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateSeempCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Nothing happens without an Entity; an actual change writes through and calls
        /// AddConditionalIsDirty, and PropertyChanged is raised even when the value was the same.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public string SphId
        {
            get => Entity?.SphId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SphId, value))
                    {
                        Entity.SphId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SphId);
                }
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        #endregion

        #region Methods

        private void NavigateToSEEMP()
        {
            // With no Paramters set, the command does nothing. When set, the dictionary must hold
            // all three keys read below, since the indexer throws KeyNotFoundException for a
            // missing one.
            if (Paramters != null)
            {
                var navigationData = new Dictionary<string, object>();
                navigationData["VesselId"] = Paramters["VesselId"];
                navigationData["VesselName"] = Paramters["VesselName"];
                navigationData["IsVesselClickedKey"] = Paramters["IsVesselClickedKey"];
                // A missing StartDate becomes default(DateTime), which is DateTime.MinValue,
                // rather than null.
                navigationData["FromDate"] = StartDate ?? new DateTime();
                // Stretches the end to cover its whole day: the time part is dropped, one day is
                // added and ten seconds are taken off, so any time on day D becomes 23:59:50 on
                // day D. A missing EndDate becomes DateTime.MinValue.
                navigationData["ToDate"] = EndDate?.Date.AddDays(1).AddSeconds(-10) ?? new DateTime();
                navigationData["ActivityId"] = SphId;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMP(navigationData);

            }

        }

        #endregion

        /// <summary>
        /// Raises PropertyChanged only on a real change, unlike the entity-backed properties above.
        /// </summary>
        public KPI SEEMPStatusColor
        {
            get { return _SEEMPStatusColor; }
            set
            {
                if (_SEEMPStatusColor != value)
                {
                    _SEEMPStatusColor = value;
                    RaisePropertyChanged(() => SEEMPStatusColor);
                }
            }
        }
        /// <summary>
        /// Plain holder with no change notification; NavigateToSEEMP reads whatever value is
        /// current when the command runs.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set { _paramters = value; }
        }

        /// <summary>
        /// Navigate To SEEMP
        /// </summary>        
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateSeempCommand
        {
            get
            {
                // The RelayCommand has no can-execute check, so the view can always invoke it, and
                // NavigateToSEEMP decides whether anything happens.
                return _navigateSeempCommand ?? (_navigateSeempCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToSEEMP));
            }
        }
    }
}
