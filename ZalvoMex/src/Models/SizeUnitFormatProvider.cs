/*
 * Size and speed units for download figures. Each member's Description attribute holds its short
 * label, which can be read through System.ComponentModel.
 */
using System.ComponentModel;

namespace ZalvoMex.Models {
    public enum SizeUnit {
        [Description("Kib")]
        KiloBit,
        [Description("KB")]
        KiloByte,
        [Description("Mib")]
        MegaBit,
        [Description("MB")]
        MegaByte
    }

    public enum SpeedUnit {
        [Description("Kbps")]
        KiloBitPerSecond,
        [Description("KB/s")]
        KiloBytePerSecond,
        [Description("Mbps")]
        MegaBitPerSecond,
        [Description("MB/s")]
        MegaBytePerSecond
    }
}
