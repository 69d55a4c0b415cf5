using System;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Core.Constants;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.UI.Extensions;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PIN entry box; DigitCount sets the number of input cells.
    /// </summary>
    public class PasswordBoxView : PasswordBoxViewBase
    {
        //: 몇자리 입력칸을 만들 것인지 결정하는 Dependency Property
        public static readonly DependencyProperty DigitCountProperty;
        
        //: 입력 비밀번호가 설정비밀번호와 다를 경우 동작하는 이벤트. Control User쪽에서 처리한다.
        public static readonly RoutedEvent PasswordBoxErrorEvent;

        //: PasswordBoxView가 비밀번호 입력칸 데이터 처리 동작을 설정한 OwnerView에 넘겨주고,
        //: 처리 완료 후 다음 화면이동을 한다.
        public static readonly RoutedEvent PasswordBoxActivatedEvent;
        /// <summary>
        /// Raised when a password is entered, with the entered string.
        /// </summary>
        private EventHandler<string> _passwordEntered;
    }
}
