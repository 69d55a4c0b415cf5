using System.Windows.Forms;
using ZalvoMex.Models;

namespace ZalvoMex.Controls
{
    public sealed class TrayMenuItem : MenuItem
    {
        #region Fields

        private readonly string _key;

        #endregion
    }
}
