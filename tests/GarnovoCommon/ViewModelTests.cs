/*
 * Checks the view models that edit an address, the delivery options and the parcels. Each takes
 * its provider in the constructor and writes every edit straight into the provider's objects, with
 * no separate save step. Each exposes a Validator, and an indexer that returns the error text for
 * a property name. AddressProvider only holds an Address, and RecipientSenderSwitcher exchanges
 * the contact data of two address view models.
 */
using System.Collections.Generic;
using Garnovo.ViewModel;
using GarnovoCommon.Model;
using GarnovoCommon.ViewModel;
using Tests.Helpers;
using Xunit;

namespace Tests.GarnovoCommon
{
    public class ViewModelTests
    {
        private class AddressProvider : IAddressProvider
        {
            public Address Address { get; set; }
        }

        [Fact]
        public void AddressViewModelWritesThroughToItsProviderAndReportsRequiredFields()
        {
            var provider = new AddressProvider { Address = new Address { Country = "DE " } };
            var viewModel = new AddressViewModel(provider);

            // The country code carries a trailing space and is still matched to its display entry.
            // The address stays invalid until the required fields are filled.
            Assert.Equal("Niemcy", viewModel.SelectedCountry.Value);
            var result = viewModel.Validator.ValidateAll();
            Assert.False(result.IsValid);
            Assert.Equal("Ulica jest wymagana!", viewModel["Street"]);

            viewModel.Name = "Odbiorca";
            viewModel.Street = "Długa";
            viewModel.HouseNumber = "12";
            viewModel.ZipCode = "31-100";
            viewModel.City = "Kraków";
            viewModel.ContactPhoneNumber = "500600700";
            // The key of the selected pair, not its display value, ends up in Address.Country.
            viewModel.SelectedCountry = new KeyValuePair<string, string>("PL", "Polska");

            Assert.True(viewModel.Validator.ValidateAll().IsValid);
            Assert.Equal("31-100", provider.Address.ZipCode);
            Assert.Equal("PL", provider.Address.Country);
            // The phone lands in the first contact, although the address was created without
            // contacts.
            Assert.Equal("500600700", provider.Address.Contacts[0].PhoneNumber);
        }

        [Fact]
        public void AContactChosenFromTheListBringsItsOwnDataAndTheSwitchKeepsBothContacts()
        {
            var first = new ContactPerson { Name = "Jan Kowalski", PhoneNumber = "600700800", Email = "jan@firma.pl" };
            var second = new ContactPerson { Name = "Anna Nowak", PhoneNumber = "12 300 40 50", Email = "anna@firma.pl" };
            var recipient = new AddressViewModel(new AddressProvider { Address = new Address { Contacts = new List<ContactPerson> { first, second } } });
            var sender = new AddressViewModel(new AddressProvider { Address = new Address() });
            sender.ContactName = "Nadawca";

            // Choosing a contact copies its name, phone and email into the view model's contact
            // fields.
            recipient.SelectedContact = second;
            Assert.Equal("Anna Nowak", recipient.ContactName);
            Assert.Equal("12 300 40 50", recipient.ContactPhoneNumber);
            Assert.Equal("anna@firma.pl", recipient.ContactEmail);

            RecipientSenderSwitcher.SwitchRecipientWithSender(sender, recipient);
            Assert.Equal("Nadawca", recipient.ContactName);
            Assert.Equal("Anna Nowak", sender.ContactName);
            Assert.Equal("12 300 40 50", sender.ContactPhoneNumber);
            // The switch exchanges contact data between the two view models, and the first contact
            // in the recipient's list keeps its own name.
            Assert.Equal("Jan Kowalski", first.Name);
        }

        [Fact]
        public void DeliveryOptionsRequireAnAmountOnlyWhileItsOptionIsOn()
        {
            var provider = new CommonDataProvider(InMemoryGarnovoContext.WithConfig());
            var viewModel = new DeliveryOptionsViewModel(provider);

            Assert.True(viewModel.Validator.ValidateAll().IsValid);
            // The config's payment code selects the matching display entry. With every option off,
            // nothing is required.
            Assert.Equal("Przelew", viewModel.SelectedPayment.Value);

            viewModel.IsCollectOnDelivery = true;
            // A single space counts as a missing account number.
            viewModel.BankAccountNumber = " ";
            viewModel.IsInsurance = true;
            viewModel.IsDeclaredValue = true;
            Assert.Equal("Podaj kwotę pobrania!", viewModel["CollectOnDeliveryAmount"]);
            Assert.Equal("Numer konta do zwrotu pobrania jest wymagany!", viewModel["BankAccountNumber"]);
            Assert.Equal("Podaj kwotę ubezpieczenia!", viewModel["InsuranceAmount"]);
            Assert.Equal("Podaj wartość deklarowaną!", viewModel["DeclaredValueAmount"]);

            viewModel.CollectOnDeliveryAmount = 120m;
            viewModel.BankAccountNumber = "11 2222";
            viewModel.InsuranceAmount = 500m;
            // Turning declared value off drops its requirement, so the form is valid without that
            // amount.
            viewModel.IsDeclaredValue = false;
            Assert.True(viewModel.Validator.ValidateAll().IsValid);
            Assert.Equal("11 2222", provider.Config.BankAccountNumber);
        }

        [Fact]
        public void ParcelsViewModelFillsTheSizesFromTheChosenParcelAndKeepsEditsInIt()
        {
            var provider = new CommonDataProvider(InMemoryGarnovoContext.WithConfig());
            var viewModel = new ParcelsViewModel(provider);

            // Before any choice, the weight is the first predefined parcel's, 0.5.
            Assert.Equal(0.5m, viewModel.ParcelWeight);

            viewModel.SelectedParcel = viewModel.Parcels[1];
            Assert.Equal(5m, viewModel.ParcelWeight);
            Assert.Equal(40m, viewModel.ParcelLenght);
            Assert.Equal(30m, viewModel.ParcelWidth);
            Assert.Equal(20m, viewModel.ParcelHeight);
            Assert.True(viewModel.Validator.ValidateAll().IsValid);

            viewModel.ParcelWeight = 0;
            Assert.Equal("Waga musi być większa od zera!", viewModel["ParcelWeight"]);
            // The edit reaches the selected parcel object in the provider, so a zero weight is
            // both reported and stored.
            Assert.Equal(0m, provider.PredefinedParcels[1].Weight);
        }
    }
}
