/*
 * Wraps a document version entity for binding and computes the next version number from its
 * current major and minor strings. A caller passes a version type to CalculateNewVersion, which
 * parses the current numbers, stores the incremented parts in pending fields and returns them
 * joined as "major.minor". SetSaveForVersionAttribute then writes those pending parts back through
 * the property setters, which mark the wrapper dirty and raise change notifications.
 * IsVersionLimitExceeded reports whether an increment went past 99.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentVersionDetailsViewModel : BaseEntityWrapper<DocumentVersionDetails>
    {
        #region Fields

        /// <summary>
        /// Pending version parts computed by CalculateNewVersion. They stay null until a recognised
        /// version type has been processed, and while they are blank SetSaveForVersionAttribute
        /// keeps the current values.
        /// </summary>
        private string _newMajorVersion;
        private string _newMinorVersion;
        /// <summary>
        /// Set to true when an increment goes past 99; the shown code never sets them back to
        /// false.
        /// </summary>
        private bool _majorVersionLimitExceed;
        private bool _minorVersionLimitExceed;

        #endregion

        #region Properties
        public String MajorVersion
        {
            get { return Entity != null ? Entity.MajorVersion : default(String); }
            set
            {
                if (Entity != null)
                {
                    // The partial hook may replace the incoming value by reference before the
                    // comparison, so the change check and dirty marking use the adjusted value.
                    // The change notification below is raised even when the value is unchanged.
                    OnMajorVersionChanging(ref value);
                    if (!Equals(Entity.MajorVersion, value))
					{
                        Entity.MajorVersion = value;
                        AddConditionalIsDirty();
                        OnMajorVersionChanged();
                    }
                    RaisePropertyChanged(() => MajorVersion);
                }
            }
        }

        public String MinorVersion
        {
            get { return Entity != null ? Entity.MinorVersion : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnMinorVersionChanging(ref value);
                    if (!Equals(Entity.MinorVersion, value))
					{
                        Entity.MinorVersion = value;
                        AddConditionalIsDirty();
                        OnMinorVersionChanged();
                    }
                    RaisePropertyChanged(() => MinorVersion);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a fresh empty entity and then runs the OnCreated and OnInitialised hooks, which
        /// the entity-taking constructors do not call.
        /// </summary>
        public DocumentVersionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocumentVersionDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods

        private string ConcatNewVersionNumber()
        {
            // With minor "100" and major "3" the result is "3.100"; with minor "07" it is "3.07".
            if (_minorVersionLimitExceed)
            {
                return string.Format("{0}.{1:D3}", _newMajorVersion, _newMinorVersion);
            }
            return string.Format("{0}.{1:D2}", _newMajorVersion, _newMinorVersion);
        }
        
        public string CalculateNewVersion(string versionType)
        {
            if (versionType != null)
            {
                // Both strings are parsed even for a major bump, so a non-numeric current minor
                // version throws here as well.
                var majorVersion = int.Parse(MajorVersion);
                var minorVersion = int.Parse(MinorVersion);

                if (versionType == VersionType.MajorVersion.GetKeyValue())
                {
                    UpdateMajorVersion(majorVersion);
                }
                else if (versionType == VersionType.MinorVersion.GetKeyValue())
                {
                    UpdateMinorVersion(majorVersion, minorVersion);
                }

                return ConcatNewVersionNumber();
            }
            // A null type skips the calculation and returns whatever was computed before. If
            // nothing has been computed yet, both parts are null and the result is just ".".
            return ConcatNewVersionNumber();
        }

        private void UpdateMajorVersion(int majorVersion)
        {
            // A major of 4 becomes "5" and the minor resets to "00", giving "5.00". A major of 99
            // becomes 100 and sets the limit flag.
            majorVersion++;
            _newMinorVersion = "00";
            _newMajorVersion = Convert.ToString(majorVersion);
            if (majorVersion > 99)
            {
                _majorVersionLimitExceed = true;
            }
        }

        private void UpdateMinorVersion(int majorVersion, int minorVersion)
        {
            minorVersion++;
            _newMajorVersion = MajorVersion;
            // A minor of 6 becomes "07", while 99 becomes "100" in three digits and sets the limit
            // flag. The major part is copied unchanged as its original string.
            _newMinorVersion = minorVersion.ToString("D3");
            if (minorVersion > 99)
            {
                _minorVersionLimitExceed = true;
            }
            else
            {
                _newMinorVersion = minorVersion.ToString("D2");
            }
        }

        public void SetSaveForVersionAttribute()
        {
            // Assigning through the properties rather than the entity runs the change hooks, dirty
            // marking and notifications.
            MajorVersion = string.IsNullOrWhiteSpace(_newMajorVersion) ? MajorVersion : _newMajorVersion;
            MinorVersion = string.IsNullOrWhiteSpace(_newMinorVersion) ? MinorVersion : _newMinorVersion;
        }

        public bool IsVersionLimitExceeded()
        {
            return _minorVersionLimitExceed || _majorVersionLimitExceed;
        }
        #endregion
        partial void OnMajorVersionChanging(ref String value);
        partial void OnMajorVersionChanged();
        partial void OnMinorVersionChanging(ref String value);
        partial void OnMinorVersionChanged();

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public DocumentVersionDetailsViewModel(DocumentVersionDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public DocumentVersionDetailsViewModel(DocumentVersionDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DocumentVersionDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
