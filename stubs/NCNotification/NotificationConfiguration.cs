// Stands in for NCNotification's NotificationConfiguration: the size, margin and template of a toast.
namespace NCNotification.Core.Configuration
{
    public class NotificationConfiguration
    {
        public NotificationConfiguration(int width, int height, int margin, string templateName)
        {
            Width = width;
            Height = height;
            Margin = margin;
            TemplateName = templateName;
        }

        public int Width { get; }

        public int Height { get; }

        public int Margin { get; }

        /// <summary>
        /// Key of the data template that draws the toast's content.
        /// </summary>
        public string TemplateName { get; }
    }
}
