/*
 * Drives the main window, where courier shipments are collected, edited and sent. Orders are
 * edited one at a time through OrderViewModel and kept in _orderViewModelsCollection; each change
 * rebuilds OrdersList, and reassigning that property refreshes Summary. Sending turns each order
 * into XML, asks ShipmentDataProvider for a waybill number, then records the order in the database
 * and in a local file; orders that fail stay in the list for a retry. On load, missing credentials
 * open the configuration module and shut this one down. Closing the window only hides it, and a
 * second program start reopens it with a new order.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Garnovo.Model.Exceptions;
using GalaSoft.MvvmLight.Command;
using Garnovo.Model;
using AldeNia;
using MvvmValidation;
using SELBELIO;
using SELBELIO.MVVM;
using GarnovoCommon.Model;
using GarnovoCommon.ViewModel;
using GarnovoCommon.Properties;

namespace Garnovo.ViewModel
{
    public class MainViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Executable names resolved by ApplicationsManager against this assembly's directory; the
        /// orders manager is started after a fully successful send and killed on shutdown.
        /// </summary>
        private const string _configurationModuleName = "GarnovoConfiguration.exe";
        private const string _ordersManagerModuleName = "GarnovoOrdersManager.exe";

        private readonly IViewService _viewService;
        private readonly CommonDataProvider _commonDataProvider;
        private readonly MagDataProvider _magDataProvider;

        /// <summary>
        /// Source list for OrdersList, which is rebuilt from it after every add, edit, remove and
        /// partial send. The send loop uses the same index into this list, the parsed orders and
        /// OrdersList.
        /// </summary>
        private List<OrderViewModel> _orderViewModelsCollection = new List<OrderViewModel>();

        #endregion

        #region ViewModels

        /// <summary>
        /// Non-null only while an order is open in the order view. ExecuteAddOrder uses this to
        /// refuse a second order, and both the add and edit paths set it back to null, even on
        /// error.
        /// </summary>
        public OrderViewModel OrderViewModel { get; private set; }

        #endregion

        #region Properties

        public string Title
        {
            get
            {
                return "GarnoVo.pl Przesyłki Kurierskie " + Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor;
            }
        }

        #region OrdersList

        private const string _ordersListPropertyName = "OrdersList";
        private ObservableCollection<GarnovoOrdersInfo> _ordersList;
        /// <summary>
        /// Display projection of _orderViewModelsCollection. Assigning a new collection raises
        /// PropertyChanged, which recomputes Summary; changes made inside the collection do not.
        /// </summary>
        public ObservableCollection<GarnovoOrdersInfo> OrdersList
        {
            get
            {
                return _ordersList;
            }
            set
            {
                _ordersList = value;
                RaisePropertyChanged(_ordersListPropertyName);
            }
        }

        #endregion

        #region SelectedOrderIndex

        private const string _selectedOrderIndexPropertyName = "SelectedOrderIndex";
        /// <summary>
        /// -1 means no row is selected, which the edit and remove commands treat as out of range.
        /// </summary>
        private int _selectedOrderIndex = -1;
        public int SelectedOrderIndex
        {
            get
            {
                return _selectedOrderIndex;
            }
            set
            {
                _selectedOrderIndex = value;
                RaisePropertyChanged(_selectedOrderIndexPropertyName);
            }
        }

        #endregion

        #region Summary

        private const string _summaryPropertyName = "Summary";
        private string _summary;
        public string Summary
        {
            get
            {
                return _summary;
            }
            set
            {
                _summary = value;
                RaisePropertyChanged(_summaryPropertyName);
            }
        }

        #endregion

        #region IsSendingOrders

        private const string _isSendingOrdersPropertyName = "IsSendingOrders";
        private bool _isSendingOrders;
        /// <summary>
        /// True while ExecuteSendOrders works through the orders; it is reset on both the normal
        /// and the failing exit.
        /// </summary>
        public bool IsSendingOrders
        {
            get
            {
                return _isSendingOrders;
            }
            set
            {
                _isSendingOrders = value;
                RaisePropertyChanged(_isSendingOrdersPropertyName);
            }
        }

        #endregion

        #endregion

        #region CTOR

        public MainViewModel()
            : base(Factory.ViewService)
        {
            // In the designer the constructor stops here, so no context, settings or events are
            // touched.
            if (IsInDesignModeStatic)
                return;

            try
            {
                _viewService = Factory.ViewService;
                _commonDataProvider = new CommonDataProvider(Factory.GarnovoContext);
                _magDataProvider = new MagDataProvider(Factory.GarnovoContext);

                // Restores the position saved by OnClose.
                LoadWindowPosition(Properties.Settings.Default.MainViewPosition);

                PropertyChanged += MainViewModelPropertyChanged;
                // When the program is started again while this instance runs, the existing window
                // is shown and a new order is begun.
                Startup.SingleInstanceManager.StartupNextWfMagInstance += SingleInstanceManagerStartupNextInstance;
            }
            catch (Exception exception)
            {
                // Any setup failure is reported, and then the window is closed.
                HandleExceptionMessage(exception);
                Close.Execute(true);
            }
        }

        private void MainViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == _ordersListPropertyName)
            {
                RefreshSummary();
            }
        }

        void SingleInstanceManagerStartupNextInstance(object sender, EventArgs e)
        {
            _viewService.ShowMainView();
            ExecuteAddOrder();
        }

        #endregion

        #region Command Loaded

        private RelayCommand _loaded;
        public RelayCommand Loaded
        {
            get
            {
                return _loaded ?? (_loaded = new RelayCommand(ExecuteLoaded));
            }
        }

        /// <summary>
        /// On first load the credentials are checked before the first order view opens; if they are
        /// missing, the check itself starts the shutdown.
        /// </summary>
        private void ExecuteLoaded()
        {
            CheckIfCredentialsAreSet();
            ExecuteAddOrder();
        }

        private void CheckIfCredentialsAreSet()
        {
            try
            {
                ConfigureCredentialsValidationRules();

                // Validates login, password and API key from the configuration as required fields.
                var result = Validator.ValidateAll();

                if (result.IsValid)
                    return;

                _viewService.ShowDialogMessage(DialogType.Error, "Wystąpił błąd",
                    "Nie skonfigurowano wymaganych ustawień w module konfiguracji" + "\n" +
                    "W module Garnovo.pl Konfiguracja wypełnij następujące pola:" + "\n" +
                    result);
                // The configuration module is opened for the user, and this module then shuts
                // down.
                ApplicationsManager.StartApplication(_configurationModuleName);
                ShutdownApplications();
            }
            catch (Exception e)
            {
                HandleExceptionMessage(e);
            }
        }

        private void ConfigureCredentialsValidationRules()
        {
            Validator.AddRequiredRule(() => _commonDataProvider.Config.Login, "Nazwa użytkownika");
            Validator.AddRequiredRule(() => _commonDataProvider.Config.Password, "Hasło użytkownika");
            Validator.AddRequiredRule(() => _commonDataProvider.Config.ApiKey, "Klucz Api");
        }
        #endregion

        #region Commands Add, Edit and Remove

        #region Command AddOrder

        private RelayCommand _addOrder;
        public RelayCommand AddOrder
        {
            get
            {
                return _addOrder ?? (_addOrder = new RelayCommand(ExecuteAddOrder));
            }
        }

        private void ExecuteAddOrder()
        {
            try
            {
                if (OrderViewModel != null)
                {
                    _viewService.ShowDialogMessage(DialogType.Warning, "Uwaga!", "Można dodać tylko jedną przesyłkę naraz. Zakończ edycję aktualnej.");
                    return;
                }

                // The new order is prefilled from the record this program was opened for.
                OrderViewModel = new OrderViewModel
                {
                    DocumentNumber = _magDataProvider.GetDocumentNumber(),
                    UserName = _magDataProvider.GetUserName(),
                    ContractorName = _magDataProvider.GetContractorName()
                };
                _viewService.ShowOrderView();
                // IsSaved is read as soon as ShowOrderView returns; an unsaved order is simply
                // discarded.
                if (OrderViewModel.IsSaved)
                {
                    _orderViewModelsCollection.Add(OrderViewModel);
                    OrdersList = OrderViewModelParser.ParseToOrdersList(_orderViewModelsCollection);
                }
                OrderViewModel = null;
            }
            catch (Exception exception)
            {
                OrderViewModel = null;
                HandleExceptionMessage(exception);
            }
        }

        #endregion

        #region Command EditOrder

        private RelayCommand _editOrder;
        public RelayCommand EditOrder
        {
            get
            {
                return _editOrder ?? (_editOrder = new RelayCommand(ExecuteEditOrder));
            }
        }

        private void ExecuteEditOrder()
        {
            try
            {
                if (SelectedIndexIsOutOfRange())
                    return;

                OrderViewModel = _orderViewModelsCollection[SelectedOrderIndex];
                // Cleared first so that a true left over from the earlier save cannot count as
                // saving this edit.
                OrderViewModel.IsSaved = false;
                OrderViewModel.BeginEdit();
                _viewService.ShowOrderView();

                // Saving keeps the changes made since BeginEdit; closing without saving rolls them
                // back.
                if (OrderViewModel.IsSaved)
                    OrderViewModel.EndEdit();
                else
                    OrderViewModel.CancelEdit();

                // The list is rebuilt even after a cancel, so the display matches the collection
                // again.
                OrdersList = OrderViewModelParser.ParseToOrdersList(_orderViewModelsCollection);
                OrderViewModel = null;
            }
            catch (Exception exception)
            {
                OrderViewModel = null;
                HandleExceptionMessage(exception);
            }
        }

        /// <summary>
        /// Rejects negative indexes, including the -1 of no selection, and indexes above the
        /// collection's Count.
        /// </summary>
        private bool SelectedIndexIsOutOfRange()
        {
            return SelectedOrderIndex < 0 || SelectedOrderIndex > _orderViewModelsCollection.Count;
        }

        #endregion

        #region Command RemoveOrder

        private RelayCommand _removeOrder;
        public RelayCommand RemoveOrder
        {
            get
            {
                return _removeOrder ?? (_removeOrder = new RelayCommand(ExecuteRemoveOrder));
            }
        }

        private void ExecuteRemoveOrder()
        {
            try
            {
                // The index is taken before the confirmation dialog, and that value is what gets
                // removed.
                int selectedIndex = SelectedOrderIndex;

                if (SelectedIndexIsOutOfRange())
                    return;

                var removeResult = _viewService.ShowDialogMessage(DialogType.Confirmation, "Uwaga!", "Czy na pewno chcesz usunąć?");

                if (removeResult)
                {
                    _orderViewModelsCollection.RemoveAt(selectedIndex);
                    OrdersList = OrderViewModelParser.ParseToOrdersList(_orderViewModelsCollection);
                }
            }
            catch (Exception exception)
            {
                HandleExceptionMessage(exception);
            }
        }

        #endregion

        #endregion

        #region Other Commands

        private void RefreshSummary()
        {
            // An empty or missing list yields an empty summary instead of zeros.
            if (OrdersList == null || OrdersList.Count == 0)
            {
                Summary = string.Empty;
                return;
            }

            Decimal parcelCount = 0;
            Decimal weight = 0;
            Decimal price = 0;

            // Weight counts once per parcel: an order whose NumberOfParcels converts to 2 and
            // whose Weight reads "5 kg" adds 2 parcels and 10 kg. Orders without a TotalPrice add
            // nothing to the price.
            foreach (var order in OrdersList)
            {
                parcelCount += order.NumberOfParcels.ConvertToDecimal();
                weight += order.Weight.Replace(" kg", "").ConvertToDecimal() * order.NumberOfParcels.ConvertToDecimal();

                if (order.TotalPrice != null)
                    price += order.TotalPrice.Value;
            }

            Summary = "Paczek: " + parcelCount + " Waga: " + weight + " kg Cena: " + price + " PLN (Netto)";
        }

        #region Command SendOrders

        private RelayCommand _sendOrders;
        public RelayCommand SendOrders
        {
            get
            {
                return _sendOrders ?? (_sendOrders = new RelayCommand(ExecuteSendOrders));
            }
        }

        private void ExecuteSendOrders()
        {
            // When the list is empty, nothing is sent and no sending state is set.
            if (_orderViewModelsCollection.Count == 0)
            {
                _viewService.ShowDialogMessage(DialogType.Warning, "Ostrzeżenie!", "Nie została dodana żadna przesyłka.");
                return;
            }

            try
            {
                IsSendingOrders = true;

                // Credentials from the configuration travel with the parsed orders into each XML
                // request.
                var ordersData = OrderViewModelParser.ParseToOrdersData(_orderViewModelsCollection, _commonDataProvider.Config);
                var shipmentDataProvider = new ShipmentDataProvider();
                var orderViewModelsToResendCollection = new List<OrderViewModel>();

                // Each order is sent on its own, so one failure does not stop the others; i
                // addresses ordersData.Orders, _orderViewModelsCollection and OrdersList alike.
                for (int i = 0; i < ordersData.Orders.Count; i++)
                {
                    _viewService.SetCursor(CursorType.Wait);
                    try
                    {
                        var xmlCreator = new XmlCreator(ordersData.Orders[i], ordersData.Login, ordersData.Password, ordersData.ApiKey);
                        string xmlData = xmlCreator.CreateXml();

                        // If building the XML or requesting the waybill number throws, the catch
                        // below queues this order for resending.
                        string waybillNumber = shipmentDataProvider.GenerateWaybillNumber(xmlData);

                        // Both save helpers catch their own errors, so a failed database or file
                        // write does not put an already sent order back in the resend list.
                        SaveAdditionalDataToOrdersList(i, waybillNumber);
                        SaveXmlDataToFile(xmlData, waybillNumber);
                    }
                    catch (Exception exception)
                    {
                        orderViewModelsToResendCollection.Add(_orderViewModelsCollection[i]);
                        HandleExceptionMessage(exception, "Nie udało się przekazać do realizacji przesyłki numer: " + (i + 1) + ".\nSpróbuj ponownie.");
                    }
                }

                IsSendingOrders = false;
                _viewService.SetCursor(CursorType.Normal);

                // After a partial failure only the failed orders are kept, so a retry resends just
                // those; the sent ones leave the list.
                if (orderViewModelsToResendCollection.Count != 0)
                {
                    _orderViewModelsCollection = orderViewModelsToResendCollection;
                    OrdersList = OrderViewModelParser.ParseToOrdersList(_orderViewModelsCollection);
                }
                else
                {
                    _viewService.ShowDialogMessage(DialogType.Information, "Sukces!", "Przesyłki zostały przekazane do realizacji. Etykiety do przesyłek jak i możliwość ich śledzenia są dostępne w module GarnoVo.pl Historia lub na stronie Garnovo.pl po zalogowaniu.");
                    // After full success the list is cleared, the window hidden and the orders
                    // manager module started.
                    ClearData();
                    ApplicationsManager.StartApplication(_ordersManagerModuleName);
                }
            }
            catch (Exception exception)
            {
                IsSendingOrders = false;
                HandleExceptionMessage(exception);
            }
        }

        private void ClearData()
        {
            _orderViewModelsCollection.Clear();
            // OrdersList is cleared in place, which raises no property change, so the summary is
            // refreshed by hand.
            OrdersList.Clear();
            RefreshSummary();
            _viewService.HideMainView();
        }

        private void SaveAdditionalDataToOrdersList(int index, string waybillNumber)
        {
            try
            {
                // Fills in the waybill number and label link on the displayed order and stores
                // that row through MagDataProvider.
                OrdersList[index].WaybillNumber = waybillNumber;
                OrdersList[index].LabelLink = Resources.GarnovoLink;
                _magDataProvider.SaveOrdersToDatabase(OrdersList[index]);
            }
            catch (Exception exception)
            {
                // This failure is reported on its own because the shipment itself was already
                // sent.
                HandleExceptionMessage(exception, "Udało się przekazać do realizacji przesyłkę numer " + (index + 1) + ",\njednak nie została zapisana do historii przesyłek w bazie danych.");
            }
        }

        private void SaveXmlDataToFile(string xmlData, string waybillNumber)
        {
            try
            {
                var appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // One XML file per waybill number is kept under local application data.
                // CreateDirectory does nothing if the folder exists, and a file with the same name
                // is overwritten.
                var xmlDirectoryPath = appdataPath + @"\SELBELIO\GarnovoOrders\";
                System.IO.Directory.CreateDirectory(xmlDirectoryPath);
                string xmlFullPath = xmlDirectoryPath + waybillNumber + ".xml";
                System.IO.File.WriteAllText(xmlFullPath, xmlData, System.Text.Encoding.UTF8);
            }
            catch (Exception exception)
            {
                // A failed file write is only logged, with no message shown to the user.
                ExceptionMessanger.SaveException(exception);
            }
        }

        #endregion

        #region Command Help

        private RelayCommand _help;
        public RelayCommand Help
        {
            get
            {
                return _help ?? (_help = new RelayCommand(ExecuteHelp));
            }
        }

        private void ExecuteHelp()
        {
            _viewService.ShowHelpView();
        }

        #endregion

        #region Command ClosingMinimalize

        private RelayCommand<CancelEventArgs> _closingMinimalize;
        public RelayCommand<CancelEventArgs> ClosingMinimalize
        {
            get
            {
                return _closingMinimalize ?? (_closingMinimalize = new RelayCommand<CancelEventArgs>(ExecuteClosingMinimalize));
            }
        }

        private void ExecuteClosingMinimalize(CancelEventArgs cancelArgs)
        {
            // Cancelling the close keeps the program running with its window hidden; the null
            // check lets the command run without event arguments.
            if (cancelArgs != null)
                cancelArgs.Cancel = true;

            _viewService.HideMainView();
        }

        #endregion

        #region Command ShowMainView

        private RelayCommand _showMainView;
        public RelayCommand ShowMainView
        {
            get
            {
                return _showMainView ?? (_showMainView = new RelayCommand(ExecuteShowMainView));
            }
        }

        private void ExecuteShowMainView()
        {
            _viewService.ShowMainView();
        }

        #endregion

        #region Command Cancel

        private RelayCommand _cancel;
        public RelayCommand Cancel
        {
            get
            {
                return _cancel ?? (_cancel = new RelayCommand(ExecuteCancel));
            }
        }

        private void ExecuteCancel()
        {
            // With no orders, the window is hidden without asking.
            if (OrdersList == null || OrdersList.Count == 0)
            {
                _viewService.HideMainView();
                return;
            }

            var cancelResult = _viewService.ShowDialogMessage(DialogType.Confirmation, "Ostrzeżenie!", "Czy na pewno chcesz anulować dodane przesyłki?" + "\n" + "Przesyłki zostaną usunięte z listy.");
            if (cancelResult)
            {
                // A confirmed cancel discards all orders; ClearData already hides the window.
                ClearData();
                _viewService.HideMainView();
            }
        }

        #endregion

        #region Command Shutdown

        private RelayCommand _shutdown;
        public RelayCommand Shutdown
        {
            get
            {
                return _shutdown ?? (_shutdown = new RelayCommand(ExecuteShutdown));
            }
        }

        private void ExecuteShutdown()
        {
            try
            {
                var shutdownResult = _viewService.ShowDialogMessage(DialogType.Confirmation, "Ostrzeżenie!", "Czy chcesz napewno zamknąć?");

                if (shutdownResult)
                {
                    ShutdownApplications();
                }
            }
            catch (Exception exception)
            {
                // Any failure during shutdown is only logged.
                ExceptionMessanger.SaveException(exception);
            }
        }

        /// <summary>
        /// Shared by the Shutdown command and the missing-credentials path: kills any running
        /// orders manager processes, saves the window position, then ends the application through
        /// the view service.
        /// </summary>
        private void ShutdownApplications()
        {
            ApplicationsManager.ShutdownApplication(_ordersManagerModuleName);
            OnClose();
            _viewService.Shutdown();
        }

        public override void OnClose()
        {
            // Stores the window position that the constructor restores on the next start.
            Properties.Settings.Default.MainViewPosition = GetWindowPosition();
            Properties.Settings.Default.Save();
        }

        #endregion

        #endregion
    }
}
