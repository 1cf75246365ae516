/*
 * Swaps the name, address and contact fields of two address view models in place. It uses a
 * three-step exchange: the recipient's values are saved into a temporary holder, the sender's
 * values overwrite the recipient, then the saved values overwrite the sender. Both view models are
 * changed and nothing is returned.
 */
namespace Garnovo.ViewModel
{
    using GarnovoCommon.ViewModel;

    internal static class RecipientSenderSwitcher
    {
        /// <summary>
        /// Neither argument is checked. A null recipient throws NullReferenceException at the first
        /// read, and a null sender throws at the first read of the second block, so nothing has
        /// been written to either side when it fails.
        /// </summary>
        public static void SwitchRecipientWithSender(AddressViewModel senderViewModel, AddressViewModel recipientViewModel)
        {
            // The holder keeps the recipient's values because the next block overwrites them.
            // Without it both sides would end up with the sender's data.
            var senderData = new SwitcherTempData();

            senderData.Name = recipientViewModel.Name;
            senderData.Street = recipientViewModel.Street;
            senderData.HouseNumber = recipientViewModel.HouseNumber;
            senderData.Apartment = recipientViewModel.ApartmentNumber;
            senderData.ZipCode = recipientViewModel.ZipCode;
            senderData.City = recipientViewModel.City;
            senderData.SelectedCountry = recipientViewModel.SelectedCountry;
            // Contacts is copied before SelectedContact in every pass, so the selection always
            // arrives after the list it was chosen from.
            senderData.Contacts = recipientViewModel.Contacts;
            senderData.SelectedContact = recipientViewModel.SelectedContact;
            senderData.ContactName = recipientViewModel.ContactName;
            senderData.ContactPhoneNumber = recipientViewModel.ContactPhoneNumber;
            senderData.ContactEmail = recipientViewModel.ContactEmail;

            // The sender's values now overwrite the recipient. The sender itself stays untouched
            // until the last block.
            recipientViewModel.Name = senderViewModel.Name;
            recipientViewModel.Street = senderViewModel.Street;
            recipientViewModel.HouseNumber = senderViewModel.HouseNumber;
            recipientViewModel.ApartmentNumber = senderViewModel.ApartmentNumber;
            recipientViewModel.ZipCode = senderViewModel.ZipCode;
            recipientViewModel.City = senderViewModel.City;
            recipientViewModel.SelectedCountry = senderViewModel.SelectedCountry;
            recipientViewModel.Contacts = senderViewModel.Contacts;
            recipientViewModel.SelectedContact = senderViewModel.SelectedContact;
            recipientViewModel.ContactName = senderViewModel.ContactName;
            recipientViewModel.ContactEmail = senderViewModel.ContactEmail;
            recipientViewModel.ContactPhoneNumber = senderViewModel.ContactPhoneNumber;

            // Restores the saved recipient values onto the sender to complete the swap. For
            // example, sender Name "A" and recipient Name "B" give temp "B", then recipient "A",
            // then sender "B".
            senderViewModel.Name = senderData.Name;
            senderViewModel.Street = senderData.Street;
            senderViewModel.HouseNumber = senderData.HouseNumber;
            senderViewModel.ApartmentNumber = senderData.Apartment;
            senderViewModel.ZipCode = senderData.ZipCode;
            senderViewModel.City = senderData.City;
            senderViewModel.SelectedCountry = senderData.SelectedCountry;
            senderViewModel.Contacts = senderData.Contacts;
            senderViewModel.SelectedContact = senderData.SelectedContact;
            senderViewModel.ContactName = senderData.ContactName;
            senderViewModel.ContactPhoneNumber = senderData.ContactPhoneNumber;
            senderViewModel.ContactEmail = senderData.ContactEmail;
        }
    }
}
