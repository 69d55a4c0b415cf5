using System.ComponentModel;
using Formula.Utilities;
using Formula.View.Core;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The view side's parts that touch no WPF type: the commands of the view models.
    /// </summary>
    public class UiTests
    {
        private class Owner : INotifyPropertyChanged
        {
            public bool IsResolved { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public void Raise(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        [Fact]
        public void CommandRunsOnlyWhileItCanExecute()
        {
            var changed = false;
            var saved = 0;
            var command = CommandFactory.Create(ct => { saved++; }, () => changed, new CallerInfo(nameof(UiTests)));
            Assert.False(command.CanExecute(null));
            changed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, saved);

            object received = null;
            CommandFactory.Create(param => received = param as string).Execute("id");
            Assert.Equal("id", received);
        }

        [Fact]
        public void CommandAsksAgainWhenAnObservedPropertyChanges()
        {
            var owner = new Owner();
            var raised = 0;
            var command = new DelegateCommand(() => { }, () => owner.IsResolved == false).ObservesProperty(owner, () => owner.IsResolved == false);
            command.CanExecuteChanged += (s, e) => raised++;

            owner.Raise("Other");
            owner.IsResolved = true;
            owner.Raise(nameof(Owner.IsResolved));

            Assert.Equal(1, raised);
            Assert.False(command.CanExecute(null));
        }
    }
}
