using System;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Models
{
    /// <summary>
    /// 다중 계정 클래스
    /// </summary>
    public class MultiUser
    {
        #region Fields

        /// <summary>
        /// 다중 계정 로그인 항목 Index
        /// </summary>
        private readonly string _index;

        /// <summary>
        /// User Id
        /// </summary>
        private readonly string _userId;

        /// <summary>
        /// Character Id
        /// </summary>
        private readonly string _characterId;

        /// <summary>
        /// Character Name
        /// </summary>
        private readonly string _characterName;

        /// <summary>
        /// Character Image URL
        /// </summary>
        private readonly string _characterImageUrl;

        /// <summary>
        /// Character Level
        /// </summary>
        private readonly int _characterLevel;

        /// <summary>
        /// Automatic
        /// </summary>
        private readonly bool _isAutomatic;

        /// <summary>
        /// Character
        /// </summary>
        private readonly GameUserCharacter _gameUserCharacter;

        #endregion Fields
    }
}
