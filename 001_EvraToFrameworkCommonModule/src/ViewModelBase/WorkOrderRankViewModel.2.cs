using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model for one rank line on a work order, holding the assigned rank or third-party
    /// position and its hours. Entity-backed properties return defaults and ignore sets when there
    /// is no entity. They mark dirty only on a real change and always raise change notification.
    /// </summary>
    public class WorkOrderRankViewModel : BaseEntityWrapper<WorkOrderRank>
    {
        private MarineRankLookupControlViewModel _rankLookup;
        private bool _isReadOnly;
        private bool _isDuplicate;
        private bool _isFromRwd;
        private string _type;

        public string PhrId
        {
            get
            {
                return Entity == null ? default : Entity.PhrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhrId, value))
                    {
                        Entity.PhrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PhrId);
                }
            }
        }
        public string TmrId
        {
            get
            {
                return Entity == null ? default : Entity.TmrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmrId, value))
                    {
                        Entity.TmrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TmrId);
                }
            }
        }
        public string RnkId
        {
            get
            {
                return Entity == null ? default : Entity.RnkId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity == null ? default : Entity.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get
            {
                return Entity == null ? default : Entity.RankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public System.Nullable<float> ManHours
        {
            get
            {
                return Entity == null ? default : Entity.ManHours;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManHours, value))
                    {
                        Entity.ManHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManHours);
                }
            }
        }
        public decimal Cost
        {
            get
            {
                return Entity == null ? default : Entity.Cost;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cost);
                }
            }
        }
        public string ThirdPartyPosition
        {
            get
            {
                return Entity == null ? default : Entity.ThirdPartyPosition;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        public WorkOrderRankViewModel(WorkOrderRank entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public WorkOrderRankViewModel(WorkOrderRank entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public WorkOrderRankViewModel(INavigationContext context) : this(context, true)
        {
        }

        public WorkOrderRankViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderRank(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so RankLookup stays null and no validation rules are registered.
        /// </summary>
        public WorkOrderRankViewModel()
        {
        }

        private void OnInitialised()
        {
            // The lookup is created first. Validations are registered last, after IsReadOnly and
            // Type have been derived from the starting values.
            InitialiseRankLookup();

            // Any non-blank TmrId makes the line read-only, whether or not a rank is set.
            IsReadOnly = !string.IsNullOrWhiteSpace(TmrId);

            // RnkId is tested before ThirdPartyPosition, so a line with both counts as Staff. With
            // a blank TmrId, Type is left null.
            if (!string.IsNullOrWhiteSpace(TmrId) && !string.IsNullOrWhiteSpace(RnkId))
            {
                Type = "Staff";
            }
            else if (!string.IsNullOrWhiteSpace(TmrId) && !string.IsNullOrWhiteSpace(ThirdPartyPosition))
            {
                Type = "Third Party Crew";
            }

            CreateValidations();
        }

        public MarineRankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }

            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }

            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }

            set
            {
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        public bool IsFromRwd
        {
            get
            {
                return _isFromRwd;
            }

            set
            {
                Set(() => IsFromRwd, ref _isFromRwd, value);
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        private void InitialiseRankLookup()
        {
            // Selecting a rank copies its id, description and short code, and clearing the
            // selection sets all three to null. Each value goes through its setter, so it marks
            // dirty only if it actually changed.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, (selectedRank) =>
            {
                if (selectedRank != null && selectedRank.Entity != null)
                {
                    RnkId = selectedRank.Entity.RankId;
                    RankDescription = selectedRank.Entity.RankDescription;
                    RankShortCode = selectedRank.Entity.RankShortCode;
                }
                else
                {
                    RnkId = null;
                    RankDescription = null;
                    RankShortCode = null;
                }

                // Any selection or clearing resets the duplicate flag. The "already exists"
                // message then stays hidden until IsDuplicate is set again for the new rank.
                IsDuplicate = false;
            });
        }

        private void CreateValidations()
        {
            // Rank is required only when no third-party position is given, so a third-party line
            // with a blank RnkId passes.
            AddPropertyValidation(() => RnkId, () => string.IsNullOrWhiteSpace(RnkId) && string.IsNullOrWhiteSpace(ThirdPartyPosition) ? "Please enter rank; this field cannot be left blank." : string.Empty);
            // The duplicate message is attached to RankDescription, not RnkId, and only shows
            // while a description is present.
            AddPropertyValidation(() => RankDescription, () => !string.IsNullOrWhiteSpace(RankDescription) && IsDuplicate ? "Rank already exists." : string.Empty);
            // The hours rules are skipped entirely when _isFromRwd is true. Otherwise null gives
            // the blank message, 0 or -2 gives the greater-than-0 message, and 0.5 passes. Null is
            // caught first because the lifted null <= 0 is false.
            AddPropertyValidation(() => ManHours, () => ManHours == null && _isFromRwd == false ? "Hours cannot be blank." : _isFromRwd == false && ManHours <= 0 ? "Hours should be greater than 0." : string.Empty);
        }
    }
}
