/*
 * Backs an order-entry window where the user fills in sender and recipient addresses, parcel data
 * and content, asks a products provider for priced services, picks one, and then adjusts addons
 * whose selections drive the total price and the delivery options. Four child view models hold the
 * addresses, the parcel and the delivery options. A change to the parcel data, or to the
 * recipient's zip code or country, clears the chosen product, and choosing a product starts an
 * addon download whose completion event fills Addons. The class listens to its own PropertyChanged
 * to chain these steps, and a shared _suspendPropertyChanged flag silences the change handlers
 * while CancelEdit restores a snapshot taken by BeginEdit. Settings supply and receive the window
 * position, parcel type and content, and Save succeeds only with a chosen product and passing
 * validation.
 */
namespace Garnovo.ViewModel
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using Garnovo.Model;

    using GarnovoCommon.Lists;
    using GarnovoCommon.Model;
    using GarnovoCommon.ViewModel;

    using AldeNia;

    using MvvmValidation;
    using Garnovo.Properties;
    using SELBELIO.MVVM;
    using SELBELIO;

    /// <summary>
    /// This class contains properties that you can use to bind to a view.
    /// </summary>
    public class OrderViewModel : BaseViewModel, IEditableObject
    {
        #region Private Fields

        /// <summary>
        /// Names passed to RaisePropertyChanged and compared in OrderViewModelPropertyChanged; each
        /// must equal its property's name, or bound views and the handler chain miss the change.
        /// </summary>
        private const string _sentDatePropertyName = "SentDate";
        private const string _commentsPropertyName = "Comments";
        private const string _parcelContentsPropertyName = "ParcelContents";
        private const string _selectedParcelContentPropertyName = "SelectedParcelContent";
        private const string _isOtherContentPropertyName = "IsOtherContent";
        private const string _contentPropertyName = "Content";
        private const string _productsPropertyName = "Products";
        private const string _selectedProductPropertyName = "SelectedProduct";
        private const string _productsStatusPropertyName = "ProductsStatus";
        private const string _addonsPropertyName = "Addons";
        private const string _addonsStatusPropertyName = "AddonsStatus";
        private const string _priceSummaryPropertyName = "PriceSummary";
        private const string _isProductLoadingPropertyName = "IsProductLoading";


        private RelayCommand _downloadProducts;

        private RelayCommand _save;

        private RelayCommand _switchRecipientWithSenderCommand;

        /// <summary>
        /// Snapshot taken by BeginEdit; null means no edit is in progress, which both BeginEdit and
        /// CancelEdit test before acting.
        /// </summary>
        private List<PropertiesContainer> _editPropertiesValuesCollection;
        /// <summary>
        /// Cleared and refilled on each BeginEdit, then read by CancelEdit to restore addon
        /// selections after the property snapshot is written back.
        /// </summary>
        private readonly List<string> _oldSelectedAddonsSymbols = new List<string>();
        /// <summary>
        /// True only while LoadObjectPropertiesValues writes a snapshot back; each PropertyChanged,
        /// ItemChanged and CollectionChanged handler here returns at once while it is set, so
        /// restored values do not clear products or trigger rules.
        /// </summary>
        private bool _suspendPropertyChanged;
        private readonly IViewService _viewService;

        private CommonDataProvider _commonDataProvider;
        private RecipientDataProvider _recipientDataProvider;
        private ClientDataProvider _clientDataProvider;
        private ProductsDataProvider _productsDataProvider;
        private AddonsDataProvider _addonsDataProvider;

        private List<string> _parcelContents;
        private string _selectedParcelContent;
        private bool _isOtherContent;

        private System.DateTime _sentDate = System.DateTime.Now;
        private string _comments = string.Empty;

        private string _content = string.Empty;

        private System.Collections.ObjectModel.ObservableCollection<ProductData> _products;
        private ProductData _selectedProduct;
        /// <summary>
        /// Status text shown before the first pricing request; ExecuteDownloadProducts and
        /// ProductsDownloadCompleted replace it.
        /// </summary>
        private string _productsStatus = "Kliknij wyceń przesyłkę";

        private TrulyObservableCollection<AddonData> _addons;
        private string _addonsStatus = "Brak dodatków";

        private bool _isProductLoading;

        #endregion Private Fields

        #region Construction & Destruction

        /// <summary>
        /// Initializes a new instance of the OrderViewModel class.
        /// </summary>
        public OrderViewModel()
            : base(Factory.ViewService)
        {
            // In the designer the constructor stops here, leaving providers, child view models,
            // handlers and validation unset.
            if (IsInDesignMode)
            {
                return;
            }

            _viewService = Factory.ViewService;
            // Providers come first because the child view models take them as constructor
            // arguments, and those child view models must exist before their PropertyChanged
            // events can be hooked.
            InitializeDataProviders();
            HookUpToProvidersEvents();
            InitializeInternalViewModels();
            HookUpToViewModelsEvents();

            // ParcelContents must be filled before LoadSettings, which searches it with Any and
            // would fail on a null list.
            ParcelContents = PredefinedLists.GetParcelContent();

            LoadWindowPosition(Settings.Default.OrderViewPosition);
            LoadSettings();
            // Rules are added only after LoadSettings has set Content, and ValidateAllAsync then
            // checks every rule once, including the four child view models.
            ConfigureValidationRules();
            Validator.ValidateAllAsync();
        }

        private void InitializeDataProviders()
        {
            _commonDataProvider = new CommonDataProvider(Factory.GarnovoContext);
            _recipientDataProvider = new RecipientDataProvider(Factory.GarnovoContext);
            _clientDataProvider = new ClientDataProvider(_commonDataProvider);
            _productsDataProvider = new ProductsDataProvider();
            _addonsDataProvider = new AddonsDataProvider();
        }

        private void HookUpToProvidersEvents()
        {
            _addonsDataProvider.AddonsDownloadCompleted += AddonsDownloadCompleted;
            _productsDataProvider.ProductsDownloadCompleted += ProductsDownloadCompleted;
        }

        private void InitializeInternalViewModels()
        {
            DeliveryOptionsViewModel = new DeliveryOptionsViewModel(_commonDataProvider);
            ParcelsViewModel = new ParcelsViewModel(_commonDataProvider);
            SenderAddressViewModel = new AddressViewModel(_commonDataProvider);
            RecipientAddressViewModel = new AddressViewModel(_recipientDataProvider);
        }

        private void HookUpToViewModelsEvents()
        {
            PropertyChanged += OrderViewModelPropertyChanged;
            ParcelsViewModel.PropertyChanged += ParcelsViewModelPropertyChanged;
            RecipientAddressViewModel.PropertyChanged += RecipientAddressViewModelPropertyChanged;
        }

        private void LoadSettings()
        {
            // Example: a saved Content equal to one list entry selects that entry; any other
            // non-empty saved text selects "Inne" and, through CheckIfIsOtherContent, stays as the
            // free-text content.
            Content = Settings.Default.Content;

            if (!string.IsNullOrEmpty(Content) && ParcelContents.Any(content => content == Content))
            {
                SelectedParcelContent = Content;
            }
            else
            {
                // Setting SelectedParcelContent raises PropertyChanged, which runs
                // CheckIfIsOtherContent through OrderViewModelPropertyChanged, so IsOtherContent
                // and Content are settled by the time this returns.
                SelectedParcelContent = "Inne";
            }

            if (!string.IsNullOrEmpty(Settings.Default.SelectedParcel))
            {
                // A saved parcel type that no longer exists in Parcels keeps the parcel already
                // selected.
                ParcelsViewModel.SelectedParcel = ParcelsViewModel.Parcels.FirstOrDefault(p => p.Type == Settings.Default.SelectedParcel) ?? ParcelsViewModel.SelectedParcel;
            }
        }

        private void ConfigureValidationRules()
        {
            // Registering the child view models makes ValidateAllAsync, as used by ExecuteSave,
            // cover their rules as well as this class's own.
            Validator.AddChildValidatable(() => SenderAddressViewModel);
            Validator.AddChildValidatable(() => RecipientAddressViewModel);
            Validator.AddChildValidatable(() => ParcelsViewModel);
            Validator.AddChildValidatable(() => DeliveryOptionsViewModel);
             
            // The only rule owned directly by this class; Content is revalidated by its own setter
            // and by the IsOtherContent setter.
            Validator.AddRequiredRule(() => Content, "Zawartość przesyłki jest wymagana!");
        }

        /// <summary>
        /// Persists the window position, the selected parcel type and Content so LoadSettings can
        /// restore them the next time the window opens.
        /// </summary>
        public override void OnClose()
        {
            Settings.Default.OrderViewPosition = GetWindowPosition();
            Settings.Default.SelectedParcel = ParcelsViewModel.SelectedParcel.Type;
            Settings.Default.Content = Content;
            
            Settings.Default.Save();
        }

        /// <summary>
        /// Subscribed to this object's own PropertyChanged, so the reactions to a selection live
        /// here rather than in the property setters.
        /// </summary>
        private void OrderViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (_suspendPropertyChanged)
            {
                return;
            }

            if (args.PropertyName == _selectedParcelContentPropertyName)
            {
                CheckIfIsOtherContent();
            }

            if (args.PropertyName == _selectedProductPropertyName)
            {
                // DownloadAddons clears Addons first, so the following SetDeliveryOptions resets
                // the COD and insurance flags and RefreshPriceSummary counts the product price
                // alone until AddonsDownloadCompleted adds the addons.
                DownloadAddons();
                CheckIfIsDeclaredValue();
                SetDeliveryOptions();
                RefreshPriceSummary();
            }
        }

        /// <summary>
        /// Any property change of ParcelsViewModel, whatever its name, invalidates the quoted
        /// products because their prices were computed for the old parcel data.
        /// </summary>
        private void ParcelsViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (_suspendPropertyChanged)
            {
                return;
            }

            // Clearing SelectedProduct runs its own chain (addons cleared, declared value off,
            // price reset) before the product list itself is dropped.
            SelectedProduct = null;
            Products = null;
        }

        private void RecipientAddressViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (_suspendPropertyChanged)
            {
                return;
            }

            // Only these two properties feed the pricing request (the digits of the zip code and
            // the recipient country key), so other address edits keep the current offer.
            if (args.PropertyName == "ZipCode" || args.PropertyName == "SelectedCountry")
            {
                SelectedProduct = null;
                Products = null;
            }
        }

        private void CheckIfIsOtherContent()
        {
            // Switching to "Inne" empties Content only when it still holds a predefined entry, so
            // text the user typed earlier survives a round trip through another selection.
            if (SelectedParcelContent == "Inne")
            {
                if (ParcelContents.Any(content => content == Content))
                {
                    Content = "";
                }

                IsOtherContent = true;
            }
            else
            {
                // Any predefined choice copies its text into Content, which the setter then
                // validates.
                Content = SelectedParcelContent;
                IsOtherContent = false;
            }
        }

        /// <summary>
        /// Declared value is on only when a product is chosen and the recipient country key differs
        /// from "PL"; with no product it is always off.
        /// </summary>
        private void CheckIfIsDeclaredValue()
        {
            if (SelectedProduct == null)
            {
                DeliveryOptionsViewModel.IsDeclaredValue = false;
            }
            else if (RecipientAddressViewModel.SelectedCountry.Key != "PL")
            {
                DeliveryOptionsViewModel.IsDeclaredValue = true;
            }
            else
            {
                DeliveryOptionsViewModel.IsDeclaredValue = false;
            }
        }

        public List<string> ParcelContents
        {
            get
            {
                return _parcelContents;
            }

            set
            {
                _parcelContents = value;
                RaisePropertyChanged(_parcelContentsPropertyName);
            }
        }

        public string SelectedParcelContent
        {
            get
            {
                return _selectedParcelContent;
            }

            set
            {
                _selectedParcelContent = value;
                RaisePropertyChanged(_selectedParcelContentPropertyName);
            }
        }

        public bool IsOtherContent
        {
            get
            {
                return _isOtherContent;
            }

            set
            {
                _isOtherContent = value;
                RaisePropertyChanged(_isOtherContentPropertyName);
                // Content is revalidated when the mode flips, so the required-content error
                // reflects the state of the visible input.
                Validator.Validate(() => Content);
            }
        }

        public DeliveryOptionsViewModel DeliveryOptionsViewModel { get; private set; }

        public ParcelsViewModel ParcelsViewModel { get; private set; }

        public AddressViewModel SenderAddressViewModel { get; private set; }

        public AddressViewModel RecipientAddressViewModel { get; private set; }

        public bool IsSaved { get; set; }

        public string DocumentNumber { get; set; }

        public string UserName { get; set; }
        public string ContractorName { private get; set; }

        /// <summary>
        /// DocumentNumber equal to "Kontrahent" acts as a marker that picks the contractor-name
        /// title; any other value, null included, is shown as a document number.
        /// </summary>
        public string Title
        {
            get
            {
                if (DocumentNumber == "Kontrahent")
                {
                    return "Przesyłka dla kontrahenta: " + ContractorName;
                }
                else
                {
                    return "Przesyłka dla kontrahenta z dokumentu: " + DocumentNumber;
                }
            }
        }

        /// <summary>
        /// Sets and gets the "SentDate" property.
        /// </summary>
        public System.DateTime SentDate
        {
            get
            {
                return _sentDate;
            }

            set
            {
                // Dates in the past are moved forward to the current time, so SentDate is never
                // earlier than the moment it was set.
                _sentDate = value < System.DateTime.Now ? System.DateTime.Now : value;
                RaisePropertyChanged(_sentDatePropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the "Comments" property.
        /// </summary>
        public string Comments
        {
            get
            {
                return _comments;
            }

            set
            {
                _comments = value;
                RaisePropertyChanged(_commentsPropertyName);
            }
        }

        public string Content
        {
            get
            {
                return _content;
            }

            set
            {
                _content = value;
                RaisePropertyChanged(_contentPropertyName);
                // Validating on each set keeps the required-content error current as the user
                // types or as CheckIfIsOtherContent rewrites the value.
                Validator.Validate(() => Content);
            }
        }

        /// <summary>
        /// Gets the DownloadProducts.
        /// </summary>
        public RelayCommand DownloadProducts
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _downloadProducts
                    ?? (_downloadProducts = new RelayCommand(ExecuteDownloadProducts));
            }
        }

        private void ExecuteDownloadProducts()
        {
            // Products is cleared before the request so a failed or empty answer never leaves the
            // previous quote selectable.
            ProductsStatus = "Pobieranie danych...";
            IsProductLoading = true;
            Products = null;

            try
            {
                // Dimensions and weight are formatted with the current culture while ClientId uses
                // the invariant culture; Delivery takes only the digits of the recipient
                // provider's zip code, Export the recipient country key and Import the sender
                // country key.
                ProductsDataProviderParams param = new ProductsDataProviderParams
                                                       {
                                                           Weight = ParcelsViewModel.ParcelWeight.ToString(),
                                                           Lenght = ParcelsViewModel.ParcelLenght.ToString(),
                                                           Width = ParcelsViewModel.ParcelWidth.ToString(),
                                                           Height = ParcelsViewModel.ParcelHeight.ToString(),
                                                           ClientId = _clientDataProvider.ClientId.ToString(CultureInfo.InvariantCulture),
                                                           Count = ParcelsViewModel.SelectedParcelNumber,
                                                           Delivery = Utilities.GetOnlyNumbers(_recipientDataProvider.Address.ZipCode),
                                                           Export = RecipientAddressViewModel.SelectedCountry.Key,
                                                           Import = SenderAddressViewModel.SelectedCountry.Key
                                                       };

                // Results come back through ProductsDownloadCompleted, hooked in
                // HookUpToProvidersEvents; the catch below handles only exceptions thrown while
                // building the parameters or by this call itself.
                _productsDataProvider.DownloadProductsList(param);
            }
            catch (System.Exception ex)
            {
                IsProductLoading = false;
                ProductsStatus = "Wystąpił błąd!";
                HandleExceptionMessage(ex);
            }
        }

        private void ProductsDownloadCompleted(object sender, ProductsDataProviderEventArgs args)
        {
            // Cleared before any branch so the loading indicator stops on the error, empty and
            // success paths alike.
            IsProductLoading = false;

            if (args.DataProviderException != null)
            {
                ProductsStatus = "Wystąpił błąd!";
                HandleExceptionMessage(args.DataProviderException);
                return;
            }

            // With no services Products stays null, as ExecuteDownloadProducts left it, and only
            // the status text changes.
            if (args.Products.Count == 0)
            {
                ProductsStatus = "Brak usług dla wybranej przesyłki!";
                return;
            }

            ProductsStatus = "Lista dostępnych usług:";
            // A new collection is built from the results and the view is asked to open the product
            // drop-down so the user can choose.
            Products = new System.Collections.ObjectModel.ObservableCollection<ProductData>(args.Products);
            _viewService.ShowProductsDropDown();
        }

        /// <summary>
        /// Sets and gets the "SelectedProduct" property.
        /// </summary>
        public ProductData SelectedProduct
        {
            get
            {
                return _selectedProduct;
            }
            set
            {
                // The guard skips the notification when the same product is set again, so setting
                // null twice in a row does not rerun the addon download and price chain.
                if (_selectedProduct == value)
                {
                    return;
                }

                _selectedProduct = value;
                RaisePropertyChanged(_selectedProductPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the "Products" property.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ProductData> Products
        {
            get
            {
                return _products;
            }

            set
            {
                _products = value;
                RaisePropertyChanged(_productsPropertyName);
            }
        }

        public string ProductsStatus
        {
            get
            {
                return _productsStatus;
            }

            set
            {
                _productsStatus = value;
                RaisePropertyChanged(_productsStatusPropertyName);
            }
        }

        private void DownloadAddons()
        {
            // Addons is cleared before checking the product so that no addons from the previous
            // offer remain once the product changes.
            Addons = null;

            if (SelectedProduct == null)
            {
                AddonsStatus = "Brak dodatków";
                return;
            }

            try
            {
                AddonsStatus = "Pobieranie danych...";
                // The addon list is requested for the chosen product's Symbol and the client;
                // AddonsDownloadCompleted receives the answer.
                _addonsDataProvider.DownloadAddonsList(
                    SelectedProduct.Symbol, _clientDataProvider.ClientId.ToString(CultureInfo.InvariantCulture));
            }
            catch (System.Exception ex)
            {
                AddonsStatus = "Wystąpił błąd!";
                HandleExceptionMessage(ex);
            }
        }

        private void AddonsDownloadCompleted(object sender, AddonsDataProviderEventArgs args)
        {
            if (args.DataProviderException != null)
            {
                HandleExceptionMessage(args.DataProviderException);
                AddonsStatus = "Wystąpił błąd!";
                return;
            }

            // The product was cleared while the addons were downloading, so they belong to no
            // offer.
            if (SelectedProduct == null)
            {
                return;
            }

            // A fresh collection is built for each download, then the downloaded addons are copied
            // in.
            Addons = new TrulyObservableCollection<AddonData>();

            foreach (AddonData addon in args.Addons)
            {
                Addons.Add(addon);
            }

            // The fuel surcharge is added as a preselected addon in its own "PPF" category, priced
            // from the product's FuelPrice, so it is counted in TotalPrice from the start.
            Addons.Add(new AddonData
            {
                Cena = (float)SelectedProduct.FuelPrice,
                Kategoria = "PPF",
                Nazwa = "Opłata paliwowa",
                IsSelected = true
            });

            // Handlers are attached only after filling, so the Add calls above do not each trigger
            // a recalculation; RefreshPriceSummary below runs it once instead.
            Addons.ItemChanged += AddonsItemChanged;
            Addons.CollectionChanged += AddonsCollectionChanged;
            RefreshPriceSummary();
        }

        /// <summary>
        /// Sets and gets the "Addons" property.
        /// </summary>
        public TrulyObservableCollection<AddonData> Addons
        {
            get
            {
                return _addons;
            }
            set
            {
                _addons = value;
                RaisePropertyChanged(_addonsPropertyName);
            }
        }

        public string AddonsStatus
        {
            get
            {
                return _addonsStatus;
            }
            set
            {
                _addonsStatus = value;
                RaisePropertyChanged(_addonsStatusPropertyName);
            }
        }
        /// <summary>
        /// The three rules run in this order: one selection per category, then COD pulls in
        /// insurance, then insurance cannot be dropped while COD is selected.
        /// </summary>
        private void AddonsItemChanged(object sender, TrulyObservableCollectionEventArgs args)
        {
            if (_suspendPropertyChanged)
            {
                return;
            }

            CheckForOneSelectionPerCategory(args);
            SetInsuranceAddonIfCodIsChecked(args);
            KeepInsuranceAddonCheckedIfCodIsChecked(args);
        }

        /// <summary>
        /// Makes each category behave like a radio group: selecting an addon deselects every other
        /// selected addon of the same category, while deselecting does nothing here.
        /// </summary>
        private void CheckForOneSelectionPerCategory(TrulyObservableCollectionEventArgs args)
        {
            AddonData changedAddon = (AddonData)args.ChangedItem;

            if (!changedAddon.IsSelected)
            {
                return;
            }

            IEnumerable<AddonData> otherSelectedAddonsFromSameCategory =
                Addons.Where(addon => addon.Kategoria == changedAddon.Kategoria && addon != changedAddon && addon.IsSelected);

            foreach (AddonData addon in otherSelectedAddonsFromSameCategory)
            {
                addon.IsSelected = false;
            }
        }

        /// <summary>
        /// When a COD addon becomes selected, an insurance addon is selected too; one with price 0
        /// is preferred, otherwise the first insurance addon is taken, and with none nothing
        /// changes.
        /// </summary>
        private void SetInsuranceAddonIfCodIsChecked(TrulyObservableCollectionEventArgs args)
        {
            AddonData addon = (AddonData)args.ChangedItem;

            if (addon.Kategoria != "COD" || !addon.IsSelected)
            {
                return;
            }

            // Example: insurance addons priced 0 and 5 give the one priced 0; if only the one
            // priced 5 exists, the fallback below picks it.
            AddonData insurance = Addons.FirstOrDefault(a => a.Kategoria == "UBEZPIECZENIE" && a.Cena == 0);

            if (insurance == null)
            {
                insurance = Addons.FirstOrDefault(a => a.Kategoria == "UBEZPIECZENIE");
            }

            if (insurance != null)
            {
                insurance.IsSelected = true;
            }
        }

        /// <summary>
        /// Only the deselection of an insurance addon is handled here.
        /// </summary>
        private void KeepInsuranceAddonCheckedIfCodIsChecked(TrulyObservableCollectionEventArgs args)
        {
            AddonData addon = (AddonData)args.ChangedItem;

            if (addon.Kategoria != "UBEZPIECZENIE" || addon.IsSelected)
            {
                return;
            }

            bool isCODSelected = Addons.Any(a => a.Kategoria == "COD" && a.IsSelected);
            bool isInsuranceSelected = Addons.Any(a => a.Kategoria == "UBEZPIECZENIE" && a.IsSelected);

            // Example: swapping insurance A for B deselects A through
            // CheckForOneSelectionPerCategory, but B is already selected, so A stays off;
            // unchecking the last insurance while COD is selected checks it again.
            if (isCODSelected && !isInsuranceSelected)
            {
                addon.IsSelected = true;
            }
        }

        /// <summary>
        /// Reacts to additions and removals in Addons, which are only observed after
        /// AddonsDownloadCompleted has attached this handler.
        /// </summary>
        private void AddonsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (_suspendPropertyChanged)
            {
                return;
            }

            RefreshPriceSummary();
            SetDeliveryOptions();
        }

        public string PriceSummary
        {
            // Example: a product converting to 12.50 and selected addons converting to 3.00 give
            // TotalPrice 15.50 and the text "15.50 PLN", formatted with the current culture.
            get { return TotalPrice + " PLN"; }
        }

        /// <summary>
        /// The private setter keeps TotalPrice out of the BeginEdit snapshot, since GetProperties
        /// takes only properties with a public setter.
        /// </summary>
        public decimal TotalPrice { get; private set; }

        private void RefreshPriceSummary()
        {
            CalculateTotalPrice();
            RaisePropertyChanged(_priceSummaryPropertyName);
        }

        /// <summary>
        /// Total is the product net price plus the converted Cena of each selected addon; with no
        /// addons it is the product price, and with no product it is 0.00.
        /// </summary>
        private void CalculateTotalPrice()
        {
            if (SelectedProduct != null)
            {
                decimal productPrice = Utilities.ConvertToDecimal(SelectedProduct.Price_net);

                if (Addons != null)
                {
                    decimal addonsPrice = Addons.Where(addon => addon.IsSelected).Sum(addon => Utilities.ConvertToDecimal(addon.Cena));

                    TotalPrice = productPrice + addonsPrice;
                }
                else
                {
                    TotalPrice = productPrice;
                }
            }
            else
            {
                TotalPrice = 0.00m;
            }
        }

        /// <summary>
        /// With no product or no addons both flags are cleared; when addons exist the flags mirror
        /// whether any selected addon is in the "COD" or "UBEZPIECZENIE" category.
        /// </summary>
        private void SetDeliveryOptions()
        {
            if (SelectedProduct == null || Addons == null)
            {
                DeliveryOptionsViewModel.IsCollectOnDelivery = false;
                DeliveryOptionsViewModel.IsInsurance = false;
            }

            if (Addons != null)
            {
                DeliveryOptionsViewModel.IsCollectOnDelivery = Addons.Any(addon => addon.IsSelected && addon.Kategoria == "COD");
                DeliveryOptionsViewModel.IsInsurance = Addons.Any(addon => addon.IsSelected && addon.Kategoria == "UBEZPIECZENIE");
            }
        }
        
        public bool IsProductLoading
        {
            get
            {
                return _isProductLoading;
            }

            set
            {
                _isProductLoading = value;
                RaisePropertyChanged(_isProductLoadingPropertyName);
            }
        }

        /// <summary>
        /// Gets the Save.
        /// </summary>
        public RelayCommand Save
        {
            get
            {
                return _save
                    ?? (_save = new RelayCommand(ExecuteSave));
            }
        }

        /// <summary>
        /// Validation starts first, the missing-product check runs next, and only then does Result
        /// block until validation finishes.
        /// </summary>
        private void ExecuteSave()
        {
            Task<ValidationResult> validationResult = Validator.ValidateAllAsync();

            if (SelectedProduct == null)
            {
                BaseViewService.ShowDialogMessage(
                    DialogType.Warning, 
                    "Wybierz kuriera!", 
                    "Kliknij wyceń przesyłkę i wybierz kuriera.");
                return;
            }

            if (!validationResult.Result.IsValid)
            {
                BaseViewService.ShowDialogMessage(DialogType.Warning, "Uzupełnij wymagane pola!", validationResult.Result.ToString());
                return;
            }

            // IsSaved is set before closing so the code that opened the window can read it and
            // tell a save from a plain close.
            IsSaved = true;
            Close.Execute(true);
        }

        /// <summary>
        /// Gets the SwitchRecipientWithSenderCommand.
        /// </summary>
        public RelayCommand SwitchRecipientWithSenderCommand
        {
            get
            {
                return _switchRecipientWithSenderCommand
                    ?? (_switchRecipientWithSenderCommand = new RelayCommand(ExecuteSwitchRecipientWithSenderCommand));
            }
        }

        private void ExecuteSwitchRecipientWithSenderCommand()
        {
            // The swap itself is done by RecipientSenderSwitcher on the two address view models.
            RecipientSenderSwitcher.SwitchRecipientWithSender(SenderAddressViewModel, RecipientAddressViewModel);
        }

        /// <summary>
        /// A second BeginEdit while a snapshot exists is ignored, so the first snapshot stays the
        /// one CancelEdit restores.
        /// </summary>
        public void BeginEdit()
        {
            if (_editPropertiesValuesCollection != null)
            {
                return;
            }

            // The child view models are listed before this object, so CancelEdit restores their
            // values first and this object's selected product and product list last.
            _editPropertiesValuesCollection = new List<PropertiesContainer>
                                                  {
                                                      new PropertiesContainer(DeliveryOptionsViewModel, SaveObjectPropertiesValues(DeliveryOptionsViewModel)),
                                                      new PropertiesContainer(ParcelsViewModel, SaveObjectPropertiesValues(ParcelsViewModel)), 
                                                      new PropertiesContainer(SenderAddressViewModel, SaveObjectPropertiesValues(SenderAddressViewModel)), 
                                                      new PropertiesContainer(RecipientAddressViewModel, SaveObjectPropertiesValues(RecipientAddressViewModel)), 
                                                      new PropertiesContainer(this, SaveObjectPropertiesValues(this))
                                                  };
            _oldSelectedAddonsSymbols.Clear();
            // The selected addons are recorded by Symbol rather than by reference, because
            // CancelEdit matches them against whatever Addons holds at that point. Addons is null
            // until the addons of a chosen product have arrived.
            if (Addons != null)
            {
                _oldSelectedAddonsSymbols.AddRange(Addons.Where(addon => addon.IsSelected).Select(addon => addon.Symbol));
            }
        }

        /// <summary>
        /// Records name and current value of each public settable property; reference values are
        /// stored as references, so a collection's contents are not copied, which is why addon
        /// selections are kept separately.
        /// </summary>
        private Dictionary<string, object> SaveObjectPropertiesValues(object obj)
        {
            IEnumerable<PropertyInfo> properties =
                GetProperties(obj);

            Dictionary<string, object> propertiesValues = new Dictionary<string, object>();

            foreach (PropertyInfo property in properties)
            {
                object propertyValue = property.GetValue(obj, null);
                propertiesValues.Add(property.Name, propertyValue);
            }

            return propertiesValues;
        }

        /// <summary>
        /// Without an active snapshot this does nothing; otherwise it writes back every stored
        /// property and drops the snapshot.
        /// </summary>
        public void CancelEdit()
        {
            if (_editPropertiesValuesCollection == null)
            {
                return;
            }

            foreach (PropertiesContainer propertiesValues in _editPropertiesValuesCollection)
            {
                LoadObjectPropertiesValues(propertiesValues);
            }

            _editPropertiesValuesCollection = null;

            // This runs after _suspendPropertyChanged is false again, so the addon rules in
            // AddonsItemChanged apply to the restored selections, matched by Symbol.
            if (Addons != null)
            {
                foreach (AddonData addon in Addons)
                {
                    addon.IsSelected = _oldSelectedAddonsSymbols.Any(symbol => addon.Symbol == symbol);
                }
            }
        }

        /// <summary>
        /// The values come from the same GetProperties call on the same object, so every property
        /// name found here has an entry in the dictionary.
        /// </summary>
        private void LoadObjectPropertiesValues(PropertiesContainer propertiesValues)
        {
            // While the flag is set, setters still raise PropertyChanged but the handlers return,
            // so restoring a parcel or zip code does not clear SelectedProduct or start downloads.
            _suspendPropertyChanged = true;

            IEnumerable<PropertyInfo> properties = GetProperties(propertiesValues.PropertiesOwner);

            foreach (PropertyInfo property in properties)
            {
                object propertyValue = propertiesValues.PropertiesValues[property.Name];
                property.SetValue(propertiesValues.PropertiesOwner, propertyValue, null);
            }

            _suspendPropertyChanged = false;
        }

        private IEnumerable<PropertyInfo> GetProperties(object obj)
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();
            // Only public instance properties with a public setter are taken, so get-only members
            // such as commands, PriceSummary and Title, and private-set members such as the child
            // view models and TotalPrice, are skipped.
            properties.AddRange(obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(propertyInfo => propertyInfo.GetSetMethod() != null));

            return properties;
        }

        /// <summary>
        /// Committing only drops the snapshot; the edited values already live in the properties.
        /// </summary>
        public void EndEdit()
        {
            _editPropertiesValuesCollection = null;
        }

        #endregion Construction & Destruction

        /// <summary>
        /// Pairs an object with the name-to-value map taken from it, so CancelEdit knows which
        /// object each saved set of values belongs to.
        /// </summary>
        private class PropertiesContainer
        {
            public object PropertiesOwner { get; private set; }

            public Dictionary<string, object> PropertiesValues { get; private set; }

            public PropertiesContainer(object propertiesOwner, Dictionary<string, object> propertiesValues)
            {
                PropertiesOwner = propertiesOwner;
                PropertiesValues = propertiesValues;
            }
        }
    }
}
