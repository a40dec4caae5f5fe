namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Whether the crew acknowledge the toolbox talk with their PIN or password, and whether the job was opened from the open task count.
    /// </summary>
    public partial class JsaJobDetailResponseViewModel
    {
        public bool CrewToolboxTalkAcknowledgementWithPINPassword
        {
            get { return _crewToolboxTalkAcknowledgementWithPINPassword; }
            set
            {
                _crewToolboxTalkAcknowledgementWithPINPassword = value;
                RaisePropertyChanged(() => CrewToolboxTalkAcknowledgementWithPINPassword);
            }
        }

        public bool IsFromOpenTaskCount
        {
            get { return _isFromOpenTaskCount; }
            set
            {
                _isFromOpenTaskCount = value;
                RaisePropertyChanged(() => IsFromOpenTaskCount);
            }
        }
    }
}
