/*
 * Turns the order forms a user filled in into two outputs: OrdersData, whose string-valued Order
 * records feed the send path, and an ObservableCollection of GarnovoOrdersInfo records for
 * display. Both methods walk the same view models in input order and apply the same
 * collect-on-delivery, declared value, insurance and content rules, so a change to one rule
 * usually belongs in both. The send form uses the Key of the payment and country selections and
 * keeps address parts separate. The display form uses their Value and joins each address into one
 * line.
 */
using Garnovo.ViewModel;
using AldeNia;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Garnovo.Model
{
    static class OrderViewModelParser
    {
        /// <summary>
        /// Builds one Order per view model, then sets ApiKey, Login and Password once on the
        /// wrapper from config. Nested view models and SelectedProduct are read without null
        /// checks, and a null sequence throws at the foreach. An empty sequence gives an empty
        /// Orders list that still carries the credentials.
        /// </summary>
        public static OrdersData ParseToOrdersData(IEnumerable<OrderViewModel> viewModelsToParse, GarnovoConfig config)
        {
            var ordersToParse = new OrdersData();
            ordersToParse.Orders = new List<Order>();

            foreach (var viewModel in viewModelsToParse)
            {
                var order = new Order();
                // Created even when nothing is selected, so XmlCreator can enumerate AddonsSymbol
                // without a null check.
                order.AddonsSymbol = new List<string>();

                // Collect-on-delivery fields are filled only when the flag is set. Otherwise both
                // become empty strings, even if an amount or account was typed earlier.
                if (viewModel.DeliveryOptionsViewModel.IsCollectOnDelivery)
                {
                    order.CodAccount = viewModel.DeliveryOptionsViewModel.BankAccountNumber;
                    order.CodAmount = viewModel.DeliveryOptionsViewModel.CollectOnDeliveryAmount.ToString();
                }
                else
                {
                    order.CodAccount = string.Empty;
                    order.CodAmount = string.Empty;
                }

                order.Comments = viewModel.Comments;
                // A choice other than "Inne" is sent as it is; with "Inne" the free-text Content
                // is used instead. The comparison is exact and case-sensitive.
                order.Content = viewModel.SelectedParcelContent != "Inne" ? viewModel.SelectedParcelContent : viewModel.Content;
                // Declared value and insurance follow the COD pattern: the amount is sent only
                // when its flag is set, else an empty string.
                order.DeclaredValue = viewModel.DeliveryOptionsViewModel.IsDeclaredValue ? viewModel.DeliveryOptionsViewModel.DeclaredValueAmount.ToString() : string.Empty;
                order.Height = viewModel.ParcelsViewModel.ParcelHeight.ToString();
                order.Weight = viewModel.ParcelsViewModel.ParcelWeight.ToString();
                order.Width = viewModel.ParcelsViewModel.ParcelWidth.ToString();
                order.Length = viewModel.ParcelsViewModel.ParcelLenght.ToString();
                order.InsuranceAmount = viewModel.DeliveryOptionsViewModel.IsInsurance ? viewModel.DeliveryOptionsViewModel.InsuranceAmount.ToString() : string.Empty;
                order.NumberOfParcels = viewModel.ParcelsViewModel.SelectedParcelNumber;
                order.PaymentType = viewModel.DeliveryOptionsViewModel.SelectedPayment.Key;
                order.ReceiverApartmentNumber = viewModel.RecipientAddressViewModel.ApartmentNumber;
                order.ReceiverCity = viewModel.RecipientAddressViewModel.City;
                order.ReceiverContactPerson = viewModel.RecipientAddressViewModel.ContactName;
                order.ReceiverCountry = viewModel.RecipientAddressViewModel.SelectedCountry.Key;
                order.ReceiverEmail = viewModel.RecipientAddressViewModel.ContactEmail;
                order.ReceiverHouseNumber = viewModel.RecipientAddressViewModel.HouseNumber;
                order.ReceiverName = viewModel.RecipientAddressViewModel.Name;
                order.ReceiverPhone = viewModel.RecipientAddressViewModel.ContactPhoneNumber;
                order.ReceiverPostalCode = viewModel.RecipientAddressViewModel.ZipCode;
                order.ReceiverStreet = viewModel.RecipientAddressViewModel.Street;
                order.SenderApartmentNumber = viewModel.SenderAddressViewModel.ApartmentNumber;
                order.SenderCity = viewModel.SenderAddressViewModel.City;
                order.SenderContactPerson = viewModel.SenderAddressViewModel.ContactName;
                order.SenderCountry = viewModel.SenderAddressViewModel.SelectedCountry.Key;
                order.SenderEmail = viewModel.SenderAddressViewModel.ContactEmail;
                order.SenderHouseNumber = viewModel.SenderAddressViewModel.HouseNumber;
                order.SenderName = viewModel.SenderAddressViewModel.Name;
                order.SenderPhone = viewModel.SenderAddressViewModel.ContactPhoneNumber;
                order.SenderPostalCode = viewModel.SenderAddressViewModel.ZipCode;
                order.SenderStreet = viewModel.SenderAddressViewModel.Street;
                // ToShortDateString uses the current culture's short date pattern, so the sent
                // text depends on regional settings.
                order.SentDate = viewModel.SentDate.ToShortDateString();
                order.ProductSymbol = viewModel.SelectedProduct.Symbol;

                // Only addons with IsSelected contribute their Symbol, in collection order. A null
                // Addons leaves the list empty.
                if (viewModel.Addons != null)
                {
                    foreach (var addon in viewModel.Addons)
                    {
                        if (addon.IsSelected)
                        {
                            order.AddonsSymbol.Add(addon.Symbol);
                        }
                    }
                }

                ordersToParse.Orders.Add(order);
            }

            ordersToParse.ApiKey = config.ApiKey;
            ordersToParse.Login = config.Login;
            ordersToParse.Password = config.Password;

            return ordersToParse;
        }

        /// <summary>
        /// OrderID is the 1-based position within this call, so it restarts at 1 on every call.
        /// Each record gets Status "Nowa" and a CreatedDate read from DateTime.Now as that item is
        /// built.
        /// </summary>
        public static ObservableCollection<GarnovoOrdersInfo> ParseToOrdersList(IEnumerable<OrderViewModel> orderViewModelsToParse)
        {
            var orderList = new ObservableCollection<GarnovoOrdersInfo>();

            int index = 1;

            foreach (var orderVm in orderViewModelsToParse)
            {
                var garnovoOrderInfo = new GarnovoOrdersInfo();
                garnovoOrderInfo.OrderID = index;

                if (orderVm.DeliveryOptionsViewModel.IsCollectOnDelivery)
                {
                    garnovoOrderInfo.CodAccount = orderVm.DeliveryOptionsViewModel.BankAccountNumber;
                    garnovoOrderInfo.CodAmount = orderVm.DeliveryOptionsViewModel.CollectOnDeliveryAmount.ToString();
                }
                else
                {
                    garnovoOrderInfo.CodAccount = string.Empty;
                    garnovoOrderInfo.CodAmount = string.Empty;
                }

                garnovoOrderInfo.Comments = orderVm.Comments;
                // The same content as the one sent, see ParseToOrdersData.
                garnovoOrderInfo.Content = orderVm.SelectedParcelContent != "Inne" ? orderVm.SelectedParcelContent : orderVm.Content;
                garnovoOrderInfo.DeclaredValue = orderVm.DeliveryOptionsViewModel.IsDeclaredValue ? orderVm.DeliveryOptionsViewModel.DeclaredValueAmount.ToString() : string.Empty;
                // Joined as width x height x length: width 30, height 20, length 10 gives
                // "30x20x10 cm".
                garnovoOrderInfo.Dimensions = orderVm.ParcelsViewModel.ParcelWidth + "x" + orderVm.ParcelsViewModel.ParcelHeight + "x" + orderVm.ParcelsViewModel.ParcelLenght + " cm";
                garnovoOrderInfo.InsuranceAmount = orderVm.DeliveryOptionsViewModel.IsInsurance ? orderVm.DeliveryOptionsViewModel.InsuranceAmount.ToString() : string.Empty;
                garnovoOrderInfo.NumberOfParcels = orderVm.ParcelsViewModel.SelectedParcelNumber;
                // Uses Value rather than Key, so the list shows the selection's text while the
                // sent order carries its Key.
                garnovoOrderInfo.PaymentType = orderVm.DeliveryOptionsViewModel.SelectedPayment.Value;
                // Parts are joined with single spaces and empty ones are not skipped. An empty
                // ApartmentNumber leaves two adjacent spaces before the zip code.
                garnovoOrderInfo.ReceiverAdress = orderVm.RecipientAddressViewModel.Street + " " + orderVm.RecipientAddressViewModel.HouseNumber + " " + orderVm.RecipientAddressViewModel.ApartmentNumber + " " + orderVm.RecipientAddressViewModel.ZipCode + " " + orderVm.RecipientAddressViewModel.City;
                garnovoOrderInfo.ReceiverContactName = orderVm.RecipientAddressViewModel.ContactName;
                garnovoOrderInfo.ReceiverCountry = orderVm.RecipientAddressViewModel.SelectedCountry.Value;
                garnovoOrderInfo.ReceiverEmail = orderVm.RecipientAddressViewModel.ContactEmail;
                garnovoOrderInfo.ReceiverName = orderVm.RecipientAddressViewModel.Name;
                garnovoOrderInfo.ReceiverPhoneNumber = orderVm.RecipientAddressViewModel.ContactPhoneNumber;
                garnovoOrderInfo.SenderAdress = orderVm.SenderAddressViewModel.Street + " " + orderVm.SenderAddressViewModel.HouseNumber + " " + orderVm.SenderAddressViewModel.ApartmentNumber + " " + orderVm.SenderAddressViewModel.ZipCode + " " + orderVm.SenderAddressViewModel.City;
                garnovoOrderInfo.SenderContactName = orderVm.SenderAddressViewModel.ContactName;
                garnovoOrderInfo.SenderCountry = orderVm.SenderAddressViewModel.SelectedCountry.Value;
                garnovoOrderInfo.SenderEmail = orderVm.SenderAddressViewModel.ContactEmail;
                garnovoOrderInfo.SenderPhoneNumber = orderVm.SenderAddressViewModel.ContactPhoneNumber;
                garnovoOrderInfo.SenderName = orderVm.SenderAddressViewModel.Name;

                if (orderVm.Addons == null)
                {
                    garnovoOrderInfo.SelectedAdditionalService = string.Empty;
                }
                else
                {
                    // Each selected addon appends "#" + Nazwa + " ". Two selected addons named A
                    // and B give "#A #B " with a trailing space, and none selected gives an empty
                    // string.
                    garnovoOrderInfo.SelectedAdditionalService = string.Empty;
                    foreach (var addon in orderVm.Addons)
                    {
                        if (addon.IsSelected)
                        {
                            garnovoOrderInfo.SelectedAdditionalService += "#" + addon.Nazwa + " ";
                        }
                    }
                }

                // Joins the courier and product names, whereas the sent Order uses
                // SelectedProduct.Symbol.
                garnovoOrderInfo.SelectedBaseService = orderVm.SelectedProduct.Courier + " " + orderVm.SelectedProduct.Product;
                garnovoOrderInfo.SentDate = orderVm.SentDate;
                garnovoOrderInfo.CreatedDate = System.DateTime.Now;
                garnovoOrderInfo.Weight = orderVm.ParcelsViewModel.ParcelWeight + " kg";
                garnovoOrderInfo.TotalPrice = orderVm.TotalPrice;
                garnovoOrderInfo.Status = "Nowa";
                garnovoOrderInfo.DocumentNumber = orderVm.DocumentNumber;
                garnovoOrderInfo.UserName = orderVm.UserName;

                orderList.Add(garnovoOrderInfo);

                index++;
            }

            return orderList;
        }

    }
}
