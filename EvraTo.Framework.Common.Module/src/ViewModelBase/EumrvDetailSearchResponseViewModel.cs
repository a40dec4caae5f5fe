/*
 * Wraps one EU MRV search result row for display, passing its ids, dates, originator, reference
 * number and status fields through to the entity. At construction from an entity it turns the
 * row's status key into an EUMRVStatus value and picks a KPI colour from it. The status value and
 * colour are stored in the view model, not in the entity, so their setters never mark the row
 * dirty. They are worked out only once in the constructor, so changing StatusId later leaves them
 * as they were.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EumrvDetailSearchResponseViewModel : BaseEntityWrapper<EumrvDetailSearchResponse>
    {
        /// <summary>
        /// Colour kept outside the entity; starts as default(KPI) until SetStatusColor assigns one.
        /// </summary>
        private KPI _eumrvStatusColor;
        /// <summary>
        /// Null until OnInitialised parses a non-blank StatusId; stays null for rows built by the
        /// parameterless constructor.
        /// </summary>
        private EUMRVStatus? _statusEnum;

        /// <summary>
        /// EnumsHelper.GetEnumItemFromKeyValue maps the stored key to text, and Enum.Parse turns
        /// that text into a member of T; Enum.Parse throws if the text names no member, so an
        /// unrecognised key makes construction fail.
        /// </summary>
        private T GetEnum<T>(string keyValue) where T : struct, IConvertible
        {
            return (T)Enum.Parse(typeof(T), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(T), keyValue));
        }

        /// <summary>
        /// Maps a status to its display colour: Review becomes Inactive, Submitted becomes
        /// NonConformity, and null becomes NoData.
        /// </summary>
        private void SetStatusColor(EUMRVStatus? status)
        {
            if (status != null)
            {
                // Any other non-null status matches no case, so the colour keeps its previous
                // value, which is default(KPI) on a new instance.
                switch (status.Value)
                {
                    case EUMRVStatus.Review:
                        EumrvStatusColor = KPI.Inactive;
                        break;
                    case EUMRVStatus.Submitted:
                        EumrvStatusColor = KPI.NonConformity;
                        break;
                }
            }
            else
            {
                // Reached when StatusId was blank or whitespace, because StatusEnum was then never
                // assigned.
                EumrvStatusColor = KPI.NoData;
            }
        }

        public string EvhId
        {
            get { return Entity?.EvhId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvhId, value))
                    {
                        Entity.EvhId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvhId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public System.DateTime FromDate
        {
            // A missing entity reads as DateTime.MinValue (default), not null, since the property
            // type is not nullable.
            get { return Entity?.FromDate ?? default(System.DateTime); }
            set
            {
                if (Entity != null)
                {
                    // FromDate and ToDate are set on their own, and the setters do not check that
                    // FromDate comes before ToDate.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public System.DateTime ToDate
        {
            get { return Entity?.ToDate ?? default(System.DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public string Originator
        {
            get { return Entity?.Originator; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public int ReferenceNumber
        {
            // Returns 0 when there is no entity, which cannot be told apart from a row whose
            // reference number is really 0.
            get { return Entity?.ReferenceNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        // Updating the key here does not re-run OnInitialised, so StatusEnum and
                        // EumrvStatusColor go on showing the status read at construction.
                        Entity.StatusId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Runs once from the entity constructor. For example, a key that parses to Submitted
        /// yields NonConformity, while a whitespace StatusId skips parsing and yields NoData.
        /// </summary>
        private void OnInitialised()
        {
            // Blank keys are skipped because GetEnum would pass them through Enum.Parse, which
            // throws.
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                StatusEnum = GetEnum<EUMRVStatus>(StatusId);
            }

            // Called even when parsing was skipped, so a row with no status still gets the NoData
            // colour.
            SetStatusColor(StatusEnum);
        }

        /// <summary>
        /// Setter raises a notification on every assignment, even an equal one, and does not touch
        /// the dirty state.
        /// </summary>
        public KPI EumrvStatusColor
        {
            get { return _eumrvStatusColor; }
            set
            {
                _eumrvStatusColor = value;
                RaisePropertyChanged(() => EumrvStatusColor);
            }
        }

        /// <summary>
        /// Derived from StatusId; writing it does not write back to the entity.
        /// </summary>
        public EUMRVStatus? StatusEnum
        {
            get { return _statusEnum; }
            set
            {
                _statusEnum = value;
                RaisePropertyChanged(() => StatusEnum);
            }
        }

        /// <summary>
        /// The base constructor runs before the body, so OnInitialised reads StatusId only after
        /// the base has been given the entity.
        /// </summary>
        public EumrvDetailSearchResponseViewModel(EumrvDetailSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates an empty row, as the side list's item type requires.
        /// </summary>
        public EumrvDetailSearchResponseViewModel()
        {
        }
    }
}
