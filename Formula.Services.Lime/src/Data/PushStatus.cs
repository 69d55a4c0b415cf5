/*
 * Request and reply bodies for updating a group member's push status; LimeGate only sends false.
 */
namespace Formula.Services.Lime.Data
{
    public class PushStatusRequest
    {
        public string GroupUserId { get; set; }
        public bool PushStatus { get; set; }
    }

    public class PushStatusResult
    {
        public bool PushStatus { get; set; }
    }
}
