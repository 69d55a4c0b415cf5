using System.Collections.Generic;
using System.Linq;

namespace Formula.Data.Game
{
    /// <summary>
    /// Data of a game group and its builds.
    /// </summary>
    public class GameGroupInfo
    {
        public GameGroupInfo(GroupId groupId, IEnumerable<GameInfo> gameInfos)
        {
            GroupId = groupId;
            GameInfos = gameInfos.ToArray();
        }

        public GroupId GroupId { get; }

        public GameInfo[] GameInfos { get; }

        /// <summary>
        /// The group's data as the catalogue gave it: its first build.
        /// </summary>
        public GameInfo GameDataInfo => GameInfos.FirstOrDefault();

        /// <summary>
        /// The build of the group that is in service, if any.
        /// </summary>
        public GameInfo OpenInstanceInfo => GameInfos.FirstOrDefault(x => x.IsInService);

        public string GameCode => GameDataInfo?.GameCode;

        public string AppGroupCode => GameDataInfo?.AppGroupCode;

        public GameGroupType GameGroupType => GameDataInfo?.GameGroupType ?? GameGroupType.Live;
    }
}
