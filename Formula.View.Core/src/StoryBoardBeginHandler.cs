namespace Formula.View.Core
{
    /// <summary>
    /// Begins the storyboards of a view. No member of it is called yet.
    /// </summary>
    public class StoryBoardBeginHandler
    {
    }
}
