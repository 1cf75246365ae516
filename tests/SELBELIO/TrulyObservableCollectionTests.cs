/*
 * Checks that TrulyObservableCollection raises ItemChanged only for items it currently holds, by
 * recording each changed item through adding, removing, re-adding and clearing.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using SELBELIO;
using Xunit;

namespace Tests.SELBELIO
{
    public class TrulyObservableCollectionTests
    {
        private class Item : ObservableObject
        {
            private string _name;
            public string Name { get { return _name; } set { Set(ref _name, value); } }
        }

        [Fact]
        public void RaisesItemChangedForItemsItHoldsOnly()
        {
            var collection = new TrulyObservableCollection<Item>();
            var item = new Item();
            var changed = new List<object>();
            collection.ItemChanged += (sender, args) => changed.Add(args.ChangedItem);
            collection.Add(item);

            item.Name = "a";
            collection.Remove(item);
            item.Name = "b";
            var cleared = new Item();
            collection.Add(cleared);
            collection.Clear();
            cleared.Name = "c";

            // Only the first rename counts: Remove and Clear both stop the collection listening,
            // so the names b and c add nothing.
            Assert.Equal(new object[] { item }, changed);
        }
    }
}
