/*
 * Code-behind for the game content view, whose constructor only builds the markup tree.
 */
using AutoMapper;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using Formula.Data.Game;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Attributes;
using ZalvoMex.Events;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Styles;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GameContentView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameContentView
    {
        public GameContentView()
        {
            // Named elements from the markup stay null until InitializeComponent has run.
            InitializeComponent();
        }
    }
}
