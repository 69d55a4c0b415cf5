/*
 * Groups the move, character and from info objects into one parameter.
 */
namespace ZalvoMex.Models.PurpleTalk
{
    /// <summary>
    /// PurpleTalk 클릭 파라미터
    /// </summary>
    public class PurpleTalkParameter
    {
        #region Fields

        private MoveInfo _moveInfo;

        private CharacterInfo _characterInfo;

        private FromInfo _fromInfo;

        #endregion
    }
}
