/*
 * Holds what a dialog view binds to: its texts, check box state, result and window geometry, plus
 * some QA helpers. Most properties raise change notices through ReactiveUI's RaiseAndSetIfChanged,
 * while the QA properties call OnPropertyChanged themselves. Width and Height read GetViewSize
 * first and fall back to the stored fields, so a subclass that overrides GetViewSize controls the
 * geometry the view sees. The constructor wires the copy, paste and override commands to virtual
 * handlers that subclasses can replace.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Formula.Core;
using MvvmDialogs;
using ZalvoMex.Services;
using Formula.Utilities;
using Formula.View.Core;
using PurpleStyles.Controls;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Bases
{
    using System.ComponentModel;
    using System.Windows.Markup;
    
    public partial class DialogViewModelBase : CALVENIXViewModelBase, IDialogViewModel, INotifyPropertyChanged, IModalDialogViewModel
    {
        #region Private Members
        /// <summary>
        /// Holds the default Rect, whose width and height are zero, so Width and Height return
        /// their stored fields unless a subclass overrides GetViewSize.
        /// </summary>
        private static readonly Rect _defaultViewSize;
        private readonly Action<bool> _checkBoxAction;

        private string _additionalMessage;

        private string _cancel;

        private string _checkBoxMessage;

        private string _confirm;

        private string _countdownMessage;

        private bool? _dialogResult;

        private IDialogService _dialogService;

        private double _height;

        private bool _isCheckBoxChecked;

        private double _left;

        private ILogHandler _logHandler;

        private string _message;

        private bool _showCloseButton = false;

        private bool _showErrorReport;

        private bool _showOutLinkIcon;

        private string _title;

        private double _top;

        private bool _useCompanyTopBar;

        private double _width;
        #endregion
        
        public DialogViewModelBase()
        {
            // Each command casts its parameter with as, so a parameter that is not a string
            // arrives as null; copy then does nothing and paste ignores it anyway.
            CopyCommand = CommandFactory.Create(param => OnCopyAction(param as string));
            PasteCommand = CommandFactory.Create(param => OnPasteAction(param as string));
            VeriOversideCommand = CommandFactory.Create(param => OnVeriOversideAction(param as string));
        }
        
        #region Properties

        /// <summary>
        /// These setters raise PropertyChanged only when the new value differs from the field.
        /// </summary>
        public string Title { get => _title; set => this.RaiseAndSetIfChanged(ref _title, value); }

        public string Message { get => _message; set => this.RaiseAndSetIfChanged(ref _message, value); }

        public string AdditionalMessage { get => _additionalMessage; set => this.RaiseAndSetIfChanged(ref _additionalMessage, value); }

        public string Confirm { get => _confirm; set => this.RaiseAndSetIfChanged(ref _confirm, value); }

        public string Cancel { get => _cancel; set => this.RaiseAndSetIfChanged(ref _cancel, value); }

        public string CountdownMessage { get => _countdownMessage; set => this.RaiseAndSetIfChanged(ref _countdownMessage, value); }

        public bool ShowCloseButton { get => _showCloseButton; set => this.RaiseAndSetIfChanged(ref _showCloseButton, value); }

        /// <summary>
        /// The text of the dialog's check box; none, no check box.
        /// </summary>
        public string CheckBoxMessage { get => _checkBoxMessage; set => this.RaiseAndSetIfChanged(ref _checkBoxMessage, value); }

        public bool IsCheckBoxChecked { get => _isCheckBoxChecked; set => this.RaiseAndSetIfChanged(ref _isCheckBoxChecked, value); }

        /// <summary>
        /// Setting it closes the dialog with that result.
        /// </summary>
        public bool? DialogResult { get => _dialogResult; set => this.RaiseAndSetIfChanged(ref _dialogResult, value); }

        /// <summary>
        /// Plain auto-properties with no change notice; WebformViewModel overrides them to add
        /// validation and notices.
        /// </summary>
        public virtual double MinWidth { get; set; }

        public virtual double MinHeight { get; set; }

        /// <summary>
        /// The countdown message shown while the window opens.
        /// </summary>
        public virtual string ShowWindowCountdownMessage { get; set; }

        /// <summary>
        /// The size and place the view measured; empty (zero) by default, when the stored values
        /// apply.
        /// </summary>
        protected virtual Rect GetViewSize() => _defaultViewSize;

        #endregion

        #region PublicMethod - not overriden virtual methods

        /// <summary>
        /// Lets code outside the class raise a notice by name, for example for Width, whose setter
        /// raises none.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion

        #region UIProperty - for MessageBox.xaml.bs
        public double Width
        {
            // A positive measured view size wins; otherwise the value last stored through the
            // setter is returned.
            get => GetViewSize().Width > 0 ? GetViewSize().Width : _width;
            // Stores the value only and raises no notice, and the getter ignores it while the view
            // size is positive.
            set => _width = value;
        }

        public double Height
        {
            // For example, with a measured height of 0 and a stored height of 200 this returns
            // 200; a measured height of 350 returns 350 whatever is stored.
            get => GetViewSize().Height > 0 ? GetViewSize().Height : _height;
            set => _height = value;
        }

        public double Left
        {
            // Left and Top always come from the view size, so values stored through their setters
            // are not read back here.
            get => GetViewSize().Left;
            // Only written, since the getter reads the view size.
            set => _left = value;
        }

        public double Top
        {
            get => GetViewSize().Top;
            set => _top = value;
        }
        #endregion
        
        #region QA Method
        private string _qaGameId;

        /// <summary>
        /// The string != test compares text, so assigning equal text raises no notice.
        /// </summary>
        public string QAGameId
        {
            get => _qaGameId;
            set
            {
                if (_qaGameId != value)
                {
                    _qaGameId = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _qaVeriOverside;

        public string QAVeriOverside
        {
            get => _qaVeriOverside;
            set
            {
                if (_qaVeriOverside != value)
                {
                    _qaVeriOverside = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// All three commands are created once, in the constructor.
        /// </summary>
        public ICommand CopyCommand { get; }

        public ICommand PasteCommand { get; }

        public ICommand VeriOversideCommand { get; }
        #endregion

        protected virtual void OnCopyAction(string text)
        {
            // Null or empty text is skipped; Clipboard.SetText throws on null.
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// Takes the game id from the clipboard.
        /// </summary>
        protected virtual void OnPasteAction(string _) => QAGameId = Clipboard.GetText();

        /// <summary>
        /// Passes the parameter through unchanged, null included, so a missing parameter clears
        /// QAVeriOverside.
        /// </summary>
        protected virtual void OnVeriOversideAction(string veriOverside) => QAVeriOverside = veriOverside;
    }
}
