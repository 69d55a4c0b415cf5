namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Roles the user holds for an app.
    /// </summary>
    public class GetRolesResult
    {
        public string AppId { get; set; }

        public string[] Roles { get; set; }
    }
}
