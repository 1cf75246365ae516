/*
 * Checks that CredentialsViewModel requires all three account fields, and that edits made through
 * several view models sharing one CommonDataProvider are kept by a single SaveData.
 */
using System.Linq;
using GarnovoCommon.Model;
using GarnovoCommon.Model.Exceptions;
using GarnovoCommon.ViewModel;
using GarnovoConfiguration.ViewModel;
using Tests.Helpers;
using Xunit;

namespace Tests.GarnovoConfiguration
{
    /// <summary>
    /// The save that MainViewModel.ExecuteSave runs: the account is checked at the service, then
    /// SaveData stores the edited settings.
    /// </summary>
    public class ConfigurationSaveTests
    {
        [Fact]
        public void CredentialsAreRequiredAndWrittenIntoTheConfig()
        {
            var provider = new CommonDataProvider(new InMemoryGarnovoContext());
            var credentials = new CredentialsViewModel(provider);

            // A fresh context has no config row, so every credential starts empty and validation
            // fails.
            Assert.False(credentials.Validator.ValidateAll().IsValid);
            Assert.Equal("Klucz Api jest wymagany!", credentials["ApiKey"]);

            credentials.Login = "firma";
            credentials.Password = "tajne";
            credentials.ApiKey = "KLUCZ";
            Assert.True(credentials.Validator.ValidateAll().IsValid);
            Assert.Equal("KLUCZ", provider.Config.ApiKey);
        }

        [Fact]
        public void AKnownAccountIsSavedWithTheEditedSettingsAndARefusedOneIsNot()
        {
            ServiceStandIn.EnsureStarted();
            var context = InMemoryGarnovoContext.WithConfig();
            var provider = new CommonDataProvider(context);
            var credentials = new CredentialsViewModel(provider);
            var sender = new AddressViewModel(provider);
            var parcels = new ParcelsViewModel(provider);
            var options = new DeliveryOptionsViewModel(provider);

            sender.City = "Gdańsk";
            parcels.SelectedParcel = parcels.Parcels[0];
            // The weight is written into the first parcel, and that parcel's row holds 1.5 after
            // saving.
            parcels.ParcelWeight = 1.5m;
            options.BankAccountNumber = "99 8888";

            // The account seeded by WithConfig is accepted. Then one SaveChanges stores the city,
            // bank account and weight edited above.
            new LoginDataProvider(provider).ValidateLoginCredentials();
            provider.SaveData();

            Assert.Equal(1, context.SaveCount);
            Assert.Equal("Gdańsk", context.GarnovoConfig.Single().SenderCity);
            Assert.Equal("99 8888", context.GarnovoConfig.Single().BankAccountNumber);
            Assert.Equal(1.5m, context.GarnovoPredefinedParcels.First().Weight);

            // The credentials view model writes the password into the shared Config, so the next
            // check sends the new one and the service refuses it.
            credentials.Password = "zle-haslo";
            Assert.Throws<GarnovoServiceError>(() => new LoginDataProvider(provider).ValidateLoginCredentials());
        }
    }
}
