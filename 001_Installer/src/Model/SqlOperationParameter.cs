/*
 * One config.xml pair: a script file name and the operation file it registers.
 */
namespace Installer.Model
{
    public class SqlOperationParameter
    {
        public string SqlCommandFileName { get; set; }
        public string OperationFileName { get; set; }
    }
}
