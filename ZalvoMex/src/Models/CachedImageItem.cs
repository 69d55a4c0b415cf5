/*
 * A ReactiveUI object that keeps a group id, an image path, an index, a loaded flag and an image
 * source for a cached image.
 */
using System.Windows.Media.Imaging;
using ReactiveUI;
using Formula.Data.Game;
using ZalvoMex.Services;

namespace ZalvoMex.Models
{
    public sealed class CachedImageItem : ReactiveObject
    {
        private BitmapImage _imageSource;

        private readonly GroupId _groupId = null;
        private readonly string _imagePath = null;
        private readonly int _index = 0;
        private bool _isLoaded;
    }
}
