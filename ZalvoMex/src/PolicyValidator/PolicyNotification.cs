/*
 * Carries what a deficient-policy notification shows: a title, a message, a URL and the kind of
 * resolution it offers.
 */
namespace ZalvoMex.PolicyValidator
{
    public class PolicyNotification
    {
        private readonly DeficientPolicyResolutionType _resolutionType;

        private readonly string _title;

        private readonly string _message;

        private string _url;

        public string Title => _title;

        public string Url => _url;
    }
}
