/*
 * Turns a part entity's columns into bindable properties for a lookup list. Most properties rename
 * the entity's fields for display, such as ParName exposed as PartName. ParUpdatedBy, MunId, PgrId
 * and CmpId keep the entity's own field names.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Read-only wrapper that maps part entity fields to display names, returning "" when no entity
    /// is set.
    /// </summary>
    public class PartLookupWrapper : BaseWrapper<PartEntity>
    {
        public String PartName
        {
            // Only the entity itself is checked for null. If Entity is set but ParName is null,
            // the getter returns null rather than "", and every string property below behaves the
            // same way.
            get { return Entity != null ? Entity.ParName : ""; }
        }

        public String PartId
        {
            get { return Entity != null ? Entity.ParId : ""; }
        }

        public string MakersReference
        {
            get { return Entity != null ? Entity.ParMakersReference : ""; }
        }

        public string DrawingPos
        {
            get { return Entity != null ? Entity.ParDrawingPos : ""; }
        }

        /// <summary>
        /// From here on the values pass through unchanged, so the wrapper does no formatting or
        /// trimming of ids.
        /// </summary>
        public string MunId
        {
            get { return Entity != null ? Entity.MunId : ""; }
        }

        public string PartPackSize
        {
            get { return Entity != null ? Entity.ParPackSize : ""; }
        }

        public string PartSource
        {
            get { return Entity != null ? Entity.ParSource : ""; }
        }

        public string ParUpdatedBy
        {
            get { return Entity != null ? Entity.ParUpdatedBy : ""; }
        }
        /// <summary>
        /// This property reads Entity directly and has no "" fallback like the others.
        /// </summary>
        public DateTime ParUpdatedOn
        {
            get { return Entity.ParUpdatedOn; }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : ""; }
        }

        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : ""; }
        }




    }
}
