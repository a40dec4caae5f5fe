/*
 * Wraps a MasterAssumptionRequest entity so its thirteen string fields can be bound on screen.
 * Each property reads straight from the wrapped Entity, and its setter writes to it, calls
 * AddConditionalIsDirty only when the value really differs, and then raises a change notice. The
 * only state is the base class's Entity; no property reads or changes another, so they can be
 * assigned in any order. Values assigned before an Entity is in place are lost.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Request model for looking up crew wage assumptions. It only carries ids and XML text, with
    /// no validation and no constructor of its own, so it relies on the base class for an entity.
    /// </summary>
    public class MasterAssumptionRequestViewModel : BaseEntityWrapper<MasterAssumptionRequest>
    {
        #region Variables

        #endregion

        #region Properties

        /// <summary>
        /// Like every setter here, an assignment made while Entity is null is ignored without any
        /// error, and the getter returns null.
        /// </summary>
        public String FixHeaderId
        {
            // Reads the entity on each call, so a value written straight onto the entity shows
            // here, though this class raises no change notice for it.
            get { return Entity != null ? Entity.FixHeaderId : default(String); }
            set
            {
                // The null check covers both the write and the notice, so with no entity the
                // setter does nothing, and bound controls keep the null they last read.
                if (Entity != null)
                {
                    // Plain string equality, so null and an empty id count as different and
                    // switching between them marks the request dirty.
                    if (!Object.Equals(Entity.FixHeaderId, value))
                    {
                        Entity.FixHeaderId = value;
                        // Sits inside the inequality test, so assigning the value already held,
                        // such as null over null, leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }

                    // Sits outside the inequality test, so listeners are told even when nothing
                    // was written, and the control re-reads the stored value.
                    RaisePropertyChanged(() => this.FixHeaderId);
                }
            }
        }

        /// <summary>
        /// The id is stored exactly as given, with no trimming, format check or lookup against a
        /// list.
        /// </summary>
        public String NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and marks the request dirty.
                    if (!Object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }

        public String VesSubTypeId
        {
            get { return Entity != null ? Entity.VesSubTypeId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesSubTypeId, value))
                    {
                        // Written only after the comparison fails, so the entity field and the
                        // dirty flag always change together.
                        Entity.VesSubTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesSubTypeId);
                }
            }
        }

        public String VesselFlagId
        {
            get { return Entity != null ? Entity.VesselFlagId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlagId, value))
                    {
                        Entity.VesselFlagId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselFlagId);
                }
            }
        }

        /// <summary>
        /// Kept apart from WageScaleTypeHeaderId and HeaderId; setting one of these ids never
        /// clears or checks the others.
        /// </summary>
        public String WageScaleHeaderId
        {
            get { return Entity != null ? Entity.WageScaleHeaderId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageScaleHeaderId, value))
                    {
                        Entity.WageScaleHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageScaleHeaderId);
                }
            }
        }

        /// <summary>
        /// Each id narrows the assumption lookup. This class does not require any of them, so an
        /// unset id is sent as null.
        /// </summary>
        public String CbaId
        {
            get { return Entity != null ? Entity.CbaId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CbaId, value))
                    {
                        Entity.CbaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CbaId);
                }
            }
        }

        public String VmgId
        {
            get { return Entity != null ? Entity.VmgId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VmgId, value))
                    {
                        // Assigning an empty string over null writes it and marks dirty; only an
                        // exact match skips the write.
                        Entity.VmgId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VmgId);
                }
            }
        }

        /// <summary>
        /// Independent of WageScaleHeaderId; nothing here checks that the two ids belong together.
        /// </summary>
        public String WageScaleTypeHeaderId
        {
            get { return Entity != null ? Entity.WageScaleTypeHeaderId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageScaleTypeHeaderId, value))
                    {
                        Entity.WageScaleTypeHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageScaleTypeHeaderId);
                }
            }
        }

        public String HeaderId
        {
            get { return Entity != null ? Entity.HeaderId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.HeaderId);
                }
            }
        }

        /// <summary>
        /// RankId and RankCategoryId are stored separately, and this class does not check that the
        /// rank belongs to the category.
        /// </summary>
        public String RankId
        {
            get { return Entity != null ? Entity.RankId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        /// <summary>
        /// Holds the XML returned for the request. It goes through the same dirty tracking as the
        /// inputs, so setting a response also marks the wrapper changed.
        /// </summary>
        public String XmlResponse
        {
            // Returns whatever text was last stored; nothing here parses it or checks that it is
            // well-formed XML.
            get { return Entity != null ? Entity.XmlResponse : default(String); }
            set
            {
                if (Entity != null)
                {
                    // Whole strings are compared, so an equivalent document that differs only in
                    // whitespace or attribute order counts as a change.
                    if (!Object.Equals(Entity.XmlResponse, value))
                    {
                        Entity.XmlResponse = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.XmlResponse);
                }
            }
        }

        public String RankCategoryId
        {
            get { return Entity != null ? Entity.RankCategoryId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // The same compare-then-write step as the other setters, so a repeated
                    // category choice raises only the notice.
                    if (!Object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankCategoryId);
                }
            }
        }

        /// <summary>
        /// A list packed into a single XML string instead of a collection; this class does not
        /// parse or check its contents.
        /// </summary>
        public String CtsXMLList
        {
            get { return Entity != null ? Entity.CtsXMLList : default(String); }
            set
            {
                if (Entity != null)
                {
                    // The packed list is compared as one string; reordering its items without
                    // changing them still marks the request dirty.
                    if (!Object.Equals(Entity.CtsXMLList, value))
                    {
                        Entity.CtsXMLList = value;
                        AddConditionalIsDirty();
                    }

                    // Only this property is announced; no combined or derived property is raised
                    // along with it.
                    RaisePropertyChanged(() => this.CtsXMLList);
                }
            }
        }

        #endregion Properties

        #region Constructors

        #endregion Constructors

        #region Methods

        #endregion Methods
    }
}
