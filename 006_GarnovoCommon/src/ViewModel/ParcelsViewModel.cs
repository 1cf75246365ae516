/*
 * Keeps the parcel form's state: the predefined parcels, the one selected, its weight and three
 * sizes, and a count picked from a list of strings. Selecting a parcel copies its four values into
 * the size properties. Each size setter stores its value, writes it back into the selected parcel
 * object, raises the change and then runs only its own above-zero rule. The constructor adds the
 * rules before the first selection, so that first fill is already validated.
 */
using System.Collections.Generic;
using System.Linq;
using AldeNia;
using GarnovoCommon.Lists;
using GarnovoCommon.Model;
using MvvmValidation;
using SELBELIO.MVVM;

namespace GarnovoCommon.ViewModel
{
    /// <summary>
    /// Paczka: wybrana z predefiniowanych, jej waga, wymiary i liczba. The first parcel is chosen
    /// at the start; choosing a parcel fills the sizes; an edited size is written into the chosen parcel, so the configuration's
    /// SaveData keeps it.
    /// </summary>
    public class ParcelsViewModel : BaseValidatableViewModel
    {
        #region Fields

        private GarnovoPredefinedParcels _selectedParcel;
        private decimal _parcelWeight;
        private decimal _parcelLenght;
        private decimal _parcelWidth;
        private decimal _parcelHeight;
        /// <summary>
        /// Starts as "1"; nothing here validates it or ties it to the selected parcel.
        /// </summary>
        private string _selectedParcelNumber = "1";

        #endregion

        #region Constructors

        public ParcelsViewModel(CommonDataProvider commonDataProvider)
        {
            Parcels = commonDataProvider.PredefinedParcels;
            ParcelNumbers = PredefinedLists.GetParcelNumbers();
            ConfigureValidationRules();
            // An empty list gives null: the setter then fills nothing, so all four sizes stay 0
            // and no rule runs until one of them is set.
            SelectedParcel = Parcels.FirstOrDefault();
        }

        private void ConfigureValidationRules()
        {
            Validator.AddRule(() => ParcelWeight, () => RuleResult.Assert(ParcelWeight > 0, "Waga musi być większa od zera!"));
            Validator.AddRule(() => ParcelLenght, () => RuleResult.Assert(ParcelLenght > 0, "Długość musi być większa od zera!"));
            Validator.AddRule(() => ParcelWidth, () => RuleResult.Assert(ParcelWidth > 0, "Szerokość musi być większa od zera!"));
            Validator.AddRule(() => ParcelHeight, () => RuleResult.Assert(ParcelHeight > 0, "Wysokość musi być większa od zera!"));
        }

        #endregion

        #region Properties

        public List<GarnovoPredefinedParcels> Parcels { get; private set; }

        public List<string> ParcelNumbers { get; private set; }

        public GarnovoPredefinedParcels SelectedParcel
        {
            get { return _selectedParcel; }
            set
            {
                // Stored before the sizes are set, so their setters write back into the newly
                // chosen parcel rather than the previous one; null leaves the last sizes as they
                // were.
                _selectedParcel = value;
                RaisePropertyChanged("SelectedParcel");
                if (value != null)
                {
                    // A missing value becomes 0 and is written back into the parcel as 0, so it
                    // fails its rule: Height null gives ParcelHeight 0, the parcel's Height 0 and
                    // the height message.
                    ParcelWeight = value.Weight ?? 0;
                    ParcelLenght = value.Length ?? 0;
                    ParcelWidth = value.Width ?? 0;
                    ParcelHeight = value.Height ?? 0;
                }
            }
        }

        public decimal ParcelWeight
        {
            get { return _parcelWeight; }
            set
            {
                _parcelWeight = value;
                // Changes the selected object itself, so the edit stays with that parcel and
                // appears again when it is reselected; with nothing selected only the field
                // changes.
                if (SelectedParcel != null) { SelectedParcel.Weight = value; }
                RaisePropertyChanged("ParcelWeight");
                Validator.Validate(() => ParcelWeight);
            }
        }

        public decimal ParcelLenght
        {
            get { return _parcelLenght; }
            set
            {
                _parcelLenght = value;
                if (SelectedParcel != null) { SelectedParcel.Length = value; }
                RaisePropertyChanged("ParcelLenght");
                Validator.Validate(() => ParcelLenght);
            }
        }

        public decimal ParcelWidth
        {
            get { return _parcelWidth; }
            set
            {
                _parcelWidth = value;
                if (SelectedParcel != null) { SelectedParcel.Width = value; }
                RaisePropertyChanged("ParcelWidth");
                Validator.Validate(() => ParcelWidth);
            }
        }

        public decimal ParcelHeight
        {
            get { return _parcelHeight; }
            set
            {
                _parcelHeight = value;
                if (SelectedParcel != null) { SelectedParcel.Height = value; }
                RaisePropertyChanged("ParcelHeight");
                Validator.Validate(() => ParcelHeight);
            }
        }

        public string SelectedParcelNumber
        {
            get { return _selectedParcelNumber; }
            set
            {
                _selectedParcelNumber = value;
                RaisePropertyChanged("SelectedParcelNumber");
            }
        }

        #endregion
    }
}
