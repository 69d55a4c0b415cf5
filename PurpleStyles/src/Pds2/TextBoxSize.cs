/*
 * Lists three text box sizes: S = 0, L = 1 and XXL = 2.
 */
namespace PurpleStyles.Pds2
{
    public enum TextBoxSize 
    {
        S = 0,
        L,
        XXL
    }
}
