/*
 * Enumerates named icon kinds, each member tagged with a DescriptionAttribute whose string is a
 * separate key that System.ComponentModel reflection can read back. Values run on from None = 0 in
 * declaration order, so a member's number is its position in the list. Appending keeps stored
 * numbers valid, while inserting or reordering shifts every later value. The keys follow no single
 * form: most are lowercase snake_case, some are PascalCase, and a few differ from their member
 * names, so any match by key must use the string exactly as written.
 */
using System.ComponentModel;

namespace PurpleStyles.Controls
{
    /// <summary>
    /// The enum is int-backed and has no [Flags], so each value names exactly one icon and values
    /// are not meant to be combined.
    /// </summary>
    public enum PackIconLauncherKind
    {
        /// <summary>
        /// None is 0, so it is what an unassigned field of this enum holds. Its description is a
        /// Korean word, not a key in the lowercase form the other entries use.
        /// </summary>
        [Description("없음")]
        None = 0,
        //--service
        [Description("service_purpletalk_color")]
        ServicePurpleTalkColor,
        /// <summary>
        /// Each value is one more than the one above it. ServicePurpleTalkColor is 1, this one is
        /// 2, and the run ends at ServiceMore, which is 16.
        /// </summary>
        [Description("service_purpletalk")]
        ServicePurpleTalk,
        /// <summary>
        /// Most service entries come in pairs, a _color key followed by the plain key. ServiceLive
        /// and ServiceWallet have only the plain form, so adding a _color suffix does not give a
        /// valid key for every service member.
        /// </summary>
        [Description("service_purpleon_color")]
        ServicePurpleOnColor,
        [Description("service_purpleon")]
        ServicePurpleOn,
        [Description("service_store_color")]
        ServiceStoreColor,
        [Description("service_store")]
        ServiceStore,
        [Description("service_mygame_color")]
        ServiceMyGameColor,
        [Description("service_mygame")]
        ServiceMyGame,
        [Description("service_notifications_color")]
        ServiceNotificationsColor,
        [Description("service_notifications")]
        ServiceNotifications,
        [Description("service_community_color")]
        ServiceCommunityColor,
        [Description("service_community")]
        ServiceCommunity,
        [Description("service_live")]
        ServiceLive,
        [Description("service_wallet")]
        ServiceWallet,
        [Description("service_more_color")]
        ServiceMoreColor,
        [Description("service_more")]
        ServiceMore,
        //--xl
        [Description("videoclip_off_large")]
        VideoClipOffLarge,
        /// <summary>
        /// The xl group starts at 17 with VideoClipOffLarge just above. Its keys end in _large,
        /// which keeps them apart from same-named entries further down such as bell and setting.
        /// </summary>
        [Description("picture_off_large")]
        PictureOffLarge,
        [Description("block_large")]
        BlockLarge,
        [Description("bell_large")]
        BellLarge,
        [Description("setting_large")]
        SettingLarge,
        [Description("exit_large")]
        ExitLarge,
        [Description("macro_large")]
        MacroLarge,
        [Description("virtualkey_large")]
        VirtualKeyLarge,
        [Description("virtualkey_off_large")]
        VirtualKeyOffLarge,
        [Description("game_controller_large")]
        GameControllerLarge,
        [Description("game_controller_off_large")]
        GameControllerOffLarge,
        [Description("font_large")]
        FontLarge,
        /// <summary>
        /// ServiceNotice through ServiceMacro take values 29 to 36. They use their own PascalCase
        /// member names as keys and carry no _large suffix, even though they sit in the xl group.
        /// </summary>
        [Description("ServiceNotice")]
        ServiceNotice,
        [Description("ServiceScreenShot")]
        ServiceScreenShot,
        [Description("ServiceVirtualKey")]
        ServiceVirtualKey,
        [Description("ServiceVolume")]
        ServiceVolume,
        [Description("ServiceTimer")]
        ServiceTimer,
        [Description("ServiceItem")]
        ServiceItem,
        [Description("ServiceFolder")]
        ServiceFolder,
        [Description("ServiceMacro")]
        ServiceMacro,
        //--Common
        [Description("more_horiz")]
        MoreHoriz,
        /// <summary>
        /// MoreHoriz above opens the common group at 37. Everything from there to the end shares
        /// one run of consecutive numbers.
        /// </summary>
        [Description("more_vert")]
        MoreVert,
        [Description("menu")]
        Menu,
        [Description("close")]
        Close,
        [Description("minimize")]
        Minimize,
        [Description("maximize")]
        Maximize,
        [Description("restore_down")]
        RestoreDown,
        [Description("plus")]
        Plus,
        [Description("chevron_left")]
        ChevronLeft,
        [Description("chevron_right")]
        ChevronRight,
        [Description("chevron_left_bold")]
        ChevronLeftBold,
        [Description("chevron_right_bold")]
        ChevronRightBold,
        [Description("chevron_up")]
        ChevronUp,
        [Description("chevron_down")]
        ChevronDown,
        [Description("caret_down_fill")]
        CaretDownFill,
        [Description("caret_up_fill")]
        CaretUpFill,
        [Description("caret_left_fill")]
        CaretLeftFill,
        [Description("caret_right_fill")]
        CaretRightFill,
        [Description("arrow_left")]
        ArrowLeft,
        [Description("arrow_right")]
        ArrowRight,
        [Description("arrow_upward")]
        ArrowUpward,
        [Description("arrow_forward")]
        ArrowForward,
        [Description("replay")]
        Replay,
        [Description("copy")]
        Copy,
        [Description("new_circle_color")]
        NewCircleColor,
        [Description("live_color")]
        LiveColor,
        [Description("location")]
        Location,
        [Description("mic_color")]
        MicColor,
        [Description("headset_mic_fill")]
        HeadsetMicFill,
        [Description("pictures")]
        Pictures,
        [Description("keypad_add")]
        KeypadAdd,
        [Description("virtualkey_add")]
        VirtualKeyAdd,
        [Description("house_fill")]
        HouseFill,
        [Description("stop_fill")]
        StopFill,
        [Description("play")]
        Play,
        [Description("fullscreen")]
        Fullscreen,
        [Description("lock_fill")]
        LockFill,
        [Description("help_circle")]
        HelpCircle,
        [Description("bubble_off")]
        BubbleOff,
        [Description("bubble_add_fill")]
        BubbleAddFill,
        [Description("opentalk_fill")]
        OpenTalkFill,
        [Description("pin_fill")]
        PinFill,
        [Description("voicetalk_fill")]
        VoiceTalkFill,
        [Description("shop_fill")]
        ShopFill,
        [Description("clock")]
        Clock,
        [Description("timer_fill")]
        TimerFill,
        [Description("soundwave_color")]
        SoundWaveColor,
        [Description("soundwave_off")]
        SoundWaveOff,
        [Description("megaphone_fill")]
        MegaphoneFill,
        [Description("calendar")]
        Calendar,
        [Description("calendar_check")]
        CalendarCheck,
        [Description("book")]
        Book,
        [Description("heart_fill")]
        HeartFill,
        [Description("bookmark")]
        Bookmark,
        [Description("bookmark_fill")]
        BookmarkFill,
        [Description("textcolor")]
        TextColor,
        [Description("textsize")]
        TextSize,
        [Description("textbold")]
        TextBold,
        [Description("colon")]
        Colon,
        [Description("live_word")]
        LiveWord,
        [Description("my_word")]
        MyWord,
        [Description("level_word")]
        LevelWord,
        [Description("new_word")]
        NewWord,
        [Description("video_add")]
        VideoAdd,
        [Description("fingerprint")]
        Fingerprint,
        [Description("compass")]
        Compass,
        [Description("history")]
        History,
        [Description("game_controller_fill")]
        GameControllerFill,
        [Description("cloud_change_fill")]
        CloudChangeFill,
        [Description("bag_fill")]
        BagFill,
        [Description("star_fill")]
        StarFill,
        [Description("leader_color")]
        LeaderColor,
        [Description("subleader_color")]
        SubLeaderColor,
        [Description("soundwave_circle_color")]
        SoundWaveCircleColor,
        [Description("ncoin_color")]
        NCoinColor,
        [Description("npoint_color")]
        NPointColor,
        /// <summary>
        /// The WELNERIO part is upper-case only in these two member names. Their keys write it in
        /// lowercase.
        /// </summary>
        [Description("ncoin_welnerio_color")]
        NCoinWELNERIOColor,
        [Description("npoint_welnerio_color")]
        NPointWELNERIOColor,
        /// <summary>
        /// The battery colors go charging, empty, low, medium, high at consecutive values, with
        /// BatterySaving after them. Comparing numbers orders empty through high by charge only
        /// while they stay in this sequence.
        /// </summary>
        [Description("battery_charging_color")]
        BatteryChargingColor,
        [Description("battery_empty_color")]
        BatteryEmptyColor,
        [Description("battery_low_color")]
        BatteryLowColor,
        [Description("battery_medium_color")]
        BatteryMediumColor,
        [Description("battery_high_color")]
        BatteryHighColor,
        [Description("battery_saving")]
        BatterySaving,
        [Description("bulletlist")]
        BulletList,
        [Description("screen_play")]
        ScreenPlay,
        [Description("idea")]
        Idea,
        /// <summary>
        /// The key is spelled resolultion. Lookups by key must use that spelling, and renaming the
        /// member leaves the key unchanged.
        /// </summary>
        [Description("resolultion")]
        Resolution,
        [Description("scale")]
        Scale,
        [Description("screen_rdp")]
        ScreenRdp,
        [Description("spotlight")]
        Spotlight,
        [Description("filter")]
        Filter,
        [Description("bubble_fill")]
        BubbleFill,
        [Description("bubble")]
        Bubble,
        [Description("board_fill")]
        BoardFill,
        [Description("video")]
        Video,
        [Description("bell")]
        Bell,
        [Description("bell_off")]
        BellOff,
        [Description("bell_fill")]
        BellFill,
        [Description("setting")]
        Setting,
        [Description("setting_fill")]
        SettingFill,
        [Description("trash")]
        Trash,
        [Description("search")]
        Search,
        [Description("close_circle_fill")]
        CloseCircleFill,
        [Description("camera")]
        Camera,
        [Description("camera_fill")]
        CameraFill,
        [Description("pencil")]
        Pencil,
        [Description("pencil_fill")]
        PencilFill,
        /// <summary>
        /// Equalizer and Character have capitalised keys among lowercase neighbours. Default .NET
        /// string equality is ordinal, so the casing is part of each key.
        /// </summary>
        [Description("Equalizer")]
        Equalizer,
        [Description("phone_fill")]
        PhoneFill,
        [Description("phone_off_fill")]
        PhoneOffFill,
        [Description("mic_fill")]
        MicFill,
        [Description("mic_off_fill")]
        MicOffFill,
        [Description("headset_fill")]
        HeadsetFill,
        [Description("headset_off_fill")]
        HeadsetOffFill,
        [Description("volume_fill")]
        VolumeFill,
        [Description("volume_off_fill")]
        VolumeOffFill,
        [Description("Character")]
        Character,
        [Description("globe")]
        Globe,
        [Description("speaker")]
        Speaker,
        [Description("speaker_off")]
        SpeakerOff,
        [Description("bluetooth")]
        Bluetooth,
        [Description("send")]
        Send,
        [Description("send_fill")]
        SendFill,
        [Description("emoji")]
        Emoji,
        [Description("picture")]
        Picture,
        [Description("picture_fill")]
        PictureFill,
        [Description("language_ko")]
        LanguageKo,
        [Description("language_en")]
        LanguageEn,
        [Description("keypad")]
        Keypad,
        [Description("refresh")]
        Refresh,
        /// <summary>
        /// ChevronDownward is a separate member from ChevronDown above, with its own key and value.
        /// </summary>
        [Description("chevron_downward")]
        ChevronDownward,
        [Description("warn")]
        Warn,
        [Description("check")]
        Check,
        [Description("New")]
        New,
        [Description("exit")]
        Exit,
        [Description("Widget")]
        Widget,
        [Description("share")]
        Share,
        [Description("share_fill")]
        ShareFill,
        [Description("link")]
        Link,
        [Description("download")]
        Download,
        [Description("openlink")]
        OpenLink,
        [Description("arrow_north_east")]
        ArrowNorthEast,
        [Description("arrow_south_west")]
        ArrowSouthWest,
        [Description("Clip")]
        Clip,
        [Description("pause_fill")]
        PauseFill,
        [Description("play_fill")]
        PlayFill,
        /// <summary>
        /// FullScreen and Fullscreen are distinct members whose keys, FullScreen and fullscreen,
        /// differ only in case. An ordinal lookup tells them apart, while a case-insensitive one
        /// finds two matches.
        /// </summary>
        [Description("FullScreen")]
        FullScreen,
        [Description("fullscreen_exit")]
        FullscreenExit,
        [Description("live")]
        Live,
        [Description("block")]
        Block,
        [Description("Ban")]
        Ban,
        [Description("warn_triangle_fill")]
        WarnTriangleFill,
        [Description("sun")]
        Sun,
        [Description("moon_fill")]
        MoonFill,
        /// <summary>
        /// The Logo members use their own names, letter for letter, as keys.
        /// </summary>
        [Description("LogoB2")]
        LogoB2,
        [Description("LogoL2M")]
        LogoL2M,
        [Description("LogoH3")]
        LogoH3,
        [Description("LogoLm")]
        LogoLm,
        [Description("LogoTm")]
        LogoTm,
        [Description("LogoBufftoon")]
        LogoBufftoon,
        [Description("LogoPaige")]
        LogoPaige,
        [Description("swap")]
        Swap,
        [Description("pip")]
        Pip,
        [Description("pip_exit")]
        PipExit,
        [Description("backspace_fill")]
        BackspaceFill,
        [Description("UserAdd")]
        UserAdd,
        [Description("User")]
        User,
        [Description("mic")]
        Mic,
        [Description("mic_off")]
        MicOff,
        [Description("ClipFilled")]
        ClipFilled,
        [Description("bell_off_fill")]
        BellOffFill,
        [Description("UserFilledAdd")]
        UserFilledAdd,
        [Description("volume")]
        Volume,
        [Description("UserGroup")]
        UserGroup,
        [Description("UserFilled")]
        UserFilled,
        [Description("volume_off")]
        VolumeOff,
        [Description("arrow_downward")]
        ArrowDownward,
        [Description("voicetalk")]
        VoiceTalk,
        [Description("soundwave")]
        SoundWave,
        [Description("bell_check")]
        BellCheck,
        [Description("pin")]
        Pin,
        [Description("loading")]
        Loading,
        [Description("loading_color")]
        LoadingColor,
        [Description("picture_off")]
        PictureOff,
        [Description("minus")]
        Minus,
        [Description("UserCheck")]
        UserCheck,
        [Description("asterisk_color")]
        AsteriskColor,
        [Description("InfoCircle")]
        InfoCircle,
        [Description("InfoPage")]
        InfoPage,
        [Description("drag_handle")]
        DragHandle,
        [Description("dotmenu")]
        DotMenu,
        [Description("list_add")]
        ListAdd,
        [Description("multiplay")]
        MultiPlay,
        [Description("megaphone")]
        Megaphone,
        [Description("QRcode")]
        QRCode,
        /// <summary>
        /// ServicePurpleOnFilled sits outside the service group, so its number is not in the 1 to
        /// 16 range. Its key also writes "on" in lowercase, unlike the member name.
        /// </summary>
        [Description("ServicePurpleonFilled")]
        ServicePurpleOnFilled,
        [Description("Mobile")]
        Mobile,
        [Description("cloud_check_fill")]
        CloudCheckFill,
        [Description("cloud_cancel_fill")]
        CloudCancelFill,
        [Description("cloud_fill")]
        CloudFill,
        [Description("Sync")]
        Sync,
        [Description("cloud")]
        Cloud,
        [Description("desktop")]
        Desktop,
        [Description("GameController")]
        GameController,
        [Description("board")]
        Board,
        [Description("coupon")]
        Coupon,
        [Description("cloud_warn_fill")]
        CloudWarnFill,
        [Description("AppsFilled")]
        AppsFilled,
        [Description("bag")]
        Bag,
        [Description("comment")]
        Comment,
        [Description("heart")]
        Heart,
        [Description("house")]
        House,
        [Description("WarnCircleOutlineBold")]
        WarnCircleOutlineBold,
        [Description("warn_circle_fill")]
        WarnCircleFill,
        [Description("drawer")]
        Drawer,
        [Description("DesktopOutline")]
        DesktopOutline,
        [Description("PShopOutline")]
        PShopOutline,
        /// <summary>
        /// This is the last pair, so new members go after it. Appending is the only kind of
        /// addition that leaves every existing number unchanged.
        /// </summary>
        [Description("side_bar_left_expand")]
        SideBarLeftExpand,
        [Description("side_bar_left_collapse")]
        SideBarLeftCollapse,
    }
}
