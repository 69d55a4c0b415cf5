/*
 * A keypad option control whose title and shortcut key are WPF dependency properties, so a
 * settings item can bind both. The Title and ShortcutKey CLR properties only wrap GetValue and
 * SetValue, so values set by binding, style or code all land in the same store. It also holds a
 * key list, a pending new shortcut and a field for a changing-event handler.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Formula.Domain;
using ZalvoMex.Core.Enums;
using ZalvoMex.Events;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary> 단축키 설정 옵션컨트롤 - 설정항목 content에 OptionKeypadBoxView로 표시</summary>
    public class OptionKeypadBoxView : OptionKeypadBoxViewBase
    {
        //: 조합키
        private static readonly IEnumerable<System.Windows.Input.Key> _modifierKeys;

        //: 차단할 아스키키
        private static readonly IEnumerable<Key> _ignoreKeys;

        //: 차단할 키들
        private static readonly IEnumerable<Key> _blockKeys;

        //: 사용자 언어 선택시 변경될 글씨 처리
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(OptionKeypadBoxView));

        //: 원래 설정되어 있던 단축키
        public static readonly DependencyProperty ShortcutKeyProperty = DependencyProperty.Register(nameof(ShortcutKey), typeof(ShortcutKey), typeof(OptionKeypadBoxView));

        private readonly IList<System.Windows.Input.Key> _keySet;
        private ShortcutKey _newShortcutKey;
        private EventHandler<KeyPadChangingEventArgs> _keyPadChanging;

        /// <summary>
        /// Registered without metadata, so its default is null and a change runs no callback.
        /// </summary>
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public ShortcutKey ShortcutKey { get => (ShortcutKey)GetValue(ShortcutKeyProperty); set => SetValue(ShortcutKeyProperty, value); }
    }
}
