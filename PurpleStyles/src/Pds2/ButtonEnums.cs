/*
 * Defines the size steps, content kinds and shapes for buttons. Sizes run from Tiny = 0 up to XXL
 * = 7.
 */
namespace PurpleStyles.Pds2
{
    public enum ButtonSize
    {
        Tiny,
        XXS,
        XS,
        S,
        M,
        L,
        XL,
        XXL
    }

    public enum ButtonContentType
    {
        Text,
        IconOnly
    }

    public enum ButtonShape
    {
        Square,
        Circle
    }
}
