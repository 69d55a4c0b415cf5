/*
 * Builds pack URI strings for image assets under Assets/Skin/Default in the PurpleStyles assembly.
 * It offers a fixed set of keys for logos, account icons, cards and backgrounds, plus one method
 * that composes a rating image path from two values. Every key is the base path followed by a
 * relative file name, so moving the skin folder needs only the constants at the top changed. Keys
 * are strings, not Uri objects.
 */
using System;

namespace PurpleStyles.Assets
{
    public static class AssetResourceKeys
    {
        /// <summary>
        /// The application authority followed by /AssemblyName;component is the WPF pack URI form
        /// for a resource in a referenced assembly. These paths therefore point into the named
        /// assembly rather than the running executable.
        /// </summary>
        private const string PurpleStylesComponent = "pack://application:,,,/PurpleStyles;component";
        private const string DefaultSkinPath = "Assets/Skin/Default";
        /// <summary>
        /// Static initializers run in textual order, so this must stay above the keys. If it were
        /// moved below them, each key would be built from null and come out as just its relative
        /// part, such as /icon.ico.
        /// </summary>
        private static readonly string _assetBasePath = PurpleStylesComponent + "/" + DefaultSkinPath;

        public static readonly string PurpleLogo = _assetBasePath + "/icon.ico";
        public static readonly string NoImage = _assetBasePath + "/noimage.png";
        public static readonly string GameLogoImage = _assetBasePath + "/game_logo.png";
        public static readonly string MultiPlayListImage = _assetBasePath + "/multiplay_list.png";
        public static readonly string GameBiImage = _assetBasePath + "/game_bi.png";
        public static readonly string GameCardImage = _assetBasePath + "/game_card.jpg";
        public static readonly string GameIconImage = _assetBasePath + "/game_icon.png";
        public static readonly string PurbieImage = _assetBasePath + "/Lottie/pubbie.png";
        public static readonly string Integration = _assetBasePath + "/icon_welvelio_white.png";
        /// <summary>
        /// This group uses file names ending in _s; the StreamingMessage group below uses the same
        /// names without _s.
        /// </summary>
        public static readonly string PhoneNumber = _assetBasePath + "/account/icon_phone_white_s.png";
        public static readonly string Facebook = _assetBasePath + "/account/icon_facebook_color_s.png";
        public static readonly string Google = _assetBasePath + "/account/icon_google_color_s.png";
        public static readonly string Apple = _assetBasePath + "/account/icon_apple_white_s.png";
        public static readonly string Twitter = _assetBasePath + "/account/icon_twitter_white_s.png";
        public static readonly string Line = _assetBasePath + "/account/icon_line_color_s.png";
        public static readonly string VK = _assetBasePath + "/account/icon_vk_color_s.png";
        public static readonly string Steam = _assetBasePath + "/account/icon_steam_white_s.png";
        public static readonly string Nintendo = _assetBasePath + "/account/icon_nintendo_color_s.png";
        public static readonly string PlayStation = _assetBasePath + "/account/icon_playstation_color_s.png";
        public static readonly string Xbox = _assetBasePath + "/account/icon_xbox_color_s.png";
        /// <summary>
        /// This file is shared by seven keys in the class, so replacing the image changes all of
        /// them. Give a key its own file if it must differ.
        /// </summary>
        public static readonly string NCJapan = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string NCTaiwan = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string NCVietnam = _assetBasePath + "/icon_ncv.png";

        /// <summary>
        /// Mostly _white files; three of the account entries use _color files instead.
        /// </summary>
        public static readonly string IntegrationStreamingMessage = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string PhoneNumberStreamingMessage = _assetBasePath + "/account/icon_phone_white.png";
        public static readonly string FacebookStreamingMessage = _assetBasePath + "/account/icon_facebook_white.png";
        public static readonly string GoogleStreamingMessage = _assetBasePath + "/account/icon_google_white.png";
        public static readonly string AppleStreamingMessage = _assetBasePath + "/account/icon_apple_white.png";
        public static readonly string TwitterStreamingMessage = _assetBasePath + "/account/icon_twitter_white.png";
        public static readonly string LineStreamingMessage = _assetBasePath + "/account/icon_line_white.png";
        public static readonly string VKStreamingMessage = _assetBasePath + "/account/icon_vk_white.png";
        public static readonly string SteamStreamingMessage = _assetBasePath + "/account/icon_steam_white.png";
        public static readonly string NintendoStreamingMessage = _assetBasePath + "/account/icon_nintendo_color.png";
        public static readonly string PlayStationStreamingMessage = _assetBasePath + "/account/icon_playstation_color.png";
        public static readonly string XboxStreamingMessage = _assetBasePath + "/account/icon_xbox_color.png";
        public static readonly string NCJapanStreamingMessage = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string NCTaiwanStreamingMessage = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string NCVietnamStreamingMessage = _assetBasePath + "/icon_ncv.png";

