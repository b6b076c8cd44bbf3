/*
 * Declares an empty class whose constructor does nothing.
 */
namespace Simplicity_Dashboard
{
    class FileLogger
    {
        public FileLogger()
        {

        }
    }
}
