/*
 * A single progress report; ConsoleProgress prints only its Progress and Text.
 */
namespace PWwrapper.FunctionCalls
{
    public class TaskProgress
    {
        public int Progress { get; set; }
        public string Text { get; set; }
        public string DownLoadedFile { get; set; }
        public string Message { get; set; }
    }
}
