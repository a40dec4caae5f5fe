/*
 * Exposes the string fields of a wrapped OfficeMOCAttributeLookup entity as bindable properties
 * that all follow one pattern. Reads go through to Entity, and writes are kept only while Entity
 * exists. The wrapper is marked dirty only on a real change, and a change notification is raised
 * on each assignment. The class adds no validation or save logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Data;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCAttributeLookupViewModel : BaseEntityWrapper<OfficeMOCAttributeLookup>
    {
        #region Fields

        #endregion

        #region Properties

        #region MOC attributes DB Table fields
        public string MoaId
        {
            get
            {
                // Without an entity the getter returns null rather than throwing, so a caller
                // cannot tell this apart from an entity whose MoaId is null.
                if (this.Entity != null)
                {
                    return this.Entity.MoaId;
                }

                return default(string);
            }
            set
            {

                // Assignments made while Entity is null are dropped silently, with no
                // notification.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value, so writing an identical string
                    // leaves the dirty state alone. The notification after this block still fires.
                    if (!object.Equals(this.Entity.MoaId, value))
                    {
                        this.Entity.MoaId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MoaId);
                }

            }
        }

        public string MoaLookupCode
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.MoaLookupCode;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MoaLookupCode, value))
                    {
                        // This uses the same change check as MoaId: only a differing value reaches
                        // the entity and calls AddConditionalIsDirty.
                        this.Entity.MoaLookupCode = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MoaLookupCode);
                }

            }
        }

        public string MoaName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.MoaName;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // Example: changing MoaName from null to an empty string counts as a change,
                    // because object.Equals(null, "") is false.
                    if (!object.Equals(this.Entity.MoaName, value))
                    {
                        this.Entity.MoaName = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MoaName);
                }

            }
        }

        public string MoaDescription
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.MoaDescription;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MoaDescription, value))
                    {
                        this.Entity.MoaDescription = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MoaDescription);
                }

            }
        }

        public string MoaParentId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.MoaParentId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // MoaParentId is stored as a plain string, and this wrapper does not check
                    // that it refers to another existing attribute.
                    if (!object.Equals(this.Entity.MoaParentId, value))
                    {
                        this.Entity.MoaParentId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.MoaParentId);
                }

            }
        }
        #endregion
        #endregion
    }
}
