/*
 * Checks that a ControlCollection raises its own PropertyChanged when a field it holds changes,
 * and stops once that field is removed or the collection is cleared.
 */
using System.Collections.Generic;
using Xunit;

namespace ObteBex.Tools.ControlCanvas.Tests
{
    public class ControlCollectionTests
    {
        [Fact]
        public void RaisesHeldFieldChangesUntilRemovedOrCleared()
        {
            var removed = new ControlViewModel();
            var cleared = new ControlViewModel();
            var controls = new ControlCollection { removed, cleared };
            var names = new List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)controls).PropertyChanged +=
                (sender, e) => names.Add(e.PropertyName);

            removed.Prompt = "Name:";
            Assert.Contains("Prompt", names);

            // Remove covers one field and Clear the other, so each way of letting a field go is
            // tested on its own.
            controls.Remove(removed);
            controls.Clear();
            names.Clear();
            removed.Prompt = "Other:";
            cleared.Prompt = "Other:";

            Assert.Empty(names);
        }
    }
}
