/*
 * Wraps a logbook document request entity for a form and exposes its fields as bindable properties
 * with validation. The constructor starts from an empty request and registers three rules. Both
 * dates are required and must be in order. The annexure is required only while
 * IsAnnexureDetailVisible is true. Each setter writes through to the entity only when an entity is
 * present, calls AddConditionalIsDirty only when the value really changes, and raises change
 * notification either way. A real change to AnnexureId is passed on to OnAnnexureIdChangeAction,
 * which Cleanup clears before it runs the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentLogbookDocumentRequestViewModel : BaseEntityWrapper<EnvironmentLogbookDocumentRequest>
    {
        /// <summary>
        /// Public hook that the owner assigns. It is invoked through OnAnnexureIdChanged only when
        /// AnnexureId really changes, and Cleanup resets it to null.
        /// </summary>
        public Action OnAnnexureIdChangeAction;
        /// <summary>
        /// Backing field for IsAnnexureDetailVisible. It is not stored on the entity and only
        /// decides whether the AnnexureId rule applies.
        /// </summary>
        private bool _isAnnexureDetailVisible;

        private void OnInitialised()
        {
            CreateValidation();
        }

        private void CreateValidation()
        {
            // Each rule returns an error message, or null when the value is valid. Example:
            // FromDate 10 March with ToDate 5 March fails with the ordering message. Equal dates
            // pass, because only a strictly later from date is rejected. A missing ToDate does not
            // fail this rule.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue)
                    return "From date cannot be blank.";

                if (FromDate != null && ToDate != null && FromDate.Value > ToDate.Value)
                    return "From date cannot be greater than to date.";

                return null;
            });

            // Mirrors the FromDate rule, so an inverted range is reported on both properties. A
            // missing FromDate does not fail this rule.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue)
                    return "To date cannot be blank.";

                if (FromDate != null && ToDate != null && ToDate.Value < FromDate.Value)
                    return "To date cannot be less than from date.";

                return null;
            });

            AddPropertyValidation(() => AnnexureId, () =>
            {
                // Values made only of whitespace count as blank. While the detail is hidden, any
                // value passes, including null.
                if (IsAnnexureDetailVisible && string.IsNullOrWhiteSpace(AnnexureId))
                    return "Aneexure cannot be blank.";
                return null;
            });
        
        }
          

        public override void Cleanup()
        {
            // Setting the callback to null releases whatever it captured, so nothing is held after
            // cleanup. This happens before the base cleanup runs.
            if (OnAnnexureIdChangeAction != null)
            {
                OnAnnexureIdChangeAction = null;
            }
            base.Cleanup();
        }

        #region Public Properties
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // In this setter and the ones below, when there is no entity the value is
                // discarded and no notification is raised.
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }
                    // Raised even when the assigned value equals the current one.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string LogbookTypeId
        {
            get
            {
                return Entity != null ? Entity.LogbookTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }

        public string AnnexureId
        {
            get
            {
                return Entity != null ? Entity.AnnexureId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnnexureId, value))
                    {
                        Entity.AnnexureId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new id and before the AnnexureId
                        // notification, so a handler that reads AnnexureId sees the new value.
                        OnAnnexureIdChanged();
                    }
                    RaisePropertyChanged(() => AnnexureId);
                }
            }
        }

        public string SsmId
        {
            get
            {
                return Entity != null ? Entity.SsmId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public string EtxId
        {
            get
            {
                return Entity != null ? Entity.EtxId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EtxId, value))
                    {
                        Entity.EtxId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtxId);
                }
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return Entity != null ? Entity.FromDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity != null ? Entity.ToDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        #endregion

        private void OnAnnexureIdChanged()
        {
            OnAnnexureIdChangeAction?.Invoke();
        }

        public bool IsAnnexureDetailVisible
        {
            get { return _isAnnexureDetailVisible; }
            set
            {
                // Notification is raised on every assignment, including repeats of the same value.
                _isAnnexureDetailVisible = value;
                RaisePropertyChanged(() => IsAnnexureDetailVisible);
            }
        }

        /// <summary>
        /// The base receives a new, empty request entity rather than one passed in. OnInitialised
        /// then registers the validation rules after base construction.
        /// </summary>
        public EnvironmentLogbookDocumentRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EnvironmentLogbookDocumentRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
