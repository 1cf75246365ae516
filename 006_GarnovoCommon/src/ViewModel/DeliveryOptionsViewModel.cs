/*
 * The three option flags and their amounts live only in this view model's fields. They start as
 * off and zero, so every rule passes at first. The bank account and the payment type are read and
 * written through the CommonDataProvider's Config, so they are stored only when that provider's
 * SaveData runs. Each rule is skipped while its flag is off, which is why each flag setter re-runs
 * the rules of the values that depend on it.
 */
using System.Collections.Generic;
using System.Linq;
using GarnovoCommon.Lists;
using GarnovoCommon.Model;
using MvvmValidation;
using SELBELIO.MVVM;

namespace GarnovoCommon.ViewModel
{
    /// <summary>
    /// Opcje dostawy: pobranie, ubezpieczenie, wartość deklarowana i forma płatności. The bank
    /// account and the payment type are the saved settings; an amount, and the bank account for
    /// collect on delivery, are required only while its option is on.
    /// </summary>
    public class DeliveryOptionsViewModel : BaseValidatableViewModel
    {
        #region Fields

        /// <summary>
        /// Its Config holds the saved bank account and payment type; writes made here stay in
        /// memory until SaveData.
        /// </summary>
        private readonly CommonDataProvider _commonDataProvider;
        private bool _isCollectOnDelivery;
        private decimal _collectOnDeliveryAmount;
        private bool _isInsurance;
        private decimal _insuranceAmount;
        private bool _isDeclaredValue;
        private decimal _declaredValueAmount;

        #endregion

        #region Constructors

        public DeliveryOptionsViewModel(CommonDataProvider commonDataProvider)
        {
            _commonDataProvider = commonDataProvider;
            Payments = PredefinedLists.GetPaymentTypes();
            ConfigureValidationRules();
        }

        private void ConfigureValidationRules()
        {
            // Example: with collect on delivery off and no account, the rule passes. With it on
            // and a blank or whitespace account, it fails with the account message.
            Validator.AddRule(() => BankAccountNumber,
                () => RuleResult.Assert(!IsCollectOnDelivery || !string.IsNullOrWhiteSpace(BankAccountNumber), "Numer konta do zwrotu pobrania jest wymagany!"));
            // The amount must be above zero, so 0 or a negative value fails while the option is
            // on.
            Validator.AddRule(() => CollectOnDeliveryAmount,
                () => RuleResult.Assert(!IsCollectOnDelivery || CollectOnDeliveryAmount > 0, "Podaj kwotę pobrania!"));
            Validator.AddRule(() => InsuranceAmount,
                () => RuleResult.Assert(!IsInsurance || InsuranceAmount > 0, "Podaj kwotę ubezpieczenia!"));
            Validator.AddRule(() => DeclaredValueAmount,
                () => RuleResult.Assert(!IsDeclaredValue || DeclaredValueAmount > 0, "Podaj wartość deklarowaną!"));
        }

        #endregion

        #region Properties

        public List<KeyValuePair<string, string>> Payments { get; private set; }

        public bool IsCollectOnDelivery
        {
            get { return _isCollectOnDelivery; }
            set
            {
                _isCollectOnDelivery = value;
                RaisePropertyChanged("IsCollectOnDelivery");
                // Both rules read the flag. Without these calls, turning the option on would show
                // no error until an edit, and turning it off would leave a stale one.
                Validator.Validate(() => BankAccountNumber);
                Validator.Validate(() => CollectOnDeliveryAmount);
            }
        }

        public string BankAccountNumber
        {
            // There is no local copy: the value belongs to Config, so it starts as the saved
            // account and edits change Config directly.
            get { return _commonDataProvider.Config.BankAccountNumber; }
            set
            {
                _commonDataProvider.Config.BankAccountNumber = value;
                RaisePropertyChanged("BankAccountNumber");
                Validator.Validate(() => BankAccountNumber);
            }
        }

        public decimal CollectOnDeliveryAmount
        {
            get { return _collectOnDeliveryAmount; }
            set
            {
                _collectOnDeliveryAmount = value;
                RaisePropertyChanged("CollectOnDeliveryAmount");
                Validator.Validate(() => CollectOnDeliveryAmount);
            }
        }

        public bool IsInsurance
        {
            get { return _isInsurance; }
            set
            {
                _isInsurance = value;
                RaisePropertyChanged("IsInsurance");
                // Same reason as for collect on delivery: the insurance amount rule depends on
                // this flag.
                Validator.Validate(() => InsuranceAmount);
            }
        }

        public decimal InsuranceAmount
        {
            get { return _insuranceAmount; }
            set
            {
                _insuranceAmount = value;
                RaisePropertyChanged("InsuranceAmount");
                Validator.Validate(() => InsuranceAmount);
            }
        }

        public bool IsDeclaredValue
        {
            get { return _isDeclaredValue; }
            set
            {
                _isDeclaredValue = value;
                RaisePropertyChanged("IsDeclaredValue");
                Validator.Validate(() => DeclaredValueAmount);
            }
        }

        public decimal DeclaredValueAmount
        {
            get { return _declaredValueAmount; }
            set
            {
                _declaredValueAmount = value;
                RaisePropertyChanged("DeclaredValueAmount");
                Validator.Validate(() => DeclaredValueAmount);
            }
        }

        /// <summary>
        /// The saved payment type, or the first on the list when none is saved.
        /// </summary>
        public KeyValuePair<string, string> SelectedPayment
        {
            get
            {
                // Example: PaymentType "ONLINE" gives Płatność online; null or an unknown key
                // gives the first entry, PRZELEW. The fallback is not written back, so
                // Config.PaymentType stays as it was until the setter runs.
                var found = Payments.FirstOrDefault(payment => payment.Key == _commonDataProvider.Config.PaymentType);
                return found.Key != null ? found : Payments[0];
            }
            set
            {
                // Only the key is stored; the text is looked up again from Payments on each read.
                _commonDataProvider.Config.PaymentType = value.Key;
                RaisePropertyChanged("SelectedPayment");
            }
        }

        #endregion
    }
}
