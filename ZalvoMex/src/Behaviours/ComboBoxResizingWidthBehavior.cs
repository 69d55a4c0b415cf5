using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    /// 화면 Size에 따른 적당한 Combobox의 너비를 관리해주는 기능
    /// </summary>
    public class ComboBoxResizingWidthBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Width, in WPF units, reserved for the drop-down arrow area.
        /// </summary>
        private const int ExpanderArrowAreaWidth = 33;
        private IEnumerable<ComboBox> _comboBoxes;
        private IDisposable _disposable;
        private bool _isFound;
    }
}
