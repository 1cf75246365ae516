/*
 * Base for view models validated by an MvvmValidation ValidationHelper. The IDataErrorInfo members
 * read errors through an adapter built on that same helper. Whenever a rule's result changes,
 * PropertyChanged is raised so WPF bindings fetch the errors again. Validate runs every registered
 * rule asynchronously.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using MvvmValidation;

namespace SELBELIO.MVVM
{
    public abstract class BaseValidatableViewModel : ViewModelBase, IDataErrorInfo, IValidatable
    {
        private DataErrorInfoAdapter _dataErrorInfoAdapter;

        public ValidationHelper Validator { get; private set; }

        public BaseValidatableViewModel()
        {
            Validator = new ValidationHelper();
            // The adapter must wrap this same Validator, so that Error and the indexer report the
            // rules that derived classes add to it.
            _dataErrorInfoAdapter = new DataErrorInfoAdapter(Validator);

            // Hooked up in the constructor, so rules added later by derived classes still notify
            // the bindings.
            HookUpValidationNotification();
        }

        public string Error
        {
            get { return _dataErrorInfoAdapter.Error; }
        }

        public string this[string columnName]
        {
            get { return _dataErrorInfoAdapter[columnName]; }
        }

        private void HookUpValidationNotification()
        {
            // When a rule result changes, raising PropertyChanged for its target and for the indexer
            // makes WPF query this[columnName] again. Targets that are not property-name strings are ignored.
            Validator.ResultChanged += (sender, args) =>
            {
                string columnName = args.Target as string;
                if (!string.IsNullOrEmpty(columnName))
                {
                    this.RaisePropertyChanged(columnName);
                    this.RaisePropertyChanged(Binding.IndexerName);
                }
            };
        }

        public Task<ValidationResult> Validate()
        {
            return this.Validator.ValidateAllAsync();
        }
    }
}
