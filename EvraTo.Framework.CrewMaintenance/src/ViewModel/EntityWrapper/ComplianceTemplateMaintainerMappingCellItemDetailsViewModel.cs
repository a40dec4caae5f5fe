/*
 * Wraps one grid cell record (ComplianceTemplateMaintainerMappingCellItemDetails) and exposes it
 * as an IColumnCell. Its data properties all follow one pattern: they read null or false when
 * there is no Entity. A write stores the value and calls AddConditionalIsDirty only when
 * object.Equals sees a new value, then raises a notification either way. ParentColumnId,
 * IsCellDisabled and IsCellDeleted live on the wrapper only, so they are never written to Entity
 * or marked dirty. No constructor registers validation rules.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    /// <summary>
    /// Identifier fields and their display fields are independent properties, such as RankId with
    /// RankName and RankShortCode, DocumentId with Document, and TmcId with the other Tmc values;
    /// setting one never updates another.
    /// </summary>
    public class ComplianceTemplateMaintainerMappingCellItemDetailsViewModel : BaseEntityWrapper<ComplianceTemplateMaintainerMappingCellItemDetails>, IColumnCell
    {
        private bool _isCellDisabled;
        private bool _isCellDeleted;

        /// <summary>
        /// Plain auto-property with no change notification, so a binding to it does not refresh
        /// when it is reassigned.
        /// </summary>
        public string ParentColumnId
        {
            get;
            set;
        }

        /// <summary>
        /// Set stores the field and notifies only when the value differs. The explicit
        /// RaisePropertyChanged after it fires every time, so a real change produces two
        /// notifications and a repeated value produces one.
        /// </summary>
        public bool IsCellDisabled
        {
            get { return _isCellDisabled; }
            set
            {
                Set(() => IsCellDisabled, ref _isCellDisabled, value);
                RaisePropertyChanged(() => IsCellDisabled);
            }
        }

        /// <summary>
        /// Same double notification as IsCellDisabled; the flag is wrapper state only, so marking a
        /// cell deleted leaves Entity unchanged and calls no AddConditionalIsDirty.
        /// </summary>
        public bool IsCellDeleted
        {
            get { return _isCellDeleted; }
            set
            {
                Set(() => IsCellDeleted, ref _isCellDeleted, value);
                RaisePropertyChanged(() => IsCellDeleted);
            }
        }

        /// <summary>
        /// With an Entity, a new value is stored and AddConditionalIsDirty is called, while the
        /// same value, for example null over null, only raises PropertyChanged. Without an Entity
        /// the write is dropped with no notification.
        /// </summary>
        public string TmiId
        {
            get { return Entity != null ? Entity.TmiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiId, value))
                    {
                        Entity.TmiId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmiId);
                }
            }
        }
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }
        /// <summary>
        /// Returns false when there is no Entity, which a binding cannot tell apart from a stored
        /// false.
        /// </summary>
        public bool TmiFlagSpecific
        {
            get { return Entity != null ? Entity.TmiFlagSpecific : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiFlagSpecific, value))
                    {
                        Entity.TmiFlagSpecific = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmiFlagSpecific);
                }
            }
        }
        public string TmcId
        {
            get { return Entity != null ? Entity.TmcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcId, value))
                    {
                        Entity.TmcId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcId);
                }
            }
        }
        /// <summary>
        /// Stored separately from TmiAnyRank, and the wrapper does not relate the two, so both can
        /// be true at once.
        /// </summary>
        public bool TmiAllRanks
        {
            get { return Entity != null ? Entity.TmiAllRanks : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiAllRanks, value))
                    {
                        Entity.TmiAllRanks = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmiAllRanks);
                }
            }
        }
        public bool TmiAnyRank
        {
            get { return Entity != null ? Entity.TmiAnyRank : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmiAnyRank, value))
                    {
                        Entity.TmiAnyRank = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmiAnyRank);
                }
            }
        }
        public string Document
        {
            get { return Entity != null ? Entity.Document : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Document, value))
                    {
                        Entity.Document = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Document);
                }
            }
        }
        public string RankName
        {
            get { return Entity != null ? Entity.RankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankName);
                }
            }
        }
        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }
        public string TmcShortCode
        {
            get { return Entity != null ? Entity.TmcShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcShortCode, value))
                    {
                        Entity.TmcShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcShortCode);
                }
            }
        }
        /// <summary>
        /// Held as a plain string; the wrapper neither parses nor checks it before storing it on
        /// Entity.
        /// </summary>
        public string TmcColor
        {
            get { return Entity != null ? Entity.TmcColor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcColor, value))
                    {
                        Entity.TmcColor = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcColor);
                }
            }
        }
        public string TmcDescription
        {
            get { return Entity != null ? Entity.TmcDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcDescription, value))
                    {
                        Entity.TmcDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcDescription);
                }
            }
        }
        public string TmcValue
        {
            get { return Entity != null ? Entity.TmcValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TmcValue, value))
                    {
                        Entity.TmcValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TmcValue);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(ComplianceTemplateMaintainerMappingCellItemDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument; unlike the template
        /// wrapper, no validation is added after construction.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(ComplianceTemplateMaintainerMappingCellItemDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new, empty ComplianceTemplateMaintainerMappingCellItemDetails,
        /// passing true where the entity-taking form passes false.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateMaintainerMappingCellItemDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Relies on the base default constructor, and this class supplies no entity of its own.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel()
        {
        }
    }
}
