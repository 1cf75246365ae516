/*
 * Checks two static helpers of ExceptionMessanger: joining messages down an inner-exception chain,
 * and writing an exception to a text file in a shared static directory, which the second test
 * swaps and then restores.
 */
using System;
using System.IO;
using SELBELIO;
using Xunit;

namespace Tests.SELBELIO
{
    public class ExceptionMessangerTests
    {
        [Fact]
        public void JoinsTheMessagesOfFourLevelsAtMost()
        {
            // The chain nests five levels, A outermost and E innermost, but the expected text
            // stops at D, which shows the four-level limit.
            var exception = new Exception("A", new Exception("B", new Exception("C", new Exception("D", new Exception("E")))));

            Assert.Equal(string.Join(Environment.NewLine, "A", "B", "C", "D"), ExceptionMessanger.GetExceptionMessage(exception));
            Assert.Equal("Nie można zidentyfikować błędu.", ExceptionMessanger.GetExceptionMessage(null));
        }

        [Fact]
        public void SaveExceptionWritesTheExceptionToAFile()
        {
            // A new folder named by a GUID means Assert.Single sees only the file this test
            // writes.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            string previous = ExceptionMessanger.ExceptionsDirectory;
            try
            {
                ExceptionMessanger.ExceptionsDirectory = directory;

                Assert.True(ExceptionMessanger.SaveException(new InvalidOperationException("zapisany błąd")));
                Assert.False(ExceptionMessanger.SaveException(null));

                string file = Assert.Single(Directory.GetFiles(directory, "Exception *.txt"));
                Assert.Contains("zapisany błąd", File.ReadAllText(file));
            }
            finally
            {
                // Restoring the static directory in finally stops later tests from writing into
                // the deleted folder.
                ExceptionMessanger.ExceptionsDirectory = previous;
                if (Directory.Exists(directory)) Directory.Delete(directory, true);
            }
        }
    }
}
