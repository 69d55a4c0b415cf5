/*
 * Three account kinds, by name, for use as a converter parameter.
 */
using System.Windows;
using Formula.Data.Game;

namespace ZalvoMex.Controls
{
    public enum AccountTypeConverterParameters
    {
        Normal,
        Streaming,
        ThirdPartyWaiting,
    }
}
