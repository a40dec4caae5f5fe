/*
 * Wraps one rank column definition of the compliance template mapping grid. It exposes the
 * entity's rank and Tmc fields as properties that write through to the entity. The same entity
 * type fills the document row's RankDetails list and is carried by each grid column. Its RankId,
 * TmcId and names seed or fill the cells that the document row builds in InitRowCellValues.
 * ParentColumnId is the one member kept on the wrapper rather than the entity.
 */
using System;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel : BaseEntityWrapper<ComplianceTemplateMaintainerRankDynamicColumnDetails>, IColumnCell
    {
        #region Custom Properties
        /// <summary>
        /// Not stored on the entity: its setter neither marks the wrapper dirty nor raises a change
        /// notification.
        /// </summary>
        public string ParentColumnId
        {
            get;
            set;
        }
        #endregion
        #region Model Properties

        /// <summary>
        /// This is the key InitRowCellValues matches between a column and the row's saved details.
        /// Like every property below, it notifies on each set when Entity is present, but only a
        /// real change marks dirty. Without Entity it returns null and ignores writes.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// RankName and RankShortCode are compared against the literals "All Ranks" and "Any Rank"
        /// when cells are built. Either one matching is enough to flag the cell.
        /// </summary>
        public string RankName
        {
            get { return Entity != null ? Entity.RankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankName, value))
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
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Spelled TmcColour here; InitRowCellValues copies it into the cell's TmcColor, but only
        /// from a matched saved detail.
        /// </summary>
        public string TmcColour
        {
            get { return Entity != null ? Entity.TmcColour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmcColour, value))
                    {
                        Entity.TmcColour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmcColour);
                }
            }
        }
        /// <summary>
        /// Copied to the cell only from a matched saved detail; a column-only cell leaves it empty.
        /// </summary>
        public string TmcShortCode
        {
            get { return Entity != null ? Entity.TmcShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmcShortCode, value))
                    {
                        Entity.TmcShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmcShortCode);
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
                    if (!Object.Equals(Entity.TmcDescription, value))
                    {
                        Entity.TmcDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmcDescription);
                }
            }
        }
        /// <summary>
        /// A plain bool, so without Entity it reads false rather than null. It reaches the cell
        /// only from a matched saved detail.
        /// </summary>
        public bool TmiFlagSpecific
        {
            get { return Entity != null ? Entity.TmiFlagSpecific : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmiFlagSpecific, value))
                    {
                        Entity.TmiFlagSpecific = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmiFlagSpecific);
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
                    if (!Object.Equals(Entity.Document, value))
                    {
                        Entity.Document = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Document);
                }
            }
        }
        /// <summary>
        /// Cells take DocumentId and Document from the row wrapper, not from this entity, so these
        /// values do not flow into the built cells.
        /// </summary>
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        /// <summary>
        /// Copied to the cell only when this entity comes from RankDetails; a column entity's TmiId
        /// is not used when cells are built.
        /// </summary>
        public string TmiId
        {
            get { return Entity != null ? Entity.TmiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmiId, value))
                    {
                        Entity.TmiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmiId);
                }
            }
        }
        /// <summary>
        /// Used in both build paths. A non-blank TmcId on a cell is what
        /// UpdateIsCellDisabledForRowCells treats as a filled value.
        /// </summary>
        public string TmcId
        {
            get { return Entity != null ? Entity.TmcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmcId, value))
                    {
                        Entity.TmcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmcId);
                }
            }
        }

       
        #endregion

        #region CTor
        /// <summary>
        /// As with the document row, the overloads taking an entity pass false as the third base
        /// argument, and those creating an empty entity pass true. The shorter overloads default
        /// isStartMarkingDirty to true.
        /// </summary>
        public ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel(ComplianceTemplateMaintainerRankDynamicColumnDetails entity, INavigationContext context) : this(entity, context, true) { }
        public ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel(ComplianceTemplateMaintainerRankDynamicColumnDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel(INavigationContext context) : this(context, true) { }
        public ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateMaintainerRankDynamicColumnDetails(), context, true, isStartMarkingDirty, true)
        {
           
        }

        public ComplianceTemplateMaintainerRankDynamicColumnDetailsViewModel()
        { }
        #endregion
    }
}
