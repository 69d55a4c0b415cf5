/*
 * Holds a dialog's texts and options: titles, body, button captions, an optional countdown and
 * check box, and whether it can be canceled or shown once.
 */
using ReactiveUI;

namespace ZalvoMex.Models {
    public class DialogContent {
        private string _globalTitle;
        private string _labelTitle;
        private string _title;
        private string _content;
        private string _closeContent;
        private DialogCountdown _countdown;
        
        private DialogCheckBox _dialogCheckBox;
        private bool _isCancelable;
        private string _okContent;
        private string _cancelContent;
        private bool _buildChangeEnabled;
        private bool _isShowMessageOnlyOnce;
    }
}
