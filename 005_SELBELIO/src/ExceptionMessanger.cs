using System;
using System.IO;
using System.Text;

namespace SELBELIO
{
    /// <summary>
    /// This class is responsible for managing exceptions, such as saving to disk, getting messages from multilevel exceptions.
    /// </summary>
    public static class ExceptionMessanger
    {
        #region Properties


        /// <summary>
        /// Folder where SaveException writes its files. It is set by the static constructor and can
        /// be reassigned; it must end with a backslash, because file names are appended to it
        /// directly.
        /// </summary>
        public static string ExceptionsDirectory { get; set; }

        #endregion

        #region Constructors, Destructors

        static ExceptionMessanger()
        {
            CreateDefaultExceptionsDirectory();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: with a local app data folder of C:\Users\X\AppData\Local, the result is
        /// C:\Users\X\AppData\Local\SELBELIO\Exceptions\.
        /// </summary>
        private static void CreateDefaultExceptionsDirectory()
        {
            string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            ExceptionsDirectory = commonPath + @"\SELBELIO\Exceptions\";
        }

        /// <summary>
        /// This method is saving exceptions as a txt file on a disk.
        /// Files are saved at the location held by the ExceptionsDirectory property.
        /// </summary>
        /// <param name="exception"> Exception we want to save. </param>
        /// <returns> Returns true if saved, otherwise false. </returns>
        public static bool SaveException(Exception exception)
        {
            try
            {
                // A null exception writes no file. Any failure while writing is swallowed and
                // reported as false, so logging never throws.
                if (exception == null){ return false; }
                else { SaveFile(exception.ToString()); }
                return true;

            }
            catch { return false; }
        }

        /// <summary>
        /// This method is saving file. Filename is composed of a string 'Exception ' 
        /// concatenated with the date at the moment of executing this method.
        /// </summary>
        /// <param name="content"> Content of the file we are going to save. </param>
        private static void SaveFile(string content)
        {
            // Creates the whole folder path if it is missing, and does nothing if it already
            // exists.
            Directory.CreateDirectory(ExceptionsDirectory);
            // The name has one-second resolution. Two saves in the same second get the same path,
            // so the later one is appended to the earlier file.
            string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
            string path = ExceptionsDirectory + "Exception " + currentTime + ".txt";
            File.AppendAllText(path, content + Environment.NewLine, Encoding.UTF8);
        }

        /// <summary>
        /// This is method retrieving the message bound to the exception object. If it has any inner exceptions
        /// their messages are included as well.
        /// </summary>
        /// <param name="exception"> Exception we are going to get the message from. </param>
        /// <returns> Returns joined string of messages from all exceptions in a tree.
        /// If the exception is null, it returns the default message 'Nie można zidentyfikować błędu.' </returns>
        public static string GetExceptionMessage(Exception exception)
        {
            if (exception == null)
            { return "Nie można zidentyfikować błędu."; }

            // Collects at most four messages: the exception and three levels of inner exceptions.
            // Deeper inner exceptions are dropped. Example: A wrapping B wrapping C gives "A", "B"
            // and "C" on separate lines.
            string message = exception.Message;

            if (exception.InnerException != null)
            {
                message = message + Environment.NewLine + exception.InnerException.Message;

                if(exception.InnerException.InnerException != null)
                {
                    message = message + Environment.NewLine + exception.InnerException.InnerException.Message;

                    if (exception.InnerException.InnerException.InnerException != null)
                    {
                        message = message + Environment.NewLine + exception.InnerException.InnerException.InnerException.Message;
                    }
                }
            }

            return message;
        }
        #endregion
    }

}
