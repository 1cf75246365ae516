/*
 * Holds one addon option read from JSON. Its IsSelected flag notifies bound views whenever it
 * changes.
 */
using System.ComponentModel;

namespace Garnovo.Model
{
    public class AddonData : INotifyPropertyChanged
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string Kategoria { get; set; }
        public float Cena { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Raised on every assignment, even when the value is unchanged.
                RaisePropertyChanged(_isSelectedPropertyName);
            }
        }

        public bool IsEnabled
        {
            get
            {
                // Addons in categories "PPF" and "NST" are shown but cannot be toggled. Any other
                // category, including null, is enabled.
                if(Kategoria == "PPF" || Kategoria == "NST")
                    return false;

                return true;
            }
        }

        public string FullDescription
        {
            get
            {
                // For example, Nazwa "A" with Cena 5 gives "A: +5 PLN". Cena 0 gives "A: 0 PLN"
                // with no plus sign.
                return Cena == 0.0F ? Nazwa + ": " + Cena + " PLN" : Nazwa + ": +" + Cena + " PLN";
            }
        }

        private const string _isSelectedPropertyName = "IsSelected";
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
