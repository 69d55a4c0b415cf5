/*
 * Event data for a clicked special tooltip: its item, link and link type, plus a handled flag.
 */
using System;
using Formula.Data.Menu;
using Formula.Services.Platform.Data.Contents;

namespace ZalvoMex.Events
{
    public sealed class SpecialTooltipClickedEventArgs : EventArgs
    {
        private readonly SpecialTooltipItem _item;

        private string _link;

        private LinkType _linkType;

        private bool _handled;
    }
}
