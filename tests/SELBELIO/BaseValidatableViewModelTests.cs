/*
 * Checks a required rule on a small form: a whitespace-only name fails Validate, shows its message
 * through the indexer and Error, and raises notifications, and a real name then clears it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SELBELIO.MVVM;
using Xunit;

namespace Tests.SELBELIO
{
    public class BaseValidatableViewModelTests
    {
        private class Form : BaseValidatableViewModel
        {
            public string Name { get; set; }
            public Form() { Validator.AddRequiredRule(() => Name, "Podaj nazwę!"); }
        }

        [Fact]
        public async Task AFailedRequiredRuleShowsThroughTheIndexerAndRaisesItsPropertyAndTheIndexer()
        {
            var form = new Form { Name = " " };
            var raised = new List<string>();
            form.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);

            var result = await form.Validate();

            Assert.False(result.IsValid);
            Assert.Equal("Podaj nazwę!", form["Name"]);
            Assert.Equal("Podaj nazwę!", form.Error);
            Assert.Contains("Name", raised);
            // Item[] is the property name that refreshes indexer bindings, so views re-read
            // form["Name"].
            Assert.Contains("Item[]", raised);

            form.Name = "Jan";
            Assert.True((await form.Validate()).IsValid);
            Assert.Equal("", form["Name"]);
        }
    }
}
