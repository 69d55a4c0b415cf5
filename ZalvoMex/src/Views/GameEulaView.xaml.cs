using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZalvoMex.Models;
using Formula.View.Core;
using ZalvoMex.Views.Bases;
using ReactiveUI;
using System.Windows.Markup;
using System.Reactive.Disposables;
using Formula.Lottie;
using Formula.Data.Game;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GameEulaView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameEulaView : GameEulaViewBase
    {
        /// <summary>
        /// Each terms document is shown from its file (RTF) once the view model has it, on the window's thread.
        /// </summary>
        public GameEulaView()
        {
            InitializeComponent();
            this.WhenActivated(d =>
            {
                this.WhenAnyValue(x => x.ViewModel.TermsInfo).Subscribe(x => Dispatcher.Invoke(() => ShowDocument(EulaRichTextBox, x))).DisposeWith(d);
                this.WhenAnyValue(x => x.ViewModel.SecondTermsInfo).Subscribe(x => Dispatcher.Invoke(() => ShowDocument(SecondEulaRichTextBox, x))).DisposeWith(d);
            });
        }

        private static void ShowDocument(RichTextBox richTextBox, TermsInfo termsInfo)
        {
            richTextBox.Document = new FlowDocument();
            if (termsInfo == null)
                return;
            using (var stream = File.OpenRead(termsInfo.DocumentPath))
                new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd).Load(stream, DataFormats.Rtf);
        }
    }
}
