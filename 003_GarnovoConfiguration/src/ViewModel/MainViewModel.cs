/*
 * Backs the main configuration screen. The constructor builds one data provider from a fresh
 * database context, hands it to four child view models, and makes three of them child validatables
 * while the sender address one is suppressed. Save validates everything, checks the login
 * credentials, saves the data and closes; Help and Registration open a help view or a link. The
 * window position is restored on construction and stored in settings on close.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using GarnovoCommon.Model;
using GarnovoCommon.Model.Exceptions;
using GarnovoCommon.Properties;
using GarnovoCommon.ViewModel;
using GarnovoConfiguration.Properties;
using MvvmValidation;
using SELBELIO.MVVM;

namespace GarnovoConfiguration.ViewModel
{
  public class MainViewModel : BaseViewModel
  {
    private readonly CommonDataProvider _commonDataProvider;
    private readonly IViewService _viewService;

    public DeliveryOptionsViewModel DeliveryOptionsViewModel { get; private set; }

    public CredentialsViewModel CredentialsViewModel { get; private set; }

    public ParcelsViewModel ParcelsViewModel { get; private set; }

    public AddressViewModel SenderAddressViewModel { get; private set; }
	  
		public string Title
	  {
	    get
	    {
	      return string.Format("GarnoVo.pl Przesyłki Kurierskie Konfiguracja {0}.{1}",
                      Assembly.GetExecutingAssembly().GetName().Version.Major,
                      Assembly.GetExecutingAssembly().GetName().Version.Minor);
	    }
	  }

    public MainViewModel()
      : base(Factory.ViewService)
    {
      // In the designer no context or child view models are created, so the child properties stay
      // null.
      if (IsInDesignModeStatic)
        return;

      try
      {
        _viewService = Factory.ViewService;
        _commonDataProvider = new CommonDataProvider(Factory.GarnovoContext);

        InitializeInternalViewModels();
        // Must follow InitializeInternalViewModels, since it reads the child view models'
        // Validators.
        ConfigureValidationRules();
        
        LoadWindowPosition(Settings.Default.MainViewPosition);
        // Validates at startup so missing required fields are flagged before any edit; the
        // returned task is not awaited here.
        Validator.ValidateAllAsync();
      }
      catch (Exception ex)
      {
				// Any failure during setup is reported and the window closes, since the screen
				// cannot work without the data provider.
				HandleExceptionMessage(ex);
        Close.Execute(true);
      }
    }

    private void InitializeInternalViewModels()
    {
      DeliveryOptionsViewModel = new DeliveryOptionsViewModel(_commonDataProvider);
      CredentialsViewModel = new CredentialsViewModel(_commonDataProvider);
      ParcelsViewModel = new ParcelsViewModel(_commonDataProvider);
      SenderAddressViewModel = new AddressViewModel(_commonDataProvider);
    }

    private void ConfigureValidationRules()
    {
      // Also not added as a child, so sender address rules do not affect
      // Validator.ValidateAllAsync and cannot block Save.
      SenderAddressViewModel.Validator.SuppressValidation();
      Validator.AddChildValidatable(() => CredentialsViewModel);
      Validator.AddChildValidatable(() => ParcelsViewModel);
      Validator.AddChildValidatable(() => DeliveryOptionsViewModel);
    }

    public override void OnClose()
    {
      // Stored before the window closes so the next start restores it through LoadWindowPosition.
      Settings.Default.MainViewPosition = GetWindowPosition();
      Settings.Default.Save();
    }

    #region Commands

    #region Save

    private RelayCommand _save;
    
    public RelayCommand Save
    {
      get { return _save ?? (_save = new RelayCommand(ExecuteSave)); }
    }

    private void ExecuteSave()
    {
      try
      {
        BaseViewService.SetCursor(CursorType.Wait);
      
        var validationResult = Validator.ValidateAllAsync();
				// Reading Result blocks until the asynchronous validation completes, making this
				// check synchronous.
				if (!validationResult.Result.IsValid)
        {
					// The validation result's text is shown as the dialog details, and the window
					// stays open for corrections.
					BaseViewService.ShowDialogMessage(DialogType.Warning, "Uzupełnij wymagane pola!", validationResult.Result.ToString());
          return;
        }

        var loginDataProvider = new LoginDataProvider(_commonDataProvider);
        // If this throws, SaveData is skipped and the window stays open, so nothing is saved with
        // credentials that fail the check.
        loginDataProvider.ValidateLoginCredentials();
        _commonDataProvider.SaveData();
    
				BaseViewService.ShowDialogMessage(DialogType.Information, "Sukces!", "Konfiguracja została zapisana.");
        Close.Execute(true);
      }
      catch (GarnovoServiceError gsex)
      {
        // Service errors get a prefix naming the account, setting them apart from other failures.
        HandleExceptionMessage(gsex, "Konto Garnovo:");
      }
      catch (Exception ex)
      {
				HandleExceptionMessage(ex);
      }
    }

    #endregion

    #region Help

    private RelayCommand _help;
    
    public RelayCommand Help
    {
      get { return _help ?? (_help = new RelayCommand(ExecuteHelp)); }
    }
    
    private void ExecuteHelp()
    {
      _viewService.ShowHelpView();
    }

    #endregion

    #region Registration

    private RelayCommand _registration;

    public RelayCommand Registration
    {
      get { return _registration ?? (_registration = new RelayCommand(ExecuteRegistration)); }
    }
    
    private void ExecuteRegistration()
    {
      try
      {
        // Opens the link through the shell's default handler; any failure is shown instead of
        // escaping the command.
        Process.Start(GarnovoCommon.Properties.Resources.RegistrationLink);
      }
      catch (Exception ex)
      {
				HandleExceptionMessage(ex);
      }
    }

    #endregion

    #endregion

  }
}
