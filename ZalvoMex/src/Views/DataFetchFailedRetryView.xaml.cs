/*
 * Declares no members, so its behaviour is that of DataFetchFailedRetryViewBase.
 */
using ZalvoMex.Views.Bases;


namespace ZalvoMex.Views
{
    public class DataFetchFailedRetryView : DataFetchFailedRetryViewBase
    {
    }
}
