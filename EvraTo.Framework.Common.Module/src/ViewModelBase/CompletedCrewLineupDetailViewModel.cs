/*
 * Shows one completed crew lineup row in the UI by wrapping a CompletedCrewLineupDetail entity and
 * exposing its fields as change-notifying properties. Each entity-backed setter writes through to
 * the entity, calls AddConditionalIsDirty only when the value differs, and raises PropertyChanged
 * whenever an entity is present. With no entity, writes are dropped silently. The entity
 * constructor builds CrewName from the name parts once the base wrapper is set up.
 * NavigateToBioDataCommand opens one of two crew screens depending on IsVesselView, using CrewId,
 * the names and, on the vessel route, VesselId, SetId, SvlId and the sign-on and sign-off dates.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompletedCrewLineupDetailViewModel : BaseEntityWrapper<CompletedCrewLineupDetail>
    {

        #region Variables
        /// <summary>
        /// Kept on the wrapper, not the entity, so changing it never calls AddConditionalIsDirty
        /// and is never written to the entity.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Backing field for the command, created on first access and reused after that.
        /// </summary>
        private RelayCommand _navigateToBioDataCommand;
        #endregion

        #region Methods
        /// <summary>
        /// Raised when [navigate to bio data].
        /// </summary>
        public RelayCommand NavigateToBioDataCommand => _navigateToBioDataCommand ?? (_navigateToBioDataCommand = new RelayCommand(NavigateToBioData));

        /// <summary>
        /// Navigates to the crew member's bio data.
        /// </summary>
        private void NavigateToBioData()
        {
            // IsVesselView comes from the base wrapper. False opens the crew summary through the
            // Crew navigation service, and true opens onboard crewing crew details.
            if (!IsVesselView)
            {
                // The crew summary navigation takes a crew working list view model as its
                // parameter, so one is built carrying only the crew id and the first and last
                // names.
                var parameter = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = CrewId,
                    CrewForeName = FirstName,
                    CrewSurName = LastName
                };

                // CrewId is also passed on its own next to the parameter object. Unlike the vessel
                // branch, no blank check guards this call.
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(parameter, CrewId, NavigationContext);
            }
            else
            {
                // On the vessel route a null or blank CrewId makes the command do nothing. Null
                // dates become default(DateTime), 0001-01-01, so the start parameter always gets a
                // concrete date; for example, a null SignOffDate is sent as DateTime.MinValue.
                if (!string.IsNullOrWhiteSpace(CrewId))

                    VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter
                    {
                        SetId = this.SetId,
                        VesselId = this.VesselId,
                        CrewId = this.CrewId,
                        SignOnDate = SignOnDate ?? new DateTime(),
                        SignedOffDate = SignOffDate ?? new DateTime(),
                        SvlId = this.SvlId
                    });
            }

        }
        #endregion

        #region Properties
        /// <summary>
        /// Sets the pattern that every entity-backed property here follows. The getter returns
        /// null, or a type default, when no entity is attached. The setter ignores the write when
        /// there is no entity, updates the entity and calls AddConditionalIsDirty only when Equals
        /// reports a change, and raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public string LnpId
        {
            get { return Entity?.LnpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LnpId, value))
                    {
                        Entity.LnpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LnpId);
                }
            }
        }

        public string LnpName
        {
            get { return Entity?.LnpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LnpName, value))
                    {
                        Entity.LnpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LnpName);
                }
            }
        }

        /// <summary>
        /// CrewId drives both navigation routes: the crew summary call receives it twice, and the
        /// vessel route is skipped when it is blank.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// OnInitialised overwrites this from LastName, FirstName and MiddleName when the entity
        /// constructor runs, so the value arriving on the entity is replaced by the composed one.
        /// </summary>
        public string CrewName
        {
            get { return Entity?.CrewName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewName, value))
                    {
                        Entity.CrewName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewName);
                }
            }
        }

        public bool IsOnSigner
        {
            get { return Entity != null ? Entity.IsOnSigner : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnSigner, value))
                    {
                        Entity.IsOnSigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnSigner);
                }
            }
        }


        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankName
        {
            get { return Entity?.RankName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity?.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }


        public string PCN
        {
            get { return Entity?.PCN; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        public string NationalityShortCode
        {
            get { return Entity?.NationalityShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityShortCode, value))
                    {
                        Entity.NationalityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityShortCode);
                }
            }
        }

        public string Natiionality
        {
            get { return Entity?.Natiionality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Natiionality, value))
                    {
                        Entity.Natiionality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Natiionality);
                }
            }
        }

        public DateTime? SignOnDate
        {
            // With no entity this returns default(DateTime), not null, while SignOffDate returns
            // null in that case. The null fallback in NavigateToBioData therefore only applies
            // when the entity itself holds null.
            get { return Entity != null ? Entity.SignOnDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            // Null both when no entity is attached and when the entity has no sign-off date.
            // NavigateToBioData turns null into DateTime.MinValue.
            get { return Entity?.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }


        /// <summary>
        /// In OnInitialised, LastName decides whether CrewName is composed at all. A blank last
        /// name leaves CrewName empty even when first and middle names exist.
        /// </summary>
        public string LastName
        {
            get { return Entity?.LastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string FirstName
        {
            get { return Entity?.FirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get { return Entity?.MiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        /// <summary>
        /// In this file SetId and SvlId are read only by the vessel branch of NavigateToBioData,
        /// which copies them into the onboard crewing start parameter.
        /// </summary>
        public string SetId
        {
            get { return Entity?.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string SvlId
        {
            get { return Entity?.SvlId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Builds "Last, First Middle". For example, LastName "Doe", FirstName "Jane" and
        /// MiddleName null give "Doe, Jane " with a trailing space, because null concatenates as
        /// empty. A LastName of "  " gives an empty string. The assignment goes through the
        /// CrewName setter, so a differing value takes the same AddConditionalIsDirty call as a
        /// user edit.
        /// </summary>
        private void OnInitialised()
        {
            CrewName = string.IsNullOrWhiteSpace(LastName) ? string.Empty : this.LastName + ", " + this.FirstName + " " + this.MiddleName;
        }

        #endregion

        /// <summary>
        /// Field-backed property: it notifies on every set, even when the value is unchanged, and
        /// never calls AddConditionalIsDirty.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
        /// <summary>
        /// Skips OnInitialised, so CrewName is not composed for an instance built this way.
        /// </summary>
        public CompletedCrewLineupDetailViewModel()
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so it reads the name parts through Entity
        /// as the base has set it up. isStartMarkingDirty is passed on to the base unchanged.
        /// </summary>
        public CompletedCrewLineupDetailViewModel(CompletedCrewLineupDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
