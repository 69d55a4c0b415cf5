using System;

namespace ZalvoMex.Models
{
   // The Ad history class kept by the Purple Client application when ad is Hided
   public sealed class AdvertisementLocalHistory
   {
      /// <summary>
      /// Meaningful only while _isHidden is true.
      /// </summary>
      private DateTime _hiddenAt;
      private bool _isHidden = false;
   }
}
