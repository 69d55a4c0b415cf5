using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ZalvoMex.Attributes
{
    /// <summary>
    ///     ViewModel로 넘기기 전에 MenuDefaultValue로 인해 Value가 변경되는 현상 수정
    ///     1. MenuDefaultValue Attribute 추가
    ///     2. Value를 가지는 Property의 Default Value Attribut 추가 (ex. InstallBlackListOption 참조)
    ///     3. Value를 View로 전달하기 전에 해당 처리 (ZalvoMex.Behaviours.Windows.AppShellWindow 참조)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MenuDefaultValueAttribute : Attribute
    {
        #region Members
        /// <summary>
        /// Stored as object, so any type fits and value types are boxed. It is readonly once the
        /// attribute is built.
        /// </summary>
        private readonly object _defaultValue;
        #endregion
    }
}
