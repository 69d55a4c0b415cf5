using System;
using System.Windows;
using System.Windows.Input;
using ZalvoMex.UI;
using Formula.Core;
using MvvmDialogs;
using ZalvoMex.Services;
using Formula.Services.Sound;
using Formula.Utilities;
using Formula.View.Core;
using PurpleStyles.Controls;
using ZalvoMex.Services.Analytics;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;

namespace ZalvoMex.ViewModels.Bases
{
    using System.ComponentModel;
    using System.Windows.Markup;
    
    public partial class DialogViewModelBase : CALVENIXViewModelBase, IDialogViewModel, INotifyPropertyChanged, IModalDialogViewModel
    {
        #region Private Members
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
            CopyCommand = CommandFactory.Create(param => OnCopyAction(param as string));
            PasteCommand = CommandFactory.Create(param => OnPasteAction(param as string));
            VeriOversideCommand = CommandFactory.Create(param => OnVeriOversideAction(param as string));
        }
        
        #region PublicMethod - not overriden virtual methods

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
            set => _width = value;
        }

        public double Height
        {
            get => GetViewSize().Height > 0 ? GetViewSize().Height : _height;
            set => _height = value;
        }

        public double Left
        {
            // Left and Top always come from the view size, so values stored through their setters
            // are not read back here.
            get => GetViewSize().Left;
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

        public ICommand CopyCommand { get; }

        public ICommand PasteCommand { get; }

        public ICommand VeriOversideCommand { get; }
        #endregion
    }
}
