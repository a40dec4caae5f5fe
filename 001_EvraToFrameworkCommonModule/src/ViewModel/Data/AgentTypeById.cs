namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class AgentTypeById
    {
        /// <summary>
        /// Stores the three values unchanged; nothing here checks them for null or range.
        /// </summary>
        public AgentTypeById(int agentIndex, string agentId, string agentType)
        {
            AgentIndex = agentIndex;
            AgentId = agentId;
            AgentType = agentType;
        }
    }
}
