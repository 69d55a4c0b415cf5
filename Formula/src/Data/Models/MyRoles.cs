namespace Formula.Data.Models
{
    /// <summary>
    /// Roles a user may hold.
    /// </summary>
    public enum MyRoles
    {
        Admin,
        GM,
        GA,
        CBTInternetCafe,
        DGT
    }
}
