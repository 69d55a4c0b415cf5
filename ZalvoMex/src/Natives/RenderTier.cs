/*
 * Names three render tiers, each with a fixed numeric value.
 */
namespace ZalvoMex.Natives
{
    public enum RenderTier
    {
        Tier0 = 0x00_00_00,
        Tier1 = 0x01_00_00,
        Tier2 = 0x02_00_00,
    }
}
