namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The adorner host of the content views, which may refuse to close while its content is busy.
    /// </summary>
    public interface IAdornerContentHostViewModel : IAdornerHostViewModel
    {
        bool CanClose { get; set; }
    }
}
