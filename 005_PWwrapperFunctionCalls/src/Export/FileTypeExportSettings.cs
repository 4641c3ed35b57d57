/*
 * Lists two export file type settings, XSL and TXT.
 */
namespace PWwrapper.FunctionCalls.Export
{
    public enum FileTypeExportSettings
    {
        XSL,
        TXT
    }
}
