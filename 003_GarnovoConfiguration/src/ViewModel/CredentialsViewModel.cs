/*
 * Lets the user edit the login, password and API key held in the shared data provider's Config.
 * Each setter writes through to that Config, raises change notification and revalidates only its
 * own field. Required rules are registered in the constructor, so validation works from the first
 * edit and when MainViewModel validates its children.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GarnovoCommon.Model;
using MvvmValidation;
using SELBELIO.MVVM;

namespace GarnovoConfiguration.ViewModel
{	
	public class CredentialsViewModel : BaseValidatableViewModel
	{
		/// <summary>
		/// The raised names must match the property names exactly, or bindings and validation
		/// errors won't update.
		/// </summary>
		public const string LoginPropertyName = "Login";
    private const string _passwordPropertyName = "Password";
    private const string _apiKeyPropertyName = "ApiKey";

    /// <summary>
    /// The same provider instance is given to the other child view models, so values set here are
    /// the ones the Save command later saves.
    /// </summary>
    private readonly CommonDataProvider _commonDataProvider;

    public CredentialsViewModel(CommonDataProvider commonDataProvider)
    {
      _commonDataProvider = commonDataProvider;
      ConfigureValidationRules();
    }

    private void ConfigureValidationRules()
    {
      Validator.AddRequiredRule(() => Login, "Nazwa użytkownika jest wymagana!");
      Validator.AddRequiredRule(() => Password, "Hasło jest wymagane!");
      Validator.AddRequiredRule(() => ApiKey, "Klucz Api jest wymagany!");
    }

    public string Login
    {
      get { return _commonDataProvider.Config.Login; }
      set
      {
        _commonDataProvider.Config.Login = value;
        RaisePropertyChanged(LoginPropertyName);
        // Revalidates just this field so its error appears or clears as soon as it changes; a
        // missing value fails the required rule.
        Validator.Validate(()=>Login);
      }
    }

    public string Password
    {
      get { return _commonDataProvider.Config.Password; }
      set
      {
        _commonDataProvider.Config.Password = value;
        RaisePropertyChanged(_passwordPropertyName);
        Validator.Validate(()=>Password);
      }
    }

    public string ApiKey
    {
      get { return _commonDataProvider.Config.ApiKey; }
      set
      {
        _commonDataProvider.Config.ApiKey = value;
        RaisePropertyChanged(_apiKeyPropertyName);
        Validator.Validate(()=>ApiKey);
      }
    }

  }
}
