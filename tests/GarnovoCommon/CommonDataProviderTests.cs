/*
 * Checks CommonDataProvider, which turns the single GarnovoConfig row into Config, a sender
 * Address with one contact, and the predefined parcels, and writes edits back through SaveData.
 * Also checks ClientDataProvider and LoginDataProvider against ServiceStandIn, and the number
 * helpers in Utilities.
 */
using System.Linq;
using AldeNia;
using GarnovoCommon.Model;
using GarnovoCommon.Model.Exceptions;
using Tests.Helpers;
using Xunit;

namespace Tests.GarnovoCommon
{
    public class CommonDataProviderTests
    {
        [Fact]
        public void ReadsTheConfigAndTheSenderAndSavesTheEditsBack()
        {
            var context = InMemoryGarnovoContext.WithConfig();
            var provider = new CommonDataProvider(context);

            Assert.Equal(ServiceStandIn.Login, provider.Config.Login);
            Assert.Equal("Polna", provider.Address.Street);
            Assert.Equal("600100200", provider.Address.Contacts.Single().PhoneNumber);
            Assert.Equal(2, provider.PredefinedParcels.Count);

            // The edits go to the provider's Address, its first contact and Config. SaveData
            // copies them into the row's sender and payment fields with one SaveChanges call.
            provider.Address.City = "Kraków";
            provider.Address.Contacts[0].Email = "jan@sklep.pl";
            provider.Config.PaymentType = "ONLINE";
            provider.SaveData();

            var saved = context.GarnovoConfig.Single();
            Assert.Equal("Kraków", saved.SenderCity);
            Assert.Equal("jan@sklep.pl", saved.SenderContactEmail);
            Assert.Equal("ONLINE", saved.PaymentType);
            Assert.Equal(1, context.SaveCount);
        }

        [Fact]
        public void AddsANewConfigRowWhenTheTableIsEmpty()
        {
            var context = new InMemoryGarnovoContext();
            var provider = new CommonDataProvider(context);

            provider.Config.Login = "nowy";
            provider.Address.Name = "Nowa firma";
            provider.SaveData();
            // The second SaveData must not add another row, or Single would throw.
            provider.SaveData();

            var saved = context.GarnovoConfig.Single();
            Assert.Equal("nowy", saved.Login);
            Assert.Equal("Nowa firma", saved.SenderName);
        }

        [Fact]
        public void ClientAndLoginProvidersAskTheServiceForTheAccount()
        {
            ServiceStandIn.EnsureStarted();
            var provider = new CommonDataProvider(InMemoryGarnovoContext.WithConfig());

            Assert.Equal(ServiceStandIn.ClientId, new ClientDataProvider(provider).ClientId);
            new LoginDataProvider(provider).ValidateLoginCredentials();

            provider.Config.ApiKey = "ZLY-KLUCZ";
            var error = Assert.Throws<GarnovoServiceError>(() => new LoginDataProvider(provider).ValidateLoginCredentials());
            Assert.Equal("Nieprawidłowy login, hasło lub klucz API.", error.Message);
            // The client id is read inside the lambda, so reading the property is what throws.
            Assert.Throws<GarnovoServiceError>(() => new ClientDataProvider(provider).ClientId);
        }

        [Fact]
        public void UtilitiesReadNumbersWithACommaOrAPoint()
        {
            // Only digits are kept, and null gives an empty string.
            Assert.Equal("00950", Utilities.GetOnlyNumbers("00-950"));
            Assert.Equal("", Utilities.GetOnlyNumbers(null));
            // Comma and point both work as the separator, surrounding spaces are ignored, and an
            // empty string gives 0.
            Assert.Equal(2.5m, "2,5".ConvertToDecimal());
            Assert.Equal(2.5m, " 2.5 ".ConvertToDecimal());
            Assert.Equal(0m, "".ConvertToDecimal());
            Assert.Equal(0.5m, 0.5f.ConvertToDecimal());
        }
    }
}
