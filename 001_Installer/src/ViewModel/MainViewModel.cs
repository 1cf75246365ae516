/*
 * View-model of the installer window: it loads the title and welcome text from configuration,
 * lists SQL servers, and treats server, login, password, database and install path as required
 * fields. Changing the server or login reloads the database list. Choosing a database points
 * MagParameters.Instance at it, builds a DatabaseManager and, when that database already records
 * an installation, pre-fills the stored folder. The manager and that stored path
 * (_databaseInstallPath) are the state shared between database selection and the Install command.
 * Install runs the SQL operations and copies the files inside one TransactionScope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using GalaSoft.MvvmLight.Command;
using Installer.Model;
using MvvmValidation;
using SELBELIO.MVVM;

namespace Installer.ViewModel
{
    public class MainViewModel : BaseMainViewModel
    {
        #region Fields

        /// <summary>
        /// These strings must match the property names exactly, because they are both raised and
        /// compared in MainViewModelPropertyChanged.
        /// </summary>
        private const string _titlePropertyName = "Title";
        private const string _welcomeMessagePropertyName = "WelcomeMessage";
        private const string _serversPropertyName = "Servers";
        private const string _selectedServerPropertyName = "SelectedServer";
        private const string _databasesPropertyName = "Databases";
        private const string _selectedDatabasePropertyName = "SelectedDatabase";
        private const string _userNamePropertyName = "UserName";
        private const string _passwordPropertyName = "Password";
        private const string _installPathPropertyName = "InstallPath";

        private IViewService _viewService;
        /// <summary>
        /// Null until a database is selected over a valid connection, and reset whenever the server
        /// or login changes.
        /// </summary>
        private DatabaseManager _databaseManager;
        private string _title;
        private string _welcomeMessage;
        private List<string> _servers;
        private string _selectedServer;
        private List<string> _databases;
        private string _selectedDatabase;
        private string _userName;
        private string _password;
        private string _installPath;
        /// <summary>
        /// Folder found in the selected database; empty means none was found, which turns off the
        /// overwrite prompt in ConfirmInstallPath.
        /// </summary>
        private string _databaseInstallPath = string.Empty;

        #endregion
        #region Properties

        /// <summary>
        /// Tytuł instalatora
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(_titlePropertyName);
            }
        }
        /// <summary>
        /// Wiadomość powitalna
        /// </summary>
        public string WelcomeMessage
        {
            get { return _welcomeMessage; }
            set
            {
                _welcomeMessage = value;
                RaisePropertyChanged(_welcomeMessagePropertyName);
            }
        }
        /// <summary>
        /// Lista serwerów sql dostepnych na komputerze
        /// </summary>
        public List<string> Servers
        {
            get { return _servers; }
            set
            {
                _servers = value;
                RaisePropertyChanged(_serversPropertyName);
            }
        }
        /// <summary>
        /// Wybrany serwer sql
        /// </summary>
        public string SelectedServer
        {
            get { return _selectedServer; }
            set
            {
                _selectedServer = value;
                RaisePropertyChanged(_selectedServerPropertyName);
                // Each validated setter raises the change first, so MainViewModelPropertyChanged
                // runs before this property's own validation is refreshed.
                Validator.Validate(() => SelectedServer);
            }
        }
        /// <summary>
        /// Lista baz danych na serwerze sql
        /// </summary>
        public List<string> Databases
        {
            get { return _databases; }
            set
            {
                _databases = value;
                RaisePropertyChanged(_databasesPropertyName);
            }
        }
        /// <summary>
        /// Wybrana baza danych na serwerze sql
        /// </summary>
        public string SelectedDatabase
        {
            get { return _selectedDatabase; }
            set
            {
                _selectedDatabase = value;
                RaisePropertyChanged(_selectedDatabasePropertyName);
                Validator.Validate(() => SelectedDatabase);
            }
        }
        /// <summary>
        /// Nazwa użytkownika SQL
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged(_userNamePropertyName);
                Validator.Validate(() => UserName);
            }
        }
        /// <summary>
        /// Hasło użytkownika SQL
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(_passwordPropertyName);
                Validator.Validate(()=>Password);
            }
        }
        /// <summary>
        /// Ścierzka instalacji
        /// </summary>
        public string InstallPath
        {
            get { return _installPath; }
            set
            {
                _installPath = value;
                RaisePropertyChanged(_installPathPropertyName);
                Validator.Validate(() => InstallPath);
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Inicjalizuje nową instancję <see cref="MainViewModel"/> klasy.
        /// </summary>
        public MainViewModel()
        {
            // Skipped in the designer, so no configuration file or network lookup is needed there.
            if (!IsInDesignMode)
            {
                try
                {
                    InitializeProperties();
                    ConfigureValidationRules();
                    // Every input starts empty, so this marks all five required fields invalid
                    // from the start.
                    Validator.ValidateAll();  
                    // Hooked up last, so setting Title, WelcomeMessage and Servers during startup
                    // does not reach the handler.
                    PropertyChanged += MainViewModelPropertyChanged;
                }
                catch(Exception ex)
                {
                    // A startup failure, such as a missing config.xml or a failed server
                    // enumeration, is reported, and then the Close command is run.
                    HandleExceptionMessage(ex);
                    Close.Execute(true);
                }
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Metoda inicjalizująca właściwości
        /// </summary>
        private void InitializeProperties()
        {
            _viewService = InstallerFactory.ViewService;
            Servers = SqlServerInfo.GetServerNames();
            // This is the first read of ConfigurationParameters, which loads config.xml.
            Title = InstallerFactory.ConfigurationParameters.Title;
            WelcomeMessage = InstallerFactory.ConfigurationParameters.WelcomeMessage;
        }
        /// <summary>
        /// Metoda konfigurująca reguły walidacji
        /// </summary>
        private void ConfigureValidationRules()
        {
            Validator.AddRequiredRule(() => SelectedServer, "Wybierz lub podaj nazwę serwera SQL!");
            Validator.AddRequiredRule(() => UserName, "Podaj użytkownika!");
            Validator.AddRequiredRule(() => Password, "Podaj hasło!");
            Validator.AddRequiredRule(() => SelectedDatabase, "Wybierz lub podaj nazwę bazy danych!");
            Validator.AddRequiredRule(() => InstallPath, "Podaj ścieżkę instalacji!"); 
        }
        /// <summary>
        /// Metoda wykonywana podczas zmiany właściwości
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="args">Parametry zdarzenia</param>
        private void MainViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // A change to any of the connection inputs reloads the database list and drops the
            // current manager.
            if (args.PropertyName == _selectedServerPropertyName || args.PropertyName == _userNamePropertyName ||
                args.PropertyName == _passwordPropertyName)
            {
                UpdateDatabasesList();
                // The manager and the stored path belong to the previous connection, so a database
                // name that stays is selected again on the new one.
                _databaseManager = null;
                _databaseInstallPath = string.Empty;
                if (!String.IsNullOrEmpty(SelectedDatabase))
                {
                    // Raising the event again re-enters this handler synchronously through the
                    // branch below, so the kept database is looked up again on the new connection.
                    RaisePropertyChanged(_selectedDatabasePropertyName);
                }
            }
            if (args.PropertyName == _selectedDatabasePropertyName)
            {
                // Databases is null when the connection inputs are invalid or the list failed to
                // load, so no database lookup is attempted then.
                if (Databases != null)
                {
                    _viewService.SetCursor(CursorType.Wait);
                    // DatabaseSelectedAction catches exceptions from creating the manager and
                    // reading the path, so those do not skip the cursor reset.
                    DatabaseSelectedAction();
                    _viewService.SetCursor(CursorType.Arrow);
                }
            }
        }
        /// <summary>
        /// Metoda uaktualniająca listę dostepnych baz danych
        /// </summary>
        private void UpdateDatabasesList()
        {
            try
            {
                List<MvvmValidation.ValidationResult> results = new List<MvvmValidation.ValidationResult>
                    {
                        Validator.GetResult(() => SelectedServer),
                        Validator.GetResult(() => UserName), 
                        Validator.GetResult(() => Password)
                    };
                // The server is queried only when server, user and password all pass their
                // required rules; otherwise the list is cleared to null.
                Databases = results.All(result => result.IsValid) ?
                    SqlServerInfo.GetDatabaseNames(SelectedServer, UserName, Password) : null;
            }
            catch (Exception ex)
            {
                // A failed connection leaves no stale list from the previous server.
                Databases = null;
                HandleExceptionMessage(ex);
            }
        }
        /// <summary>
        /// Metoda wykonywana po wyborze bazy danych
        /// </summary>
        private void DatabaseSelectedAction()
        {
            try
            {
                CreateDatabaseManager();   
                GetDatabaseInstallPath();
            }
            catch (Exception ex)
            {
                HandleExceptionMessage(ex);
            }
        }
        /// <summary>
        /// Metoda tworzy manager bazy danych
        /// </summary>
        private void CreateDatabaseManager()
        {
            //ustawienie parametrów połączenia
            MagParameters.Instance.Server = SelectedServer;
            MagParameters.Instance.Database = SelectedDatabase;
            MagParameters.Instance.DatabaseUsername = UserName;
            MagParameters.Instance.DatabasePassword = Password;

            // Requested only after MagParameters.Instance holds the new values, because a new
            // DatabaseManager gets its context from InstallerFactory.InstallerContext, which is
            // built from MagParameters.Instance.SqlConnectionString.
            _databaseManager = InstallerFactory.DatabaseManager;
        }
        /// <summary>
        /// Metoda pobiera ściezkę istalacji aplikacji zapisaną w bazie danych
        /// </summary>
        private void GetDatabaseInstallPath()
        {
            if (_databaseManager != null)
            {
                // ReturnPathIfExist returns the folder of the first stored path ending in the
                // first configured operation file, e.g. C:\Apps\Tool\op.exe gives C:\Apps\Tool, or
                // null when no path matches. With no configured operations First throws, and
                // DatabaseSelectedAction reports it.
                _databaseInstallPath = _databaseManager.ReturnPathIfExist();

            }
            // The user's path is replaced only when the database records one.
            if (!String.IsNullOrEmpty(_databaseInstallPath))
            {
                InstallPath = _databaseInstallPath;
            }
        }

        #endregion
        #region Commands
        #region SelectInstallPath

        private RelayCommand _selectInstallPath;
        /// <summary>
        /// Komenda wybierająca ściezkę instalacji aplikacji
        /// </summary>
        public RelayCommand SelectInstallPath
        {
            // Created on first read and reused afterwards, so bindings keep one command instance.
            get { return _selectInstallPath ?? (_selectInstallPath = new RelayCommand(ExecuteSelectInstallPath)); }
        }
        /// <summary>
        /// Wykonanie komendy <see cref="SelectInstallPath"/>
        /// </summary>
        private void ExecuteSelectInstallPath()
        {
            // A cancelled dialog returns an empty string, which clears the path and fails its
            // required rule.
            InstallPath = _viewService.ShowFolderDialog();
        }

        #endregion
        #region Install

        private RelayCommand _install;
        /// <summary>
        /// Komenda instaluje aplikację
        /// </summary>
        public RelayCommand Install
        {
            get { return _install ?? (_install = new RelayCommand(ExecuteInstall)); }
        }

        private void ExecuteInstall()
        {
            // The path check comes before validation, so cancelling the overwrite prompt stops the
            // install without showing validation messages.
            if (!ConfirmInstallPath())
            {
                return;
            }
            
            Validator.ValidateAll();
            // The combined result of all five rules decides whether installing may start.
            var validationResult = Validator.GetResult();

            if (validationResult.IsValid)
            {
                _viewService.SetCursor(CursorType.Wait);
                InstallModule();
                _viewService.SetCursor(CursorType.Arrow);
            }
            else
            {
                _viewService.ShowDialogMessage(DialogType.Warning, "Uwaga!", validationResult.ToString());
            }
        }
        /// <summary>
        /// Metoda prosi użytkownika o potwierdzenie w sytuacji gdy ścierzka instalacji w aktualnej instalacji i w bazie danych nie jest taka sama
        /// </summary>
        /// <returns>Wartość true jeśli ścieżki są takie same lub jeśli użytkownik potwierdził zapis</returns>
        private bool ConfirmInstallPath()
        {
            // Prompts only when the database records a folder and the chosen one differs from it,
            // compared as exact strings.
            if (!String.IsNullOrEmpty(_databaseInstallPath) && _databaseInstallPath!= InstallPath)
            {
                var result = _viewService.ShowDialogMessage(DialogType.OkCancel, "Ostrzeżenie!", 
                    "Wybrana ścieżka instalacji nie zgadza się z scieżką zapisaną w bazie danych programu Wf-Mag. Ścieżka musi być taka sama na wszystkich stanowiskach korzystających z instalowanej aplikacji, aby poprawnie się uruchamiała.\nCzy napewno nadpisać?");
                if (result)
                {
                    return true;
                }
                // Declining puts the stored folder back into InstallPath and cancels this attempt;
                // e.g. stored C:\Apps\Tool, chosen D:\Tool, then Cancel restores C:\Apps\Tool.
                InstallPath = _databaseInstallPath;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Metoda instalująca moduł
        /// </summary>
        private void InstallModule()
        {
            try
            {
                // Database work enlisted in this scope is rolled back unless Complete is reached;
                // the files are copied after the SQL operations, so a failing script leaves
                // nothing copied.
                using (var transaction = new TransactionScope())
                {
                    // Deletes the stored operations that match any configured operation file, then
                    // runs every script in the sql folder, passing this path as the path parameter
                    // where one is configured.
                    _databaseManager.ExecuteSqlOperations(InstallPath);
                    FilesInstaller.InstallFiles(InstallPath);

                    // File copies do not take part in the transaction, so a failed copy rolls back
                    // the SQL work but leaves already copied files in place.
                    transaction.Complete();
                }

                _viewService.ShowDialogMessage(DialogType.Ok, "Sukces!", "Instalacja przebiegła pomyślnie");

                // Reached only when both steps succeeded; on an exception the message below is
                // shown and Close is not run.
                Close.Execute(true);
            }
            catch (Exception ex)
            {
                HandleExceptionMessage(ex, "Nie udało się zainstalować aplikacji!");
            }
        }

        #endregion
        #region Help
        private RelayCommand _help;
        /// <summary>
        /// Komenda uruchamiajaca dokument helper
        /// </summary>
        public RelayCommand Help
        {
            get { return _help ?? (_help = new RelayCommand(ExecuteHelp)); }
        }
        /// <summary>
        /// Wykonanie komendy <see cref="Help"/>
        /// </summary>
        private void ExecuteHelp()
        {
            // Each call opens a new, non-modal help window.
            _viewService.ShowHelpView();
        }
        #endregion
        #endregion
        #region Public Methods

        /// <summary>
        /// Nothing is released when the application shuts down.
        /// </summary>
        public override void Shutdown()
        {
        }

        #endregion
    }
}
