namespace Formula.Infrastructure.ApplicationInsights
{
    /// <summary>
    /// Sends usage events to the analytics service.
    /// </summary>
    public interface IAppInsights
    {
        /// <summary>
        /// Sends a page view; <paramref name="properties"/> is an <see cref="AppInsightsProps"/> or its Values.
        /// </summary>
        void TrackPageView(string pageName, object properties = null);
    }
}
