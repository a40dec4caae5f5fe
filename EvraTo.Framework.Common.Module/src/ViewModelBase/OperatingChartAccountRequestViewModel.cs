using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the OperatingChartAccountRequest entity class.
    /// </summary>
    public class OperatingChartAccountRequestViewModel : BaseEntityWrapper<OperatingChartAccountRequest>
    {
        #region EVRATO generated
        /// <summary>This property represents the ChhId property for OperatingChartAccountRequest</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string ChhId
        {
            get
            {
                // Null when no request record is attached.
                return this.Entity != null ? this.Entity.ChhId : null;
            }
            set
            {
                // Assignments are discarded while no record is attached, with no change notice.
                if (this.Entity != null)
                {
                    // Exact text comparison; the same identifier written again leaves the dirty
                    // state unchanged.
                    if (!Object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notifies even for an unchanged value, after any write to the record.
                    this.RaisePropertyChanged(() => this.ChhId);
                }
            }
        } 

        /// <summary>This property represents the CmhId property for OperatingChartAccountRequest</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string CmhId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmhId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CmhId, value))
                    {
                        this.Entity.CmhId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmhId);
                }
            }
        } 

        /// <summary>This property represents the AccId property for OperatingChartAccountRequest</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string AccId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccId, value))
                    {
                        // AccId and AccDesc are stored independently; setting one does not fill or
                        // check the other.
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        } 

        /// <summary>This property represents the AccDesc property for OperatingChartAccountRequest</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string AccDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.AccDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccDesc, value))
                    {
                        this.Entity.AccDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccDesc);
                }
            }
        } 

        /// <summary>This property represents the CmhAccId property for OperatingChartAccountRequest</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string CmhAccId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmhAccId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // "" and null are distinct here, so an empty entry on an unset field counts as
                    // a change.
                    if (!Object.Equals(this.Entity.CmhAccId, value))
                    {
                        this.Entity.CmhAccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmhAccId);
                }
            }
        }

        #endregion EVRATO generated
    }
}
