/*
 * Declares the state of a RichTextBox behaviour that shows a TermsInfo document. This covers the
 * TermsInfo attached property with its change callback, a static list of quarantined FlowDocuments
 * shared by all instances, and the RTF header text. It also holds a log handler, a
 * document-available handler, and a subscription and a flag for layout failure.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models.EventArgs;
using ZalvoMex.Models.Cyletix.TermsInfo;
using ZalvoMex.Resources.Messages;
using ZalvoMex.Services;
using Splat;

namespace ZalvoMex.Behaviours
{
    public partial class DocumentBehavior : Behavior<RichTextBox>
    {
        private const string RtfHeader = @"{\rtf";
        private static readonly List<FlowDocument> _quarantinedDocuments = new List<FlowDocument>();
        private EventHandler _documentAvailableHandler;
        public static readonly DependencyProperty TermsInfoProperty = DependencyProperty.RegisterAttached("TermsInfo", typeof(TermsInfo), typeof(DocumentBehavior), new PropertyMetadata(null, TermsInfoChanged));
        private ILogHandler _logHandler;
        private IDisposable _layoutFailureSubscription;
        private bool _isHiddenByLayoutFailure;
    }
}
