/*
 * Checks MessageViewModel with a fake view that counts close calls: each dialog type maps to its
 * caption, message, icon path and whether Cancel is offered, and the OK and Cancel commands set
 * Result and close the view.
 */
using SELBELIO.MessageDialog;
using SELBELIO.MVVM;
using Xunit;

namespace Tests.SELBELIO
{
    public class MessageViewModelTests
    {
        private class FakeMessageView : IMessageView
        {
            /// <summary>
            /// Counting closes lets the test confirm that each command closes the view once.
            /// </summary>
            public int Closed;
            public void CloseMessageBox() { Closed++; }
        }

        [Theory]
        [InlineData(DialogType.Ok, @"Images\Information.png", false)]
        [InlineData(DialogType.Error, @"Images\Error.png", false)]
        [InlineData(DialogType.Warning, @"Images\Exclamation.png", false)]
        [InlineData(DialogType.OkCancel, @"Images\Question.png", true)]
        public void LaysOutEachDialogType(DialogType type, string image, bool offersCancel)
        {
            var viewModel = new MessageViewModel(type, "Tytuł", "Treść", new FakeMessageView());

            Assert.Equal("Tytuł", viewModel.Caption);
            Assert.Equal("Treść", viewModel.Message);
            Assert.Equal(image, viewModel.ImageSource);
            Assert.Equal(offersCancel, viewModel.IsCancelOption);
        }

        [Fact]
        public void OkAndCancelSetTheResultAndCloseTheView()
        {
            var view = new FakeMessageView();
            // Confirmation is not covered by the theory above; only the commands matter here, so
            // the view model gets empty texts.
            var viewModel = new MessageViewModel(DialogType.Confirmation, "", "", view);

            viewModel.OK.Execute(null);
            Assert.True(viewModel.Result);
            viewModel.Cancel.Execute(null);
            Assert.False(viewModel.Result);
            Assert.Equal(2, view.Closed);
        }
    }
}