        /// <summary>
        /// Most paths here equal the Login key with the same suffix below, but three do not, so
        /// check both groups before editing either.
        /// </summary>
        public static readonly string ThirdPartyWaitingFacebook = _assetBasePath + "/account/icon_facebook_color.png";
        public static readonly string ThirdPartyWaitingGoogle = _assetBasePath + "/account/icon_google_color.png";
        public static readonly string ThirdPartyWaitingLine = _assetBasePath + "/account/icon_line_color.png";
        public static readonly string ThirdPartyWaitingVK = _assetBasePath + "/account/icon_vk_color.png";
        public static readonly string ThirdPartyWaitingApple = _assetBasePath + "/account/icon_apple_white.png";
        public static readonly string ThirdPartyWaitingTwitter = _assetBasePath + "/account/icon_twitter_white.png";
        public static readonly string ThirdPartyWaitingNcId = _assetBasePath + "/icon_welvelio_white.png";
        public static readonly string ThirdPartyWaitingNcIdNcv = _assetBasePath + "/icon_ncv_games.png";
        public static readonly string ThirdPartyWaitingSteam = _assetBasePath + "/account/icon_steam_white.png";
        public static readonly string ThirdPartyWaitingNintendo = _assetBasePath + "/account/icon_nintendo_color.png";
        public static readonly string ThirdPartyWaitingPlayStation = _assetBasePath + "/account/icon_playstation_color.png";
        public static readonly string ThirdPartyWaitingXbox = _assetBasePath + "/account/icon_xbox_color.png";

        public static readonly string LoginApple = _assetBasePath + "/account/icon_apple_white.png";
        public static readonly string LoginTwitter = _assetBasePath + "/account/icon_twitter_white.png";
        public static readonly string LoginNintendo = _assetBasePath + "/account/icon_nintendo_white.png";
        public static readonly string LoginPlaystation = _assetBasePath + "/account/icon_playstation_color.png";
        public static readonly string LoginXbox = _assetBasePath + "/account/icon_xbox_color.png";
        public static readonly string Loginphone_number = _assetBasePath + "/account/icon_phone_white.png";
        public static readonly string LoginNcId = _assetBasePath + "/icon_welvelio_color.png";
        public static readonly string LoginNcIdNcv = _assetBasePath + "/icon_ncv.png";
        public static readonly string LoginFacebook = _assetBasePath + "/account/icon_facebook_color.png";
        public static readonly string LoginGoogle = _assetBasePath + "/account/icon_google_color.png";
        public static readonly string LoginLine = _assetBasePath + "/account/icon_line_color.png";
        public static readonly string LoginVK = _assetBasePath + "/account/icon_vk_color.png";
        public static readonly string LoginSteam = _assetBasePath + "/account/icon_steam_white.png";

        /// <summary>
        /// The Publisher subfolder and the .jpg keys show that each key carries its own folder and
        /// extension; the base path adds neither.
        /// </summary>
        public static readonly string OneStore = _assetBasePath + "/Publisher/onestore_logo.png";
        public static readonly string GooglePlayGames = _assetBasePath + "/Publisher/googleplaygames_logo.png";
        public static readonly string RecommendCard = _assetBasePath + "/recommend_card.jpg";
        public static readonly string MyGameBackgroundImage = _assetBasePath + "/mygame_bg.jpg";
        public static readonly string PurpleQrImage = _assetBasePath + "/purple_qr.jpg";

        /// <summary>
        /// Composes the rating image path from a rating-system folder and an age file name. It
        /// checks only that both are non-empty, not that the image exists.
        /// </summary>
        public static string GetGameRatingSystem(string gameRatingSystem, string age)
        {
            // Null and empty are both rejected with ArgumentNullException, so an empty string
            // fails the same way a null does.
            if (string.IsNullOrEmpty(gameRatingSystem))
            {
                throw new ArgumentNullException(nameof(gameRatingSystem));
            }
            if (string.IsNullOrEmpty(age))
            {
                throw new ArgumentNullException(nameof(age));
            }

            // Example: A and 12 give the base path plus /GameRatingSystem/A/12.png. Values go in
            // as given, so a slash or an extension in either becomes part of the path.
            return $"{_assetBasePath}/GameRatingSystem/{gameRatingSystem}/{age}.png";
        }
    }
}
