using System;

namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// A post of a board.
    /// </summary>
    public class BoardArticle
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public DateTime CreatedAt { get; set; }
    }
}
